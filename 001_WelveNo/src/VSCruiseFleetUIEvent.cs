/*
 * Static hub for the fleet-editing UI. It holds the current item type, the unit filter, the
 * dragged source, the player and the fleet, and raises an event when one of them changes. Views
 * subscribe to the static actions, and Init clears every subscriber so handlers left from a
 * previous screen are no longer called.
 */
using System;
using UnityEngine;

public class VSCruiseFleetUIEvent
{
	public static System.Action<GenericType> onItemTypeChange;
	public static System.Action<GenericType> onItemTypeChangePre;
	public static System.Action<FleetUnitFilter> onUnitFilterChange;
	public static System.Action<VS2GenericSource> onBeginDrag;
	public static System.Action<VS2GenericSource> onEndDrag;

	public static VS2GenericSource sourceDragging;
	public static GenericType curItemType = GenericType.CustomUnit;
	public static FleetUnitFilter curUnitFilter = FleetUnitFilter.None;

	public static PlayerData player;
	public static DataCruiseFleet dataFleet;

	public static void Init()
	{
		onEndDrag = null;
		onBeginDrag = null;
		onUnitFilterChange = null;
		onItemTypeChangePre = null;
		onItemTypeChange = null;
	}

	public static bool inDragging
	{
		get
		{
			return sourceDragging != null;
		}
	}

	public static void ChangeItemType(GenericType type)
	{
		// The value is stored before any event fires, so handlers that read curItemType see the
		// new type.
		curItemType = type;

		// The pre event fires first, so its listeners act before the views that rebuild on
		// onItemTypeChange.
		if (onItemTypeChangePre != null)
		{
			onItemTypeChangePre(type);
		}
		if (onItemTypeChange != null)
		{
			onItemTypeChange(type);
		}
	}

	public static void ChangeUnitFilter(FleetUnitFilter filter)
	{
		curUnitFilter = filter;

		if (onUnitFilterChange != null)
		{
			onUnitFilterChange(filter);
		}
	}

	public static void BeginDrag(VS2GenericSource source)
	{
		sourceDragging = source;

		if (onBeginDrag != null)
		{
			onBeginDrag(source);
		}
	}

	public static void EndDrag(VS2GenericSource source)
	{
		if (onEndDrag != null)
		{
			onEndDrag(source);
		}
		// The source is cleared only after onEndDrag runs, so its handlers still see inDragging as
		// true.
		sourceDragging = null;
	}
}
