/*
 * Static event hub for the unit editor that holds the current unit, layer, slot and dragged part.
 * Each state is stored before its delegates fire, so handlers can read the current values.
 * UnitChange fires the whole chain: unit pre, unit, layer pre, layer, then slot. SlotLayerChange
 * starts at the layer stage, and SlotChange fires only the slot event. Init clears every delegate
 * and must run before subscribers register.
 */
using System;
using UnityEngine;

public class VSUnitEditorUIEvent
{
	static public System.Action<int>	onUnitChangePre;
	static public System.Action<int>	onUnitChange;
	static public System.Action<int, SlotLayer>	onSlotLayerChangePre;
	static public System.Action<int, SlotLayer>	onSlotLayerChange;
	static public System.Action<int, Slot>	onSlotChange; // int: unit
	static public System.Action<int>	onUnitRecalc;

	static public System.Action<int, DataPart>	onPartBeginDrag;
	static public System.Action<int, DataPart>	onPartEndDrag;

	static public 	int curUnitId;
	static public 	SlotLayer curSlotLayer;
	static public 	Slot curSlot;
	/// <summary>
	/// A non-null value means a drag is in progress; inDragging reads it.
	/// </summary>
	static public 	DataPart partDataDragging;

	static public void	Init()
	{
		onUnitChangePre = null;
		onUnitChange = null;
		onSlotLayerChangePre = null;
		onSlotLayerChange = null;
		onSlotChange = null;
		onPartEndDrag = null;
		onPartBeginDrag = null;
		onUnitRecalc = null;
	}

	/// <summary>
	/// Passes curUnitId, so it targets whichever unit the last UnitChange selected.
	/// </summary>
	static public void UnitRecalc()
	{
		if(onUnitRecalc != null)
		{
			onUnitRecalc(curUnitId);
		}	
	}
	static public 	bool 	inDragging
	{
		get
		{
			return partDataDragging != null;
		}
	}

	static public 	void 	BeginDrag(DataPart partData)
	{
		partDataDragging = partData;
		if(onPartBeginDrag != null)
		{
			onPartBeginDrag(curUnitId, partData);
		}
	}

	/// <summary>
	/// The event fires before the field is cleared, so end-drag handlers still see inDragging as
	/// true.
	/// </summary>
	static public 	void 	EndDrag(DataPart partData)
	{
		if(onPartEndDrag != null)
		{
			onPartEndDrag(curUnitId, partData);
		}

		partDataDragging = null;
	}

	static public void UnitChange(int unitId, SlotLayer slotLayer)
	{
		curUnitId = unitId;
		// Any slot selection is dropped, so the final onSlotChange reports null.
		curSlot = null;
		curSlotLayer = slotLayer;
		if(onUnitChangePre != null)
		{
			onUnitChangePre(unitId);
		}
		if(onUnitChange != null)
		{
			onUnitChange(unitId);
		}
		if(onSlotLayerChangePre != null)
		{
			onSlotLayerChangePre(unitId, curSlotLayer);
		}
		if(onSlotLayerChange != null)
		{
			onSlotLayerChange(unitId, curSlotLayer);
		}
		if(onSlotChange != null)
		{
			onSlotChange(unitId, curSlot);
		}
	}

	static public void SlotLayerChange(SlotLayer slotLayer)
	{
		curSlotLayer = slotLayer;
		// Also resets the slot selection, so the slot event that follows passes null.
		curSlot = null;

		if(onSlotLayerChangePre != null)
		{
			onSlotLayerChangePre(curUnitId, curSlotLayer);
		}
		if(onSlotLayerChange != null)
		{
			onSlotLayerChange(curUnitId, slotLayer);
		}
		if(onSlotChange != null)
		{
			onSlotChange(curUnitId, curSlot);
		}
	}

	static public void SlotChange(Slot slot)
	{
		curSlot = slot;
		if(onSlotChange != null)
		{
			onSlotChange(curUnitId, curSlot);
		}
	}
}
