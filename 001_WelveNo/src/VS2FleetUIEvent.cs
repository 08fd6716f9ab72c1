/*
 * A static event hub for the fleet page's UI. It holds the selected item type, the unit filter and
 * the source being dragged, along with the delegates that are told when each of them changes.
 */
using System;

public class VS2FleetUIEvent
{
	/// <summary>
	/// Static, so the value lasts across page openings.
	/// </summary>
	public static GenericType curItemType = GenericType.CustomUnit;
	public static FleetUnitFilter curUnitFilter = FleetUnitFilter.None;

	public static Action<GenericType> onItemTypeChange;
	public static Action<GenericType> onItemTypeChangePre;
	public static Action<FleetUnitFilter> onUnitFilterChange;
	public static Action<VS2GenericSource> onBeginDrag;
	public static Action<VS2GenericSource> onEndDrag;
	public static VS2GenericSource sourceDragging;

	public static void Init()
	{
		// Removes all handlers; anything that subscribes before this call loses its subscription.
		if( onEndDrag != null )
			onEndDrag = null;
		if( onBeginDrag != null )
			onBeginDrag = null;
		if( onUnitFilterChange != null )
			onUnitFilterChange = null;
		if( onItemTypeChangePre != null )
			onItemTypeChangePre = null;
		if( onItemTypeChange != null )
			onItemTypeChange = null;	
	}

	public static bool inDragging
	{
		get { return sourceDragging != null; }
	}

	public static void ChangeItemType(GenericType type)
	{
		curItemType = type;
		// The Pre handler always runs before the main handlers.
		if( onItemTypeChangePre != null )
			onItemTypeChangePre(type);
		if( onItemTypeChange != null )
			onItemTypeChange(type);
	}

	public static void ChangeUnitFilter(FleetUnitFilter filter)
	{
		curUnitFilter = filter;
		if (onUnitFilterChange != null)
			onUnitFilterChange(filter);
	}

	public static void BeginDrag(VS2GenericSource source)
	{
		sourceDragging = source;
		if( onBeginDrag != null )
			onBeginDrag(source);
	}
	
	public static void EndDrag(VS2GenericSource source)
	{
		// Handlers run while sourceDragging is still set, so inDragging is still true inside them.
		if( onEndDrag != null )
			onEndDrag(source);
		sourceDragging = null;
	}
}
