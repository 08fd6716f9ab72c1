/*
 * Paged grid listing the warehouse parts that fit the current slot layer, along with a
 * used/capacity counter. A layer change from the hub refilters through PartViewFilter and rebuilds
 * the grid. Reload refilters after a part moves, and Refresh only redraws the cells. Cells beyond
 * the filtered count have their buttons hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VSUnitEditorPartWarehouseView : CibaPageGridView, ICibaSceneInit
{
 	public	Text    textCapacity;
	private	List<DataPart> _parts = new List<DataPart>();
	/// <summary>
	/// While this is None, Reload and Refresh do nothing.
	/// </summary>
	private SlotLayer _slotLayer = SlotLayer.None;
	private int _refreshFrame = -1;

	public void SceneInit()
	{
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;
	}

	public 	void 	OnSlotLayerChange(int unitId, SlotLayer slotLayer)
	{
		_slotLayer = slotLayer;
		// Switching to None leaves the last list in place; the page hides this panel anyway.
		if(slotLayer == SlotLayer.None)
		{

		}
		else
		{
			_parts = new PartViewFilter(this._slotLayer, true).GetParts();
			ShowView(_parts.Count);

			_UpdateState();
		}
	}

	void	Update()
	{
	}

	void	_UpdateState()
	{
		int count = WorldData.parts.count;
		int capacity = WorldData.parts.capacity;
		// Example: 52 parts with capacity 50 shows the 52 in red; 48/50 shows plain text.
		if(count <= capacity)
		{
			textCapacity.GetComponent<CibaTextLocalize>().Refresh(count + "/" + capacity);
		}
		else
		{
			textCapacity.GetComponent<CibaTextLocalize>().Refresh("<color=#FF0000FF>" + count + "</color>/" + capacity);
		}
	}

	public void Reload()
	{
		if(_slotLayer == SlotLayer.None)
		{
			return;	
		}

		_parts = new PartViewFilter(this._slotLayer, true).GetParts();
		_refreshFrame = Time.frameCount;

		ReloadView(_parts.Count);
		_UpdateState();
	}

	public 	void 	Refresh()
	{

		if(_slotLayer == SlotLayer.None)
		{
			return;	
		}

		ForEach((index, i) =>
		{
			i.GetComponent<VSUnitEditorPartWarehouseSlot>().Refresh();
		});

		_UpdateState();
	}
    
	protected override void OnItemShow(int index, GameObject item)
	{
		// The grid can have more cells than parts, so any index past the list hides that cell's
		// button.
		if(index < _parts.Count)
		{
			item.GetComponent<VSUnitEditorPartWarehouseSlot>().partGridButton.Show(_parts[index]);
		}
		else
		{
			item.GetComponent<VSUnitEditorPartWarehouseSlot>().partGridButton.Hide();
		}
	}

    protected override void OnGridFrameInit(GameObject item)
    {
		item.GetComponent<VSUnitEditorPartWarehouseSlot>().Init(this);
    }

    protected override void OnGridFrameEnable(GameObject item)
    {
    }

    /// <summary>
    /// Hiding the button on disable means a reused cell never shows a stale part.
    /// </summary>
    protected override void OnGridFrameDisable(GameObject item)
    {
		item.GetComponent<VSUnitEditorPartWarehouseSlot>().partGridButton.Hide();
    }
}
