/*
 * Singleton panel that shows or hides a user-state strip and an account bar built from eight
 * optional sub-panels. Show maps a State to nine flags: flag 0 slides the user-state strip in or
 * out, and flags 1 to 8 switch the money, bill, fuel, blueprint, fast-fight token, driver-slot
 * key, fuel box and cruise-win-point panels. The bar fades in through its CanvasGroup, then its
 * mask widens from zero to uncover it. Awake records the editor layout before hiding everything,
 * so later animations return to it. All tweens ignore time scale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 玩家账户状态面板
/// </summary>
public class VSAccountStatePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one reached through this field.
    /// </summary>
    public static VSAccountStatePanel instance;

    /// <summary>
    /// 账户面板的遮罩
    /// </summary>
    public RectTransform rtAccountPanelMask;

    /// <summary>
    /// 账户面板
    /// </summary>
    public GameObject panelAccountPanel;

    /// <summary>
    /// 玩家状态面板
    /// </summary>
    public GameObject panelUserState;

    /// <summary>
    /// 货币面板
    /// </summary>
    public GameObject panelMoney;

    /// <summary>
    /// 账单
    /// </summary>
    public GameObject panelBill;

    /// <summary>
    /// 航行油
    /// </summary>
    public GameObject panelFuel;

    /// <summary>
    /// 普通战舰图纸
    /// </summary>
    public VSBlueprintPanel panelBlueprint;

    /// <summary>
    /// 巡航获胜点数
    /// </summary>
    public GameObject panelCruiseWinPoint;

    /// <summary>
    /// 快速战斗令牌
    /// </summary>
    public GameObject panelFastFightToken;

    /// <summary>
    /// 司机槽位钥匙
    /// </summary>
    public GameObject panelDriverSlotKey;

    /// <summary>
    /// 加油箱
    /// </summary>
    public GameObject panelFuelBox;

    /// <summary>
    /// 显示参数
    /// </summary>
    public enum State
    {
        Default = 0,//默认值，可以写死，也可以通过变量初始化
        Driver,//司机管理界面
        BattleInfo,//战斗信息界面
        CruiseInfo,//巡航信息界面
        ShopCruise,//巡航商店界面
        _None = 99,//不显示
    }

    RectTransform rtUserStatePanel;

    /// <summary>
    /// These track the visibility last requested, so a repeated show or hide call returns early.
    /// </summary>
    bool showAccountPanel = false;
    bool showUserStatePanel = false;

    /// <summary>
    /// Awake replaces these with nine-flag arrays indexed as in Show; storeStates receives the
    /// previous flags on each _Show.
    /// </summary>
    bool[] storeStates = new bool[7];
    bool[] curStates = new bool[7];
    bool[] defaultStates = new bool[7];

    /// <summary>
    /// 账户面板Mask的宽度
    /// </summary>
    float accountPanelMaskWidth = -1;
    /// <summary>
    /// Resting anchored Y of the user-state strip; hidden means raised by its own height above
    /// this.
    /// </summary>
    float posStateUserPanel = -1;

    private void Awake()
    {
        instance = this;

        defaultStates = new bool[] { true, true, true, true, false, false, false, false, false };
        storeStates = new bool[] { true, true, true, true, false, false, false, false, false };
        curStates = new bool[] { true, true, true, true, false, false, false, false, false };

        // Captured before anything moves, so reveals animate back to the editor layout.
        accountPanelMaskWidth = rtAccountPanelMask.offsetMax.x;
        rtUserStatePanel = panelUserState.transform as RectTransform;
        posStateUserPanel = rtUserStatePanel.anchoredPosition.y;
        showAccountPanel = false;
        showUserStatePanel = false;

        panelAccountPanel.GetComponent<CanvasGroup>().alpha = 0;
        // Start hidden: the bar is transparent, and the user-state strip sits one panel height
        // above its rest position and is inactive.
        rtUserStatePanel.anchoredPosition = new Vector2(rtUserStatePanel.anchoredPosition.x, posStateUserPanel + rtUserStatePanel.rect.height);
        panelUserState.SetActive(false);
    }

    /// <summary>
    /// 隐藏账户面板
    /// </summary>
    /// <param name="time"></param>
    public void Hide(float time = -1, float delay = 0)
    {
        // A negative time means the 0.25 s default, and zero hides at once.
        if (time < 0) time = 0.25f;
        _HideAccountPanel(time, delay);
        _HideUserStatePanel(time, delay);
    }

    /// <summary>
    /// 显示账户面板
    /// </summary>
    /// <returns></returns>
    public VSAccountStatePanel Show(State state, float time = -1, float delay = 0)
    {
        // For example, State.Driver shows only money, blueprint and driver-slot key with no
        // user-state strip, while Default or any unlisted state uses defaultStates (user state,
        // money, bill and fuel).
        bool[] barParam = new bool[0];
        switch (state)
        {
            case State.Driver:
                barParam = new bool[] { false, true, false, false, true, false, true, false, false }; break;
            case State.BattleInfo:
                barParam = new bool[] { false, false, false, true, false, true, false, true, false }; break;
            case State.CruiseInfo:
                barParam = new bool[] { true, false, false, true, false, true, false, false, true }; break;
            case State.ShopCruise:
                barParam = new bool[] { true, false, false, false, false, true, true, false, true }; break;

            default:
                barParam = defaultStates; break;
        }

        _Show(barParam, time, delay);

        return this;
    }

    /// <summary>
    /// 打开账户面板
    /// </summary>
    void _Show(bool[] states, float time, float delay)
    {
        if (time < 0) time = 0.25f;

        bool sameState = true;
        // Index 0 is left out because the user-state strip is shown or hidden below whatever this
        // comparison finds.
        for (int i = 1; i < curStates.Length; i++)
        {
            if (curStates[i] != states[i])
            {
                sameState = false;
                break;
            }
        }

        //保存状态
        System.Array.Copy(curStates, storeStates, storeStates.Length);
        //设置状态
        System.Array.Copy(states, curStates, curStates.Length);

        //玩家状态特殊判断
        if (curStates[0]) _ShowUserStatePanel(time, delay);
        else _HideUserStatePanel(time, delay);

        // If flags 1 to 8 are unchanged and the bar is already visible, nothing is replayed;
        // otherwise the bar is revealed again and the sub-panels are switched.
        if (sameState) if (showAccountPanel) return;//跟上个状态相同

        // The fade lasts half of time and starts after time + delay; the mask then opens over 0.25
        // s from 1.5 × time + delay. With time 0.25 and no delay, the fade runs from 0.25 to 0.375
        // s and the mask from 0.375 to 0.625 s.
        _ShowAccountPanel(time * 0.5f, time + delay);
        _RefreshMaskAnim(0.25f, time * 1.5f + delay);

        panelMoney.SetActive(curStates[1]);
        panelBill.SetActive(curStates[2]);
        panelFuel.SetActive(curStates[3]);
        panelBlueprint.gameObject.SetActive(curStates[4]);
        panelFastFightToken.SetActive(curStates[5]);
        panelDriverSlotKey.SetActive(curStates[6]);
        panelFuelBox.SetActive(curStates[7]);
        panelCruiseWinPoint.SetActive(curStates[8]);

    }

    void _RefreshMaskAnim(float time, float delay)
    {
        // The mask snaps to zero width first, so every reveal replays from nothing.
        rtAccountPanelMask.offsetMax = new Vector2(0, rtAccountPanelMask.offsetMax.y);
        DOVirtual.Float(0, accountPanelMaskWidth, time, (f) =>
        {
            rtAccountPanelMask.offsetMax = new Vector2(f, rtAccountPanelMask.offsetMax.y);
        }).SetUpdate(true).SetDelay(delay);
    }

    #region 账户面板

    void _ShowAccountPanel( float time, float delay)
    {

        if (showAccountPanel) return;
        showAccountPanel = true;

        // Killing the running fade stops a pending hide from finishing after this show.
        panelAccountPanel.GetComponent<CanvasGroup>().DOKill();
        panelAccountPanel.GetComponent<CanvasGroup>().DOFade(1, time).SetUpdate(true).SetDelay(delay);
    }

    void _HideAccountPanel( float time, float delay)
    {
        if (!showAccountPanel) return;
        showAccountPanel = false;

        // Zero time snaps the bar invisible instead of starting a tween.
        if (time == 0)
        {
            panelAccountPanel.GetComponent<CanvasGroup>().DOKill();
            panelAccountPanel.GetComponent<CanvasGroup>().alpha = 0;
            return;
        }
        panelAccountPanel.GetComponent<CanvasGroup>().DOKill();
        panelAccountPanel.GetComponent<CanvasGroup>().DOFade(0, time).SetUpdate(true).SetDelay(delay);

    }
    #endregion

    #region 玩家状态界面
    void _ShowUserStatePanel( float time, float delay)
    {
        if (showUserStatePanel) return;
        showUserStatePanel = true;

        panelUserState.SetActive(true);
        rtUserStatePanel.DOKill(this);
        rtUserStatePanel.DOAnchorPosY(posStateUserPanel, time).SetUpdate(true).SetDelay(delay);

    }

    void _HideUserStatePanel( float time, float delay)
    {
        if (!showUserStatePanel) return;
        showUserStatePanel = false;

        rtUserStatePanel.DOKill(this);
        if (time == 0)
        {
            rtUserStatePanel.anchoredPosition = new Vector2(rtUserStatePanel.anchoredPosition.x, posStateUserPanel + rtUserStatePanel.rect.height);
            panelUserState.SetActive(false);
            return;
        }
        // The strip is deactivated only after it has slid out, so it stays visible during the
        // animation.
        rtUserStatePanel.DOAnchorPosY(posStateUserPanel + rtUserStatePanel.rect.height, time).SetUpdate(true).SetDelay(delay).OnComplete(() =>
        {
            panelUserState.SetActive(false);
        });
    }

    #endregion

}
