/*
 * A base for a paged grid that slides between two content panels. One panel sits on screen at
 * posCenter while the other is filled with the target page off to one side; then both move and the
 * panels swap roles. Subclasses supply OnItemShow to bind a data index to a grid item and may
 * override the enable, disable and init hooks. Paging works from the item total and page count set
 * by ShowView or ReloadView.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using AlviTec;

/// <summary> 可滑动的方格view基类 </summary>
public abstract class CibaPageGridView : MonoBehaviour
{
    public RectTransform[] viewContent = new RectTransform[2];
    public GameObject      itemButtonType;
    public Button          buttonNextPage;
    public Button          buttonPrevPage;
    public Text            textPageState;
    public int             itemCountPerPage;

    /// <summary>
    /// Index (0 or 1) of the panel now at posCenter; the other panel is the off-screen buffer.
    /// </summary>
    private int     curContentIndex;
    private int     curPage;
    /// <summary>
    /// Target page of the slide in progress, which _CompleteMove commits to curPage.
    /// </summary>
    private int     dstPage;
    private int     pageCount;
    private int     totalCount;
    private Vector3 posPrev;
    private Vector3 posCenter;
    private Vector3 posNext;
    private bool    _init;
    private bool    inMove;

    private const float moveTime = 0.25f;

    /// <summary> 事件行为 </summary>
    protected abstract void OnItemShow(int index, GameObject item);

    /// <summary>
    /// Runs once, on the first ShowView or ReloadView, and makes each panel hold exactly
    /// itemCountPerPage children. Existing children are reused, missing ones are cloned from
    /// itemButtonType, and extras are removed from the end. Every child passes through
    /// OnGridFrameInit and is then disabled.
    /// </summary>
    private void _Init()
    {
        if (_init)
            return;
        _init = true;

        int i = 0;
        for (; i < viewContent[0].childCount; i++)
        {
            OnGridFrameInit(viewContent[0].GetChild(i).gameObject);
            OnGridFrameDisable(viewContent[0].GetChild(i).gameObject);
        }

        for (; i < itemCountPerPage; i++)
        {
            GameObject newCount = (GameObject)Instantiate(itemButtonType);
            newCount.transform.SetParent(viewContent[0]);
            newCount.transform.localScale = Vector3.one;
            OnGridFrameInit(newCount);
            OnGridFrameDisable(newCount);
        }

        i = 0;
        for (; i < viewContent[1].childCount; i++)
        {
            OnGridFrameInit(viewContent[1].GetChild(i).gameObject);
            OnGridFrameDisable(viewContent[1].GetChild(i).gameObject);
        }

        for (; i < itemCountPerPage; i++)
        {
            GameObject newCount = (GameObject)Instantiate(itemButtonType);
            newCount.transform.SetParent(viewContent[1]);
            newCount.transform.localScale = Vector3.one;
            OnGridFrameInit(newCount);
            OnGridFrameDisable(newCount);
        }

        // DestroyImmediate makes childCount drop at once; with a deferred destroy the count would
        // not change and this loop would not end.
        while (viewContent[0].childCount > itemCountPerPage)
        {
            DestroyImmediate(viewContent[0].GetChild(viewContent[0].childCount - 1).gameObject);
        }

        while (viewContent[1].childCount > itemCountPerPage)
        {
            DestroyImmediate(viewContent[1].GetChild(viewContent[1].childCount - 1).gameObject);
        }
    }

    /// <summary>
    /// Adds or removes one child per panel at a time until each holds countPerSize, then redraws
    /// the current data with ReloadView.
    /// </summary>
    public void Resize(int countPerSize)
    {
        while (itemCountPerPage < countPerSize)
        {
            GameObject newCount = (GameObject)Instantiate(itemButtonType);
            newCount.transform.SetParent(viewContent[0]);
            newCount.transform.localScale = Vector3.one;
            OnGridFrameInit(newCount);
            OnGridFrameDisable(newCount);
            newCount = (GameObject)Instantiate(itemButtonType);
            newCount.transform.SetParent(viewContent[1]);
            newCount.transform.localScale = Vector3.one;
            OnGridFrameInit(newCount);
            OnGridFrameDisable(newCount);
            itemCountPerPage++;
        }

        while (itemCountPerPage > countPerSize)
        {
            Destroy(viewContent[0].GetChild(itemCountPerPage - 1).gameObject);
            Destroy(viewContent[1].GetChild(itemCountPerPage - 1).gameObject);
            itemCountPerPage--;
        }

        itemCountPerPage = countPerSize;
        ReloadView(totalCount);
    }

    public void Awake()
    {
        curContentIndex = 0;
        posCenter       = viewContent[0].localPosition;
        // Prev and next sit one panel width to each side: center (0,0) and width 600 give (-600,0)
        // and (600,0).
        posPrev         = posCenter - new Vector3(viewContent[0].rect.size.x, 0, 0);
        posNext         = posCenter + new Vector3(viewContent[0].rect.size.x, 0, 0);

        //下
        buttonNextPage.onClick.AddListener(OnClickNextPage);
        //上
        buttonPrevPage.onClick.AddListener(OnClickPrevPage);
    }

    /// <summary> 遍历当前页面所有物体 </summary>
    protected void ForEach(Action<int, GameObject> action)
    {
        // The data index of slot i is itemCountPerPage * curPage + i. With 10 per page, page 2 and
        // 23 items, slots 0–2 get indices 20–22 and the rest are skipped.
        int index = itemCountPerPage * curPage;
        for (int i = 0; i < viewContent[curContentIndex].childCount; i++)
        {
            if (index + i < totalCount)
                action.Invoke(index + i, viewContent[curContentIndex].GetChild(i).gameObject);
        }
    }

    /// <summary> 物体激活 </summary>
    protected virtual void OnGridFrameEnable(GameObject item)
    {
        item.SetActive(true);
    }

    /// <summary> 物体撤销 </summary>
    protected virtual void OnGridFrameDisable(GameObject item)
    {
        item.SetActive(false);
    }

    /// <summary> 当格子init时的行为 </summary>
    protected virtual void OnGridFrameInit(GameObject item)
    {
    }

    protected void ShowView(int totalCount)
    {
        _Init();
        DOTween.Kill(this);
        this.totalCount = totalCount;
        curPage         = 0;
        // This is the ceiling of totalCount / itemCountPerPage, with a minimum of 1, so an empty
        // list still shows 1/1. For example, 23 items at 10 per page give (23 + 9) / 10 = 3 pages.
        // itemCountPerPage must be positive here, since it is the divisor.
        pageCount       = Mathf.Max(1, (totalCount + itemCountPerPage - 1) / itemCountPerPage);

        // A reset always puts panel 0 on screen and parks panel 1 at posNext.
        curContentIndex = 0;
        inMove          = false;
        _FillPage(0, 0, posCenter);
        viewContent[1].localPosition = posNext;
        _UpdateState();
    }

    protected void ReloadView(int totalCount)
    {
        _Init();
        DOTween.Kill(this);
        this.totalCount = totalCount;
        pageCount       = Mathf.Max(1, (totalCount + itemCountPerPage - 1) / itemCountPerPage);
        // Keeps the current page unless it no longer exists; for example, curPage 4 with 3 pages
        // becomes 2.
        if (curPage >= pageCount)
            curPage = pageCount - 1;
        inMove = false;
        _FillPage(curContentIndex, curPage, posCenter);
        viewContent[1 - curContentIndex].localPosition = posNext;
        _UpdateState();
    }

    /// <summary>
    /// Re-binds the visible items without enabling or disabling any, so it suits data that changed
    /// while the count stayed the same.
    /// </summary>
    protected void RefreshView()
    {
        int index = itemCountPerPage * curPage;
        for (int i = 0; i < viewContent[curContentIndex].childCount; i++)
        {
            if (index + i < totalCount)
                OnItemShow(index + i, viewContent[curContentIndex].GetChild(i).gameObject);
        }
    }

    /// <summary> 填充页面 </summary>
    private void _FillPage(int index, int page, Vector3 pos)
    {
        // Slots past totalCount are disabled, so the last page shows only its remaining items. The
        // panel is then placed at pos, which puts an incoming panel off screen before it slides
        // in.
        int idx = itemCountPerPage * page;
        for (int i = 0; i < viewContent[index].childCount; i++)
        {
            GameObject child = viewContent[index].GetChild(i).gameObject;
            if (idx + i < totalCount)
            {
                OnGridFrameEnable(child);
                OnItemShow(idx + i, child);
            }
            else
            {
                OnGridFrameDisable(child);
            }
        }

        viewContent[index].localPosition = pos;
    }

    /// <summary> 状态更新 </summary>
    private void _UpdateState()
    {
        //翻页状态
        if (inMove)
        {
            // While a slide runs both buttons are off; otherwise each reflects whether an earlier
            // or later page exists.
            buttonPrevPage.interactable = false;
            buttonNextPage.interactable = false;
        }
        else
        {
            buttonPrevPage.interactable = curPage > 0;
            buttonNextPage.interactable = curPage < pageCount - 1;
        }

        //翻页状态文字
        textPageState.text = (curPage + 1) + "/" + pageCount;
    }

    /// <summary> 翻页完成后调用 </summary>
    private void _CompleteMove()
    {
        curPage         = dstPage;
        // The incoming panel, now centered, becomes the current one, and the old one becomes the
        // buffer.
        curContentIndex = 1 - curContentIndex;
        inMove          = false;
        _UpdateState();
    }

    public void SelectPage(int newPage)
    {
        if (newPage >= 0 && newPage <= pageCount - 1 && newPage != curPage)
        {
            dstPage = newPage;
            // Killing the tweens tagged with this component stops any slide in progress before the
            // buffer panel is refilled.
            DOTween.Kill(this);
            // A lower target page enters from the left and pushes the current panel right; a
            // higher one enters from the right and pushes it left. Only the incoming tween's
            // completion commits the move.
            _FillPage(1 - curContentIndex, dstPage, dstPage < curPage ? posPrev : posNext);
            inMove = true;
            _UpdateState();

            if (dstPage < curPage)
            {
                viewContent[1 - curContentIndex].DOLocalMove(posCenter, moveTime).SetId(this).SetUpdate(true).OnComplete(
                        () => { _CompleteMove(); }
                );
                viewContent[curContentIndex].DOLocalMove(posNext, moveTime).SetId(this).SetUpdate(true);
            }
            else
            {
                viewContent[1 - curContentIndex].DOLocalMove(posCenter, moveTime).SetId(this).SetUpdate(true).OnComplete(
                        () => { _CompleteMove(); }
                );
                viewContent[curContentIndex].DOLocalMove(posPrev, moveTime).SetId(this).SetUpdate(true);
            }
        }
    }

    private void OnClickPrevPage()
    {
        if (curPage > 0)
        {
            AlviTecSoundPlayer.Play(1);

            dstPage = curPage - 1;
            DOTween.Kill(this);
            // The previous page enters from posPrev while the current one moves to posNext, both
            // over moveTime in unscaled time.
            _FillPage(1 - curContentIndex, dstPage, posPrev);
            inMove = true;
            _UpdateState();

            viewContent[1 - curContentIndex].DOLocalMove(posCenter, moveTime).SetId(this).SetUpdate(true).OnComplete(
                    () => { _CompleteMove(); }
            );
            viewContent[curContentIndex].DOLocalMove(posNext, moveTime).SetId(this).SetUpdate(true);
        }
    }

    private void OnClickNextPage()
    {
        if (curPage < pageCount - 1)
        {
            AlviTecSoundPlayer.Play(1);

            dstPage = curPage + 1;
            DOTween.Kill(this);
            // The next page enters from posNext while the current one moves to posPrev.
            _FillPage(1 - curContentIndex, dstPage, posNext);
            inMove = true;
            _UpdateState();

            viewContent[1 - curContentIndex].DOLocalMove(posCenter, moveTime).SetId(this).SetUpdate(true).OnComplete(
                    () => { _CompleteMove(); }
            );
            viewContent[curContentIndex].DOLocalMove(posPrev, moveTime).SetId(this).SetUpdate(true);
        }
    }
}
