/*
 * A unit grid narrowed by the current FleetUnitFilter. It handles item type changes only for Unit,
 * and filter changes only while Unit is the current type; Reload refills with the current filter.
 * _FillSource keeps unused units from allUnits, the skill-point subset of allUnits, or the light,
 * middle or heavy list, and always sorts with SortOp.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;

public class VS2FleetItemUnitListView : VS2FleetItemListView
{
	void Awake()
	{
		VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;
		VS2FleetUIEvent.onUnitFilterChange += OnUnitFilterChange;

		base.Awake();
		// base.Awake subscribed the inherited handler as well. Removing it leaves only this
		// class's filtered handler; otherwise the unfiltered base fill would also run on each type
		// change.
		VS2FleetUIEvent.onItemTypeChange -= base.OnItemTypeChange;
	}

	void OnUnitFilterChange(FleetUnitFilter filter)
	{	
		if( VS2FleetUIEvent.curItemType == GenericType.Unit )
		{
			_FillSource(filter);
			ShowView(_sources.Count);
		}
	}

	public void OnItemTypeChange(GenericType type)
	{
		_itemType = type;
		// The type is still recorded, but for other types the grid is left as it was.
		if( type != GenericType.Unit )
			return ;

		_FillSource(VS2FleetUIEvent.curUnitFilter);

		ShowView(_sources.Count);
	}

	void _FillSource(FleetUnitFilter filter)
	{
		_sources.Clear();

		// Any filter value not handled below leaves the list empty.
		if (filter == FleetUnitFilter.None)
		{
			for( int i=0; i<WorldData.player.sourceMainPlayerList.allUnits.Count; i++ )
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.allUnits[i];

				if ( !source.isUse )
					_sources.Add(source);
			}
		}
		else if (filter == FleetUnitFilter.SkillPoint)
		{
			for( int i=0; i<WorldData.player.sourceMainPlayerList.allUnits.Count; i++ )
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.allUnits[i];

				if( !source.isUse && source.isSkillPointUnit )
					_sources.Add(source);
			}
		}
		else if (filter == FleetUnitFilter.Light)
		{
			for( int i=0; i<WorldData.player.sourceMainPlayerList.lightUnits.Count; i++ )
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.lightUnits[i];

				if ( !source.isUse )
					_sources.Add(source);
			}
		}
		else if (filter == FleetUnitFilter.Middle)
		{
			for( int i=0; i<WorldData.player.sourceMainPlayerList.middleUnits.Count; i++ )
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.middleUnits[i];

				if ( !source.isUse )
					_sources.Add(source);
			}
		}
		else if (filter == FleetUnitFilter.Heavy)
		{
			for( int i=0; i<WorldData.player.sourceMainPlayerList.heavyUnits.Count; i++ )
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.heavyUnits[i];

				if ( !source.isUse )
					_sources.Add(source);
			}
		}

		_sources.Sort(VS2GenericSource.SortOp);
	}

	/// <summary>
	/// Unlike the base Reload, this one does not update the capacity text.
	/// </summary>
	public override void Reload()
	{
		_FillSource(VS2FleetUIEvent.curUnitFilter);
		ReloadView( _sources.Count );
	}
}
