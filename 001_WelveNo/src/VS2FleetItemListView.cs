/*
 * A grid of items not yet in use for the selected item type. Each item type change from
 * VS2FleetUIEvent rebuilds _sources and shows the grid, and Reload does the same through
 * ReloadView. Refresh only updates the slots and the capacity text. CibaPageGridView calls
 * OnItemShow for each cell index, and any index past the end of _sources gets a hidden item.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using AlviTec;

public class VS2FleetItemListView : CibaPageGridView
{
	public Text textCustomUnitCapacity;
	protected GenericType _itemType;

	protected List<VS2GenericSource> _sources = new List<VS2GenericSource>();

	protected void Awake()
	{
		// Derived views remove this subscription again after base.Awake returns.
		VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;

		base.Awake();
	}

	public void OnItemTypeChange(GenericType type)
	{
		_itemType = type;

		_FillSource();
		_SetState();

		ShowView(_sources.Count);
	}

	void _SetState( )
	{
		if( _itemType == GenericType.CustomUnit )
		{
			// Only for custom units: 3 units with a capacity of 10 give "3/10", which is formatted
			// into the CustomUnitCapacity text. Other types clear the text.
			textCustomUnitCapacity.text = CibaLocalization.FormatUI("CustomUnitCapacity",
				WorldData.customUnits.count + "/" + WorldData.playerInfo.customUnitCapacity );
		}
		else
		{
			textCustomUnitCapacity.text = string.Empty;
		}
	}

	/// <summary>
	/// Keeps only items whose isUse is false from the list for _itemType. Skills, turrets and units
	/// are sorted with SortOp, custom units keep their list order, and any other type leaves
	/// _sources empty.
	/// </summary>
	void _FillSource()
	{
		_sources.Clear();

		if( _itemType == GenericType.BaseSkill )
		{
			for (int i = 0; i < WorldData.player.sourceMainPlayerList.baseSkills.Count; i++)
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.baseSkills[i];

				if ( !source.isUse )
					_sources.Add(source);
			}

			_sources.Sort(VS2GenericSource.SortOp);
		}
		else if( _itemType == GenericType.Turret )
		{
			for (int i = 0; i < WorldData.player.sourceMainPlayerList.turrets.Count; i++)
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.turrets[i];

				if ( !source.isUse )
					_sources.Add(source);
			}

			_sources.Sort(VS2GenericSource.SortOp);
		}
		else if( _itemType == GenericType.CustomUnit )
		{
			for (int i = 0; i < WorldData.player.sourceMainPlayerList.customUnits.Count; i++)
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.customUnits[i];

				if ( !source.isUse )
					_sources.Add(source);
			}
		}
		else if( _itemType == GenericType.Unit )
		{
			for (int i = 0; i < WorldData.player.sourceMainPlayerList.allUnits.Count; i++)
			{
				VS2GenericSource source = WorldData.player.sourceMainPlayerList.allUnits[i];

				if ( !source.isUse )
					_sources.Add(source);
			}
			_sources.Sort(VS2GenericSource.SortOp);
		}
	}
	
	public virtual void Reload()
	{
		_FillSource();
		_SetState();
		ReloadView(_sources.Count);
	}

	public virtual void Refresh()
	{
		ForEach( (index, i)=>
		        {
			i.GetComponent<VS2FleetItemListSlot>().Refresh();
		} );

		_SetState();
	}

	protected override void OnItemShow(int index, GameObject item)
	{
		if (index < _sources.Count)
		{
			item.GetComponent<VS2FleetItemListSlot>().ShowItem(_sources[index]);
		}
		else
		{
			item.GetComponent<VS2FleetItemListSlot>().HideItem();
		}
	}

	protected override void OnGridFrameInit(GameObject item)
	{
		item.GetComponent<VS2FleetItemListSlot>().Init(this);
	}

	protected override void OnGridFrameEnable(GameObject item)
	{
	}
	
	protected override void OnGridFrameDisable(GameObject item)
	{
		item.GetComponent<VS2FleetItemListSlot>().HideItem();
	}
}
