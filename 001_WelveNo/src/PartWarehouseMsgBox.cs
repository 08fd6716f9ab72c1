/*
 * Shows the part warehouse as a lobby sub-window. The static helpers switch the lobby sub-window,
 * add a Close label button, then open the modal dialog and call Init, which lists parts through
 * partView. Clicking a part opens the part info popup with sell and level buttons, and their post
 * callbacks refresh or reload the grid.
 */
using UnityEngine;
using CString;
using AlviTec;
using UnityEngine.UI;
using System.Collections.Generic;

public class PartWarehouseMsgBox : CibaModalDialog
{
	public const string subWindowName = "PartWarehouse";
	public PartWarehouseView partView;

    private Part _currentSelectPart;
	private OperButtonInfo[] _buttonInfoView_NoInstall;

    public static PartWarehouseMsgBox ShowSubWindow()
    {
		// The order is: switch the sub-window, set the Close button, then show the dialog. The
		// dialog's Cancel exit calls the page's OnSubWindowClose.
		LobbyPageManager.CurPage.ChangeSubWindow (subWindowName,null);
		List<SPageLabelButtonInfo> buttonInfo = new List<SPageLabelButtonInfo> ();
		buttonInfo.Add (new SPageLabelButtonInfo ("Close", () => {
			VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Cancel);
		}));
		LobbyPageManager.CurPage.ShowUIAuto(buttonInfo,VSAccountStatePanel.State.Default,false);
		return VSLobbyMain.pageMDManager.Show("MessageBoxPartWarehouse").SetExitCallback(ModalDialogExitCode.Cancel,LobbyPageManager.CurPage.OnSubWindowClose).Get<PartWarehouseMsgBox>().Init();
    }

	/// <summary>
	/// Does the same work as ShowSubWindow, but inside the callback passed to ShowUISubWindowMode;
	/// the optional onShow receives the initialized window.
	/// </summary>
	public static void ShowSubWindowSwitchMask(System.Action<PartWarehouseMsgBox> onShow)
	{
		List<SPageLabelButtonInfo> buttonInfo = new List<SPageLabelButtonInfo> ();
		buttonInfo.Add (new SPageLabelButtonInfo ("Close", () => {
			VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Cancel);
		}));
		LobbyPageManager.CurPage.ShowUISubWindowMode(buttonInfo,VSAccountStatePanel.State.Default,false,()=>{
			LobbyPageManager.CurPage.ChangeSubWindow (subWindowName,null);
			var pw = VSLobbyMain.pageMDManager.Show("MessageBoxPartWarehouse").SetExitCallback(ModalDialogExitCode.Cancel,LobbyPageManager.CurPage.OnSubWindowClose).Get<PartWarehouseMsgBox>().Init();
			if(onShow != null)
			onShow(pw);
		});
	}
	
    void Awake()
    {
		// Buttons for parts not installed: one sell button and two level buttons with arguments 10
		// and 1. Each calls back into this window once its action is done.
		this._buttonInfoView_NoInstall = new OperButtonInfo[]{
			new PartInfoOperButtonInfoSell(OperButton_OnClickSell_Post),
			new PartInfoOperButtonInfoLevel(10, OperButton_OnClickLevelUp_Post),
			new PartInfoOperButtonInfoLevel(1,OperButton_OnClickLevelUp_Post),
		};
    }

	public PartWarehouseMsgBox Init()
	{
		// The initial listing filters by the WeaponHeavy fragment type and uses callback click
		// mode, so clicks reach OnClickPartButton.
		this.partView.Show (new PartViewFilter (PartRType.WeaponHeavy), true, PartGridButtonClickMode.CallbackFunc, this.OnClickPartButton, 0);
		return this;
	}

	private void OnClickPartButton(PartGridButton button)
	{
		// The popup is anchored half the button's rect height below its position. The Sell and
		// LevelUp flags make the popup show both cost lines.
		PartInfoPopupWindow.Show((Vector2)button.transform.position-new Vector2(0,(button.transform as RectTransform).rect.height/2)).Show(button.partData,null,this._buttonInfoView_NoInstall
            , PartInfoShowFlag.Sell | PartInfoShowFlag.LevelUp);
	}

    /// <summary>
    /// The grid is refreshed first, then the popup is redrawn without reload so the level bounce
    /// can play.
    /// </summary>
    public void OperButton_OnClickLevelUp_Post(CibaButton button)
    {
		this.partView.Refresh();
		(button as PartInfoOperButton).panelPartInfo.Refresh(false);
    }

	/// <summary>
	/// A sold part can no longer be shown, so the popup is closed and the grid reloaded rather than
	/// refreshed.
	/// </summary>
	public void OperButton_OnClickSell_Post(CibaButton button)
	{
		PartInfoPopupWindow.Hide ();
		this.partView.Reload ();
    }

    private void OperButton_OnClickClose(CibaButton button)
    {
        PartInfoPopupWindow.Hide();
    }
}
