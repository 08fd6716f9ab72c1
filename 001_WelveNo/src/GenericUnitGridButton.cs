/*
 * A clickable grid cell for a unit, skill, turret, custom unit or prefab unit. Show stores the
 * source, the cruise flag and two callbacks, then broadcasts MC_Show so child scripts redraw; Hide
 * and ShowEmpty park the cell. On click it chooses an info popup and a set of action buttons from
 * the source type and owner type, and places the popup above or below the cell. The button
 * callbacks built in Awake close that popup, open pages or the driver list, and call Refresh so
 * the cell and its owner see the change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AlviTec;

/// <summary>
/// 通用单位
/// </summary>
public class GenericUnitGridButton : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    /// <summary>
    /// Null after Hide, VS2GenericSource.EMPTY after ShowEmpty, otherwise the source being shown.
    /// </summary>
    public VS2GenericSource source;

    public OperButtonInfo[] buttonInfoUnit;
    public OperButtonInfo[] buttonInfoPVPUnit;
    public OperButtonInfo[] buttonInfoUnitLocked;
    public OperButtonInfo[] buttonInfoCustomUnit;
    public OperButtonInfo[] buttonInfoPVPCustomUnit;

	/// <summary>
	/// Told true when the driver sub-window opens and false when it closes; may be null.
	/// </summary>
	protected Action<bool> onWindowOpenOrClose;

    /// <summary>
    /// Invoked after every Refresh so the owner can react to level-ups or driver changes; may be
    /// null.
    /// </summary>
    protected Action onUnitModified;

    /// <summary>
    /// Selects the cruise variants of the computer unit and prefab unit popups.
    /// </summary>
    private bool isCruiseMode;

    /// <summary>
    /// The button sets are rebuilt here, replacing anything assigned in the Inspector;
    /// OnPointerClick passes one of them to the info popup.
    /// </summary>
    public void Awake()
    {
        // Own units in the fleet get two level-up entries, both refreshing the cell after they
        // run, plus a driver slot entry.
        buttonInfoUnit = new OperButtonInfo[]
        {
            new VS2GenericOperButtonInfoLevelUp(10, OperButton_OnClickLevelUp_Post),
            new VS2GenericOperButtonInfoLevelUp(1, OperButton_OnClickLevelUp_Post),
            new OperButtonInfo {name = "DriverUp", onCheck = b=>true, onClick = OperButton_OnClickDriverUp},
        };

        buttonInfoPVPUnit = new OperButtonInfo[]
        {
            new OperButtonInfo {name = "DriverView", onCheck = b=>true, onClick = OperButton_OnClickDriverView},
        };

        buttonInfoUnitLocked = new OperButtonInfo[]
        {
            new VS2GenericOperButtonInfoUnlock(OperButton_OnClickLock_Post),
        };

        buttonInfoCustomUnit = new OperButtonInfo[]
        {
            new OperButtonInfo {name = "CustomUnitEdit", onClick=OperButton_OnClickCustomUnitEdit},
        };

        buttonInfoPVPCustomUnit = new OperButtonInfo[]
        {
            new OperButtonInfo {name = "CustomUnitView", onClick=OperButton_OnClickCustomUnitView},
        };
    }

    public void Start()
    {
    }
    
    /// <summary>
    /// Redraws the cell first and then notifies the owner, so the owner sees the updated children.
    /// </summary>
    public void Refresh()
    {
        _SetState();

        if (onUnitModified != null)
        {
            onUnitModified();
        }
    }

    /// <summary>
    /// Clearing source makes OnPointerClick ignore clicks on a hidden cell.
    /// </summary>
    public void Hide()
    {
        source = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows a placeholder cell; turning off blocksRaycasts on the required CanvasGroup keeps it
    /// from receiving clicks until Show turns them back on.
    /// </summary>
    public void ShowEmpty()
    {
        gameObject.SetActive(true);
        source = VS2GenericSource.EMPTY;
        _SetState();
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    public bool isEmpty
    {
        get
        {
            return source == VS2GenericSource.EMPTY;
        }
    }

    /// <summary>
    /// A null source falls back to ShowEmpty and keeps the previous cruise flag and callbacks.
    /// </summary>
    public void Show(VS2GenericSource source, bool isCruiseMode, Action onUnitModified, Action<bool> onWindowOpenOrClose = null)
    {
        if (source == null)
        {
            ShowEmpty();
            return;
        }

        this.isCruiseMode = isCruiseMode;
        gameObject.SetActive(true);
        this.source = source;
        _SetState();

        GetComponent<CanvasGroup>().blocksRaycasts = true;

        this.onUnitModified = onUnitModified;
		this.onWindowOpenOrClose = onWindowOpenOrClose;
    }

    /// <summary>
    /// BroadcastMessage calls MC_Show(source) on this object and all its children;
    /// DontRequireReceiver lets objects without that method be passed over without an error.
    /// </summary>
    protected void _SetState()
    {
        // 通知所有脚本
        this.BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
    }

    private void Update()
    {
    }

    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Hidden and placeholder cells do nothing on click.
        if (source == null || source.isEmpty)
        {
            return;
        }

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        // 确定基础 位置
        var popupTargetTransform = transform as RectTransform;
        // A cell in the upper half of the screen opens its popup downward, otherwise upward,
        // offset by 20; for example on a 1080-pixel-high screen a cell at y 700 is above 540 and
        // opens downward.
        var screenPos = RectTransformUtility.WorldToScreenPoint(null, transform.position);
        var downDirection = screenPos.y > Screen.height / 2;
        var popPos = CibaPopupWindowHelper.GetPopupWorldPoint(popupTargetTransform, downDirection ? new Vector2(0, -1f) : new Vector2(0, 1f), 20);

        // 展示详情
        if (CibaModalDialogManager.IsWindowInShown("PopupUnitInfoWindow")) return;
        // If any of these popups is already showing the click does nothing, so none of them is
        // opened on top of another.
        if (CibaModalDialogManager.IsWindowInShown("PopupComputerUnitInfoWindow")) return;
        if (CibaModalDialogManager.IsWindowInShown("PopupComputerCruiseUnitInfoWindow")) return;
        if (CibaModalDialogManager.IsWindowInShown("PopupSkillInfoWindow")) return;
        if (CibaModalDialogManager.IsWindowInShown("PopupComputerCruisePrefabUnitInfoWindow")) return;
        if (CibaModalDialogManager.IsWindowInShown("PopupComputerPrefabUnitInfoWindow")) return;
        if (CibaModalDialogManager.IsWindowInShown("PopupCustomUnitInfoWindow")) return;
        if (CibaModalDialogManager.IsWindowInShown("PopupPVPCustomUnitInfoWindow")) return;

        // Units and turrets choose the window by owner: computer units get no action buttons, the
        // local player's units get level-up or unlock buttons depending on isInFleet, and any
        // other owner gets the PVP view.
        if (source.type == GenericType.Unit || source.type == GenericType.Turret)
        {
            var windowName = string.Empty;
            OperButtonInfo[] buttonInfo = null;

            if (source.player.playerType == PlayerType.Computer)
                windowName = isCruiseMode ? "PopupComputerCruiseUnitInfoWindow" : "PopupComputerUnitInfoWindow";
            else if (source.player.playerType == PlayerType.Player)
            {
                buttonInfo = source.isInFleet ? buttonInfoUnit : buttonInfoUnitLocked;
                windowName = "PopupUnitInfoWindow";
            }
            else
            {
                buttonInfo = buttonInfoPVPUnit;
                windowName = "PopupPVPUnitInfoWindow";
            }

            // SetId(this) registers this cell with the popup, the same object the button callbacks
            // pass to ExitWindow.
            CibaModalDialogManager.ShowWindow(windowName)
                .SetId(this)
                .Get<CibaModalDialogPopup>()
                .Show(popPos, downDirection)
                .GetComponent<VS2GenericInfoMainPanel>()
                .Show(source, buttonInfo);
        }
        else if (source.type == GenericType.BaseSkill)
        {
            CibaModalDialogManager.ShowWindow("PopupSkillInfoWindow")
                .SetId(this)
                .Get<CibaModalDialogPopup>()
                .Show(popPos, downDirection)
                .GetComponent<VS2GenericInfoMainPanel>()
                .Show(source, source.isInFleet ? buttonInfoUnit : buttonInfoUnitLocked);
        }
        else if (source.type == GenericType.CustomUnit)
        {
            var windowName = string.Empty;
            OperButtonInfo[] buttonInfo = null;
            
            // Only the local player's custom units get the edit button; any other owner's open in
            // the view-only PVP window.
            if (source.player.playerType == PlayerType.Player)
            {
                windowName = "PopupCustomUnitInfoWindow";
                buttonInfo = buttonInfoCustomUnit;
            }
            else
            {
                windowName = "PopupPVPCustomUnitInfoWindow";
                buttonInfo = buttonInfoPVPCustomUnit;
            }

            CibaModalDialogManager.ShowWindow(windowName)
                .SetId(this)
                .Get<CibaModalDialogPopup>()
                .Show(popPos, downDirection)
                .GetComponent<VS2GenericInfoMainPanel>()
                .Show(source, buttonInfo);
        }
        else if (source.type == GenericType.PrefabUnit)
        {   
            var windowName = isCruiseMode ? "PopupComputerCruisePrefabUnitInfoWindow" : "PopupComputerPrefabUnitInfoWindow";
            CibaModalDialogManager.ShowWindow(windowName)
                .SetId(this)
                .Get<CibaModalDialogPopup>()
                .Show(popPos, downDirection)
                .GetComponent<VS2GenericInfoMainPanel>()
                .Show(source, buttonInfoCustomUnit);
        }
    }
    
    // 关闭 界面
    private void OperButton_OnClickClose(CibaButton button)
    {
        CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.NoAction);
    }

    // 查看 自定义模块
    private void OperButton_OnClickCustomUnitView(CibaButton button)
    {
        // All popups close before the unit view page opens with the owner and the custom unit id.
        CibaModalDialogManager.ExitAllWindow();
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        VSLobbyMain.instance.ui.pageManager.Show("UnitView", string.Empty, new object[] { source.player, source.id });
    }

    // 编辑自定义模块
    private void OperButton_OnClickCustomUnitEdit(CibaButton button)
    {
        CibaModalDialogManager.ExitAllWindow();
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        VSLobbyMain.instance.ui.pageManager.Show("UnitEditor", string.Empty, source.id);
    }

    // 驾驶员插卡
    private void OperButton_OnClickDriverUp(CibaButton button)
    {
        // The info popup is closed before the driver sub-window opens; that window's exit callback
        // reports the close and calls Refresh so the cell shows the new drivers.
        CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.Custom6);

		if (onWindowOpenOrClose != null)
		{
			onWindowOpenOrClose(true);
		}

	    var layer = VS2DriverListPanel.ShowSubWindow(source);
	    layer.GetComponent<CibaModalDialog>().SetExitCallback(delegate(CibaModalDialog md)
	    {
		    if (onWindowOpenOrClose != null)
		    {
			    onWindowOpenOrClose(false);
		    }
		    Refresh();
	    });
    }

    // 查看插卡信息
    private void OperButton_OnClickDriverView(CibaButton button)
    {
        // Clicking again while the driver list is open does nothing.
        if (CibaModalDialogManager.IsWindowInShown("PopupDriverListView")) return;

        // 确定基础 位置
        var popupTargetTransform = button.transform as RectTransform;
        // Placed relative to the clicked button rather than the cell, with the same upper-half
        // rule as OnPointerClick.
        var screenPos = RectTransformUtility.WorldToScreenPoint(null, button.transform.position);
        var downDirection = screenPos.y > Screen.height / 2;
        var popPos = CibaPopupWindowHelper.GetPopupWorldPoint(popupTargetTransform, downDirection ? new Vector2(0, -1f) : new Vector2(0, 1f), 20);

        CibaModalDialogManager.ShowWindow("PopupDriverListView")
            .SetId(this)
            .Get<CibaModalDialogPopup>()
            .Show(popPos, downDirection)
            .GetComponent<GenericUnitDriverListView>()
            .Init(source);
    }

    /// <summary>
    /// Runs after a level-up button acts, to redraw the cell and notify the owner.
    /// </summary>
    private void OperButton_OnClickLevelUp_Post(CibaButton button)
    {
        Refresh();
    }

    // 解锁单位
    private void OperButton_OnClickLock_Post(CibaButton button)
    {
        // Closes the popup, then raises a fleet UI event with this source's type.
        CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.NoAction);
        VS2FleetUIEvent.ChangeItemType(source.type);
    }
}
