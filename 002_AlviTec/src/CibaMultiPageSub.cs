/*
 * One page that hides or shows either instantly or by fading its CanvasGroup alpha over time in
 * unscaled time. ChangeTo chains a fade-out of this page into a fade-in of another. Hide and Show
 * first kill tweens tagged with this page, so a new call replaces one in progress.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary> ui页面 </summary>
[RequireComponent(typeof(CanvasGroup))]
public class CibaMultiPageSub : MonoBehaviour
{
    private          CanvasGroup canvasGroup;
    public           float       time = 0.1f;
    
    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary> 更改页面 </summary>
    public void ChangeTo(CibaMultiPageSub newSub)
    {
        Hide(true, () =>
        {
            newSub.Show(true);
        });
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnHide()
    {
    }

    /// <summary> 隐藏页面 </summary>
    public virtual void Hide(bool fade, Action action)
    {
        DOTween.Kill(this);
        // Awake does not run on an object that has never been active, so the group is fetched here
        // when a hidden page is first used.
        if (canvasGroup == null)
            canvasGroup = GetComponent<CanvasGroup>();

        // The callback runs only on the faded path, after the page has been deactivated.
        if (!fade)
        {
            gameObject.SetActive(false);
            OnHide();
        }
        else
        {
            DOVirtual.Float(1, 0, time, (f) => { canvasGroup.alpha = f; }).SetUpdate(true).SetId(this).OnComplete(() =>
            {
                OnHide();
                gameObject.SetActive(false);
                if (action != null)
                    action.Invoke();
            });
        }
    }

    /// <summary> 显示页面 </summary>
    public virtual void Show(bool fade)
    {
        DOTween.Kill(this);
        if (canvasGroup == null)
            canvasGroup = GetComponent<CanvasGroup>();

        if (!fade)
        {
            canvasGroup.alpha = 1;
            gameObject.SetActive(true);
            OnShow();
        }
        else
        {
            canvasGroup.alpha = 0;
            gameObject.SetActive(true);
            OnShow();
            DOVirtual.Float(0, 1, time, (f) => { canvasGroup.alpha = f; }).SetUpdate(true).SetId(this);
        }
    }
}
