/*
 * Static event hub for the unit-assembly screen: it holds the current unit id, slot layer,
 * selected slot, dragged part and player, and broadcasts changes to listeners that subscribe in
 * their SceneInit. A unit change cascades into layer and slot notifications, and a layer change
 * cascades into a slot notification. The selected slot is always cleared first, so listeners hear
 * unit, then layer, then slot, in that order.
 */
using UnityEngine;
using System;

public class VSUnitViewUIEvent
{
	public static Action<int> onUnitChangePre;
	public static Action<int> onUnitChange;
	public static Action<int, SlotLayer> onSlotLayerChangePre;
	public static Action<int, SlotLayer> onSlotLayerChange;
	public static Action<int, Slot> onSlotChange;
	public static Action<int> onUnitRecalc;

	public static int curUnitId;

	public static SlotLayer curSlotLayer;

	public static Slot curSlot;

	public static DataPart partDataDragging;

	public static PlayerData player;

	/// <summary>
	/// Clears every subscriber; calling it after listeners have subscribed would disconnect them.
	/// </summary>
	public static void Init ()
	{
		onUnitChangePre = null;
		onUnitChange = null;
		onSlotLayerChangePre = null;
		onSlotLayerChange = null;
		onSlotChange = null;
		onUnitRecalc = null;
	}

	public static void UnitRecalc ()
	{
		if (onUnitRecalc != null) {
			onUnitRecalc (curUnitId);
		}
	}

	public static bool inDragging {
		get {
			return partDataDragging != null;
		}
	}

	public static void UnitChange (int unitId, SlotLayer slotLayer)
	{
		curUnitId = unitId;
		curSlot = null;
		curSlotLayer = slotLayer;

		if (onUnitChangePre != null) {
			onUnitChangePre (unitId);
		}

		if (onUnitChange != null) {
			onUnitChange (unitId);
		}

		if (onSlotLayerChangePre != null) {
			onSlotLayerChangePre (unitId, curSlotLayer);
		}

		if (onSlotLayerChange != null) {
			onSlotLayerChange (unitId, curSlotLayer);

		}

		// onSlotChange receives null here, meaning no slot is selected on the new unit.
		if (onSlotChange != null) {
			onSlotChange (unitId, curSlot);

		}
	}

	public static void SlotLayerChange (SlotLayer slotLayer)
	{
		curSlotLayer = slotLayer;
		curSlot = null;

		if (onSlotLayerChangePre != null) {
			onSlotLayerChangePre (curUnitId, curSlotLayer);
		}

		if (onSlotLayerChange != null) {
			onSlotLayerChange (curUnitId, slotLayer);
		}

		if (onSlotChange != null) {
			onSlotChange (curUnitId, curSlot);

		}
	}

	public static void SlotChange (Slot slot)
	{
		curSlot = slot;

		if (onSlotChange != null) {
			onSlotChange (curUnitId, curSlot);
		}
	}
}
