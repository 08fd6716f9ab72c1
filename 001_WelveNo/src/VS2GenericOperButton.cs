/*
 * An operation button configured from an OperButtonInfo. Show sets its icon, title, click and
 * check handlers and sounds, then updates its state. After each click the button broadcasts to the
 * whole info panel so every button rechecks whether it can still be used. Show must run first,
 * since the refresh path reads panelInfo.
 */
using UnityEngine;
using UnityEngine.UI;

using AlviTec;

// 目前请使用OperButtonInfo描述，然后添加到VS2GenericOperButtonList的List里播散
// 额外状态，如达到一定星级的按钮不显示什么的，等需要不再使用统一的List播散，再扩展
public class VS2GenericOperButton : WelveNo.CibaNetButton
{
    [HideInInspector]
    public VS2GenericInfoMainPanel panelInfo;   // 这个button属于哪个panelInfo

    // 外部播散消息，allclient和本地谁,自己调用
    // 播散一组这个
    public void Show(VS2GenericInfoMainPanel panelInfo, OperButtonInfo buttonInfo)
    {
        this.panelInfo = panelInfo;

        if (imageIcon != null)
        {
            // Icons are looked up in the Generic subfolder first, then in the OperIcon folder
            // itself.
            imageIcon.sprite = CibaResourceLoad.LoadAsset<Sprite>("GUI/OperIcon/Generic/" + buttonInfo.name);
            if (imageIcon.sprite == null)
                imageIcon.sprite = CibaResourceLoad.LoadAsset<Sprite>("GUI/OperIcon/" + buttonInfo.name);
        }
        if (textTitle != null)
        {
            textTitle.text = CibaLocalization.GetUI("GenericOperButton", buttonInfo.name);
        }
        // 先响应，再刷新
        _onClick = buttonInfo.onClick;
        // Delegates are immutable, so += builds a new chain and leaves buttonInfo.onClick
        // unchanged. The info's handlers run first and OnClickPostRefresh runs last.
        _onClick += OnClickPostRefresh;

        _onCheck = buttonInfo.onCheck;
        _onClickError = OnClickError;
        errorAudio = buttonInfo.audioError;
        clickAudio = buttonInfo.audioClick;
        UpdateState();
    }

    void OnClickError(CibaButton button)
    {
        // The error popup is placed from the button's rect toward direction (0,1). It shows
        // errorMsg, which an onCheck handler set when it failed; with no message, nothing is
        // shown.
        var v = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2(0, 1), 0);
        if (errorMsg != null)
        {
            CibaPopupTextWindow.ShowMsg(errorMsg, v, 3);
        }
    }
    protected virtual void OnClickPostRefresh(CibaButton button)
    {
        RefreshWindowAndSource();
    }
    public void MC_OperButtonClickRefresh()
    {
        UpdateState();
    }
    public void RefreshWindowAndSource()
    {
        // Every VS2GenericOperButton under the panel, this one included, receives this message and
        // calls UpdateState.
        panelInfo.gameObject.BroadcastMessage("MC_OperButtonClickRefresh", SendMessageOptions.DontRequireReceiver);
    }
}
