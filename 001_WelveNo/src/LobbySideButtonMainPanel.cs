/*
 * Slides the first child RectTransform horizontally with DOTween. Awake records its anchored x as
 * the shown position and parks it 500 units to the right; Show tweens it back and Hide tweens it
 * out again. The inShow flag turns repeated Show or Hide calls into no-ops. The tweens use
 * unscaled update, so they still run when Time.timeScale is 0.
 */
using UnityEngine;
using DG.Tweening;

public class LobbySideButtonMainPanel : MonoBehaviour
{
    private bool inShow = false;

    private RectTransform gridPanel;
    private float orignX = 0f;

    void Awake()
    {
        gridPanel = transform.GetChild(0) as RectTransform;

        orignX = gridPanel.localPosition.x;
        inShow = false;

        orignX = gridPanel.anchoredPosition.x;
        gridPanel.anchoredPosition = new Vector2(orignX + 500, gridPanel.anchoredPosition.y);
    }

    public void Show(float time = -1, float delay = 0)
    {
        // Time & Delay 调整
        float s = 1f;

        // 已显示，返回
        if (inShow)
        {
            return;
        }
        inShow = true;

        // 设定时间
        if (time < 0)
        {
            // A negative time, the default, means 0.25 s.
            time = 0.25f * s;
        }

        // 清除动画
        gridPanel.DOKill();

        // 开始动画
        gridPanel.DOAnchorPosX(orignX, time)
            .SetUpdate(true)
            .SetDelay(delay);
    }

    public void Hide(float time = -1, float delay = 0)
    {
        // Time & Delay 调整
        float s = 1f;

        // 已关闭，返回
        if (!inShow)
        {
            return;
        }

        // 设定时间
        if (time < 0)
        {
            time = 0.25f * s;
        }

        // 标记要关闭
        inShow = false;

        // Zero time snaps straight to the hidden position with no tween and ignores delay.
        if (time == 0)
        {
            gridPanel.DOKill();
            gridPanel.anchoredPosition = new Vector2(orignX + 500f, gridPanel.anchoredPosition.y);
            return;
        }

        // 清除动画
        gridPanel.DOKill();

        // 开始动画
        gridPanel.DOAnchorPosX(orignX + 500f, time)
            .SetUpdate(true)
            .SetDelay(delay);
    }
}
