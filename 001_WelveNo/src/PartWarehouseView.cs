/*
 * Paged grid of the player's parts, driven by a PartViewFilter, with optional single or multi
 * selection. Show, ChangeFilter and Reload rebuild _parts from the filter and size the grid, while
 * Refresh and RefreshSelect only redraw the existing cells. After each of these, the type-filter
 * buttons are updated and the capacity and selection texts are rewritten. OnItemShow fills cell i
 * from _parts[i] and hides the part in later cells, which is how an unfiltered view shows empty
 * slots up to warehouse capacity.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using LitJson;
using DG.Tweening;

public class PartWarehouseView : CibaPageGridView
{
    public Text textCapacity;
    public Text textSelectCount;

    public Transform panelTypeFilter;

    public Button buttonYes;
    public Button buttonNo;

    public Button buttonSelectAutoAll;
    public Button buttonSelectNo;

    /// <summary>
    /// Chooses the extra text after the selection count; SellPrice appends the summed sell money of
    /// the selected parts.
    /// </summary>
    public SelectAdditionMsg selectAddtionMsg;

    public enum SelectAdditionMsg
    {
        None,
        SellPrice,
    }

    private PartViewFilter _filter = new PartViewFilter();

    /// <summary>
    /// Created on the first Show in a select mode and reused after that; it stays null before then.
    /// </summary>
    private PartSelectList _selectList = null;
    private PartGridButtonClickMode _clickMode;
    private Action<PartGridButton> _onClick;

    private List<DataPart> _parts = new List<DataPart>();

    private PartWarehousePartTypeFilterButton[] typeFilterButtons;

    public PartViewFilter filter { get { return _filter; } }

    public PartSelectList selectList { get { return _selectList; } }

    /// <summary>
    /// Filter buttons are collected once here, so buttons added under panelTypeFilter later are not
    /// refreshed.
    /// </summary>
    protected void Awake()
    {
        base.Awake();

        typeFilterButtons = panelTypeFilter.GetComponentsInChildren<PartWarehousePartTypeFilterButton>();

        if (buttonSelectNo != null)
            buttonSelectNo.onClick.AddListener(OnClickSelectNo);

        if (buttonSelectAutoAll != null)
            buttonSelectAutoAll.onClick.AddListener(OnClickSelectAutoAll);
    }

    private void _UpdateState()
    {
        //处理容量显示
        {
            int count = WorldData.parts.count;
            int capacity = WorldData.parts.capacity;

            // When the warehouse is over capacity, e.g. 52 parts with capacity 50, the count is
            // wrapped in a red rich-text color tag.
            if (count <= capacity)
            {
                textCapacity.text = CibaLocalization.FormatUIType("Default", "Capacity", count + "/" + capacity);
            }
            else
            {
                textCapacity.text = CibaLocalization.FormatUIType("Default", "Capacity", "<color=#FF0000FF>" + count + "</color>/" + capacity);
            }
        }


        _UpdateState_Select();
    }

    /// <summary>
    /// Sums each selected part's sell money, e.g. parts at 30 and 12 give 42, then appends the
    /// localized money name.
    /// </summary>
    private string _AddtionMsgGet()
    {
        if(selectAddtionMsg == SelectAdditionMsg.SellPrice)
        {
            int price = 0;
            foreach(DataPart p in _selectList.list)
            {
                price += ConfigPrice.GetPartSellMoney(p);
            }

            return CibaLocalization.GetUI("SellPrice") + " " + price + CibaLocalization.Get("Account", "Money");
        }
        else
        {
            return string.Empty;
        }
    }

    private void _UpdateState_Select()
    {
        //处理当前选中
        if (textSelectCount != null)
        {
            // A positive maxCount shows current/max, e.g. 3/10; otherwise only the current count
            // is shown.
            if (_clickMode == PartGridButtonClickMode.MultiSelect)
            {
                if (_selectList.maxCount > 0)
                    textSelectCount.text = CibaLocalization.FormatUIType("PartWarhouse", "SelectCountTextFormat", _selectList.CurCount() + "/" + _selectList.maxCount) +"  "  + _AddtionMsgGet();
                else
                    textSelectCount.text = CibaLocalization.FormatUIType("PartWarhouse", "SelectCountTextFormat", _selectList.CurCount()) + "  " + _AddtionMsgGet();
            }
            else
            {
                textSelectCount.text = string.Empty + _AddtionMsgGet();
            }
        }

        // Multi-select shows buttonYes and toggles between select-all (nothing picked) and
        // clear-selection (something picked). Single select shows only buttonNo, and other modes
        // hide all four buttons.
        if (_clickMode == PartGridButtonClickMode.MultiSelect)
        {
            if (buttonYes != null)
                buttonYes.gameObject.SetActive(true);
            if (buttonNo != null)
                buttonNo.gameObject.SetActive(false);

            if (_selectList.CurCount() > 0)
            {
                if (buttonSelectAutoAll != null)
                    buttonSelectAutoAll.gameObject.SetActive(false);
                if (buttonSelectNo != null)
                    buttonSelectNo.gameObject.SetActive(true);
            }
            else
            {
                if (buttonSelectAutoAll != null)
                    buttonSelectAutoAll.gameObject.SetActive(true);
                if (buttonSelectNo != null)
                    buttonSelectNo.gameObject.SetActive(false);
            }

        }
        else if (_clickMode == PartGridButtonClickMode.Select)
        {
            if (buttonYes != null)
                buttonYes.gameObject.SetActive(false);
            if (buttonNo != null)
                buttonNo.gameObject.SetActive(true);

            if (buttonSelectAutoAll != null)
                buttonSelectAutoAll.gameObject.SetActive(false);
            if (buttonSelectNo != null)
                buttonSelectNo.gameObject.SetActive(false);
        }
        else
        {
            if (buttonYes != null)
                buttonYes.gameObject.SetActive(false);
            if (buttonNo != null)
                buttonNo.gameObject.SetActive(false);

            if (buttonSelectAutoAll != null)
                buttonSelectAutoAll.gameObject.SetActive(false);
            if (buttonSelectNo != null)
                buttonSelectNo.gameObject.SetActive(false);
        }
    }


    public void Reload()
    {
        _parts = _filter.GetParts();

        // An unfiltered view sizes the grid to at least capacity, e.g. 12 parts with capacity 50
        // gives 50 cells and 38 empty slots; a filtered view shows just the matches.
        if (_filter.noFilter)
        {
            base.ShowView(Mathf.Max(_parts.Count, WorldData.parts.capacity));
        }
        else
        {
            base.ReloadView(_parts.Count);
        }

        Array.ForEach(typeFilterButtons, (PartWarehousePartTypeFilterButton b) => { b.UpdateState(); });
        _UpdateState();
    }


    public void ChangeFilter(PartRType type)
    {
        // Choosing a type clears any subtype restriction, so the view filters by part type alone;
        // the filter buttons pass PartRType._Error here to turn type filtering off.
        _filter.partEnable = PartSub._Error;
        _filter.partFType = type;

        _parts = _filter.GetParts();

        if (_filter.noFilter)
        {
            base.ShowView(Mathf.Max(_parts.Count, WorldData.parts.capacity));
        }
        else
        {
            base.ShowView(_parts.Count);
        }

        Array.ForEach(typeFilterButtons, (PartWarehousePartTypeFilterButton b) => { b.UpdateState(); });
        _UpdateState();
    }

    public void Refresh()
    {
        ForEach((int index, GameObject i) => { i.GetComponent<PartWarehouseGridFrame>().Refresh(); });

        Array.ForEach(typeFilterButtons, (PartWarehousePartTypeFilterButton b) => { b.UpdateState(); });
        _UpdateState();
    }

    public void RefreshSelect()
    {
        ForEach((int index, GameObject i) => { i.GetComponent<PartWarehouseGridFrame>().RefreshSelect(); });

        Array.ForEach(typeFilterButtons, (PartWarehousePartTypeFilterButton b) => { b.UpdateState(); });
        _UpdateState_Select();
    }

    public void Show(PartViewFilter filter, bool enableFilterChange, PartGridButtonClickMode clickMode, Action<PartGridButton> onClick, int maxSelectCount = 0, Action<PartSelectList> onSelectChanged = null)
    {
        // The selection is cleared and its limit reset on every Show in a select mode, so earlier
        // picks do not carry over; its refresh hook is pointed at RefreshSelect.
        if (clickMode == PartGridButtonClickMode.MultiSelect || clickMode == PartGridButtonClickMode.Select)
        {
            if (_selectList == null)
            {
                _selectList = new PartSelectList();
            }

            _selectList.Clear();
            _selectList.maxCount = maxSelectCount;
            _selectList.refreshViewList = RefreshSelect;
        }


        // The mode and callback stored here are handed to each cell by OnItemShow.
        _clickMode = clickMode;
        _onClick = onClick;
        _filter = filter;
        _parts = filter.GetParts();
        
        if (_filter.noFilter)
        {
            base.ShowView(Mathf.Max(_parts.Count,WorldData.parts.capacity));
        }
        else
        {
            base.ShowView(_parts.Count);
        }

        // Init rather than UpdateState is used, so the buttons pick up this view and whether
        // filter changes are allowed.
        Array.ForEach(typeFilterButtons, (PartWarehousePartTypeFilterButton b) => { b.Init(this, enableFilterChange); });
        _UpdateState();

    }

    protected override void OnItemShow(int index, GameObject item)
    {
        // Cells with no matching part, such as the capacity padding of an unfiltered view, hide
        // their part grid.
        if (index < _parts.Count)
        {
            item.GetComponent<PartWarehouseGridFrame>().ShowPartGrid().Show(_parts[index], _clickMode, _selectList, _onClick);
        }
        else
        {
            item.GetComponent<PartWarehouseGridFrame>().HidePartGrid();
        }
    }

    /// <summary>
    /// The frame's frameEnable flag follows the base grid's enable and disable of each cell.
    /// </summary>
    protected override void OnGridFrameEnable(GameObject item)
    {
        item.GetComponent<PartWarehouseGridFrame>().frameEnable = true;
    }

    protected override void OnGridFrameDisable(GameObject item)
    {
        item.GetComponent<PartWarehouseGridFrame>().frameEnable = false;
    }

    private void OnClickSelectNo()
    {
        _selectList.Clear();

        RefreshSelect();
    }

    /// <summary>
    /// With no limit, the selection becomes exactly the current _parts. With a limit, parts are
    /// added from the end of _parts backwards, skipping ones already picked, until maxCount is
    /// reached. For example, 20 parts with max 5 and nothing selected adds indices 19 down to 15.
    /// The page holding the last index added is then selected, which is page 1 (15 / 8) with 8
    /// items per page.
    /// </summary>
    private void OnClickSelectAutoAll()
    {
        if (_selectList.maxCount <= 0)
        {
            _selectList.Clear();

            for (int i = 0; i < _parts.Count; ++i)
            {
                _selectList.list.Add(_parts[i]);
            }
        }
        else
        {
            int lastIndex = -1;
            for (int i = _parts.Count - 1; i >= 0; --i)
            {
                if (_selectList.CurCount() < _selectList.maxCount)
                {
                    if (_selectList.Contains(_parts[i]) == false)
                    {
                        _selectList.list.Add(_parts[i]);
                        lastIndex = i;
                    }
                }
                else
                {
                    break;
                }
            }

            if (lastIndex >= 0)
            {
                SelectPage(lastIndex / itemCountPerPage);
            }
        }

        RefreshSelect();

    }
}
