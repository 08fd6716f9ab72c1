/*
 * Fills a paged grid with the player's sources of the selected item type that the fleet being
 * edited is not already using, and keeps a capacity label in step. A type change raised through
 * VSCruiseFleetUIEvent rebuilds the source list, updates the label and shows the grid. Reload and
 * Refresh do the same work for later changes. The grid's show callbacks then map each slot index
 * onto the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VSCruiseFleetItemListView : CibaPageGridView
{
	public Text	textCustomUnitCapacity;

    protected GenericType _itemType;
    protected List<VS2GenericSource> _sources = new List<VS2GenericSource>();

	void Awake()
	{
		// This is a static event, so the handler stays registered until VSCruiseFleetUIEvent.Init
		// clears every subscriber.
		VSCruiseFleetUIEvent.onItemTypeChange += OnItemTypeChange;
		base.Awake();
	}

	public void OnItemTypeChange(GenericType type)
	{
		_itemType = type;

		_FillSource();
		_SetState();

		ShowView(_sources.Count);
	}

	void _SetState()
	{
		if (_itemType == GenericType.CustomUnit)
		{
			// Shows the count against the capacity: 3 custom units with a capacity of 10 gives
			// "3/10", which goes into the localized format.
			textCustomUnitCapacity.text = CibaLocalization.FormatUI("CustomUnitCapacity", WorldData.customUnits.count + "/" + WorldData.playerInfo.customUnitCapacity);
		}
		else
		{
			textCustomUnitCapacity.text = string.Empty;
		}
	}

	void _FillSource()
	{
		// Any type other than CustomUnit or Unit leaves the list empty, so the grid shows zero
		// items.
		_sources.Clear();

		var player = VSCruiseFleetUIEvent.player;
		var list = player.sourceList;

		if (_itemType == GenericType.CustomUnit)
		{
			for (int i = 0; i < list.customUnits.Count; ++i)
			{
				var source = list.customUnits[i];
				if (!source.IsInCruiseUse(VSCruiseFleetUIEvent.dataFleet))
				{
					_sources.Add(source);
				}
			}
		}
		else if (_itemType == GenericType.Unit)
		{
			for (int i = 0; i < list.allUnits.Count; ++i)
			{
				var source = list.allUnits[i];
				if (!source.IsInCruiseUse(VSCruiseFleetUIEvent.dataFleet))
				{
					_sources.Add(source);
				}
			}
			// Only the Unit list is sorted; custom units keep the order of the player's source
			// list.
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
		ForEach((index, i) =>
		{
			i.GetComponent<VSCruiseFleetItemListSlot>().Refresh();
		});
		_SetState();
	}

    protected override void OnItemShow(int index, GameObject item)
    {
        // Slots past the end of the list are hidden, since the grid can hold more frames than
        // there are sources.
        if (index < _sources.Count)
        {
            item.GetComponent<VSCruiseFleetItemListSlot>().ShowItem(_sources[index]);
        }
        else
        {
            item.GetComponent<VSCruiseFleetItemListSlot>().HideItem();
        }
    }

    protected override void OnGridFrameInit(GameObject item)
    {
        item.GetComponent<VSCruiseFleetItemListSlot>().Init(this);
    }

    protected override void OnGridFrameEnable(GameObject item)
    {
    }

    protected override void OnGridFrameDisable(GameObject item)
    {
        item.GetComponent<VSCruiseFleetItemListSlot>().HideItem();
    }
}
