/*
 * Lobby page for cruise fleets that switches between a main fleet view and a fleet edit panel,
 * chosen by a sub-label, with the fleet id carried in data. HideAllSubWindows and
 * RestoreAllSubWindows stash the current panel and bring it back. ShowCruiseFleetEditPanel opens
 * editing with a Close action back to the view. Update also polls for pending PVP defence notices
 * each frame while the page runs.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using WelveNo;

public class VSCruisePage : LobbyPagePanel
{
	public static VSCruisePage instance;

	[HideInInspector]
	public VSCruiseUnitShow unitShow;

	public VSCruiseFleetMainViewPanel panelMainView;
	public VSCruiseFleetEditPanel panelFleetEdit;

	public const string SubLabel_CruiseFleetView = "CruiseFleetView";
	public const string SubLabel_CruiseFleetEdit = "CruiseFleetEdit";

	private string storeSubWindow;
	private object storeData;

	private void Awake()
	{
		instance = this;
	}

	private void Update()
	{
		VSCruisePVPDefenceNoticeMainPanel.CheckShow();
	}

	public override void Hide()
	{
		base.Hide();
		panelMainView.Hide(0f);
		panelMainView.Free();
	}

	public override void Show(string subLabel, object data, bool newOpenOrGoBack)
	{
		inPageInitShow = true;
		ClearSubWindowBackupStack();
		_ShowPageGO();
		unitShow = goWorldObject.GetComponent<VSCruiseUnitShow>();

		mainLabelButtonInfo.Clear();
		MainLabelAddGoBack();

		_ShowDefaultPageUI();
		Time.timeScale = 1f;
		// The view and edit labels require data to be an int fleet id, since it is cast. An empty
		// label means the view, and any other label falls back to fleet 1 with data set to 0.
		if (subLabel == SubLabel_CruiseFleetView || subLabel == string.Empty)
		{
			subWindow = SubLabel_CruiseFleetView;
			this.data = data;
			panelFleetEdit.Hide(0f);
			panelMainView.Show(0f);
			panelMainView.Init((int)data);
		}
		else if (subLabel == SubLabel_CruiseFleetEdit)
		{
			subWindow = SubLabel_CruiseFleetView;
			this.data = data;
			ShowCruiseFleetEditPanel((int)data, 0f);
		}
		else
		{
			subWindow = SubLabel_CruiseFleetView;
			this.data = 0;
			panelFleetEdit.Hide(0f);
			panelMainView.Show(0f);
			panelMainView.Init(1);
		}
		inPageInitShow = false;
	}

	public override void SceneInit()
	{
		VSCruiseFleetUIEvent.Init();
		panelFleetEdit.gameObject.SetActive(true);
		panelMainView.gameObject.SetActive(true);
	}

	public void ChangeFleetId(int id)
	{
		data = id;
	}

	public void HideAllSubWindows(float time = 0.15f)
	{
		// RestoreAllSubWindows expects this stash to exist, because it casts the stashed data to
		// int.
		storeSubWindow = subWindow;
		storeData = data;
		if (subWindow == SubLabel_CruiseFleetView || subWindow == string.Empty)
		{
			panelMainView.Hide(time);
		}
		else if (subWindow == SubLabel_CruiseFleetEdit)
		{
			panelFleetEdit.Hide(time);
		}
	}

	public void RestoreAllSubWindows(float time = 0.15f)
	{
		subWindow = storeSubWindow;
		data = storeData;
		if (subWindow == SubLabel_CruiseFleetView || subWindow == string.Empty)
		{
			panelMainView.Show(time);
			panelMainView.Init((int)data);
		}
		if (subWindow == SubLabel_CruiseFleetEdit)
		{
			panelFleetEdit.Show(time);
			panelFleetEdit.Init((int)data);
		}
	}

	public void ShowCruiseFleetMainViewPanel(int fleetId)
	{
	}

	public void ShowCruiseFleetEditPanel(int fleetId, float time = 0.25f)
	{
		ChangeSubWindow(SubLabel_CruiseFleetEdit, fleetId);

		var btns = new List<SPageLabelButtonInfo>();
		// Close returns to the main view, showing the edit panel's current fleetId, then frees and
		// hides the edit panel.
		btns.Add(new SPageLabelButtonInfo("Close", delegate() {
			LobbyPageManager.CurPage.OnSubWindowClose();
			panelMainView.Show(0.25f);
			panelMainView.Init(panelFleetEdit.fleetId);
			panelFleetEdit.Free();
			panelFleetEdit.Hide(0.25f);
		}));
		LobbyPageManager.CurPage.ShowUIAuto(btns, VSAccountStatePanel.State.Default, false);

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse, 1f);
		panelFleetEdit.Show(time);
		panelFleetEdit.Init(fleetId);
		// Both panels use the same duration, so the swap animates in one step.
		panelMainView.Hide(time);
	}

	public void OnClickShopCruise()
	{
		VSLobbyMain.instance.ui.pageManager.Show("ShopCruise", null);
	}

	public void OnClickCruisePVPRecord()
	{
		VSCruisePVPRecordMainPanel.ShowSubWindow();
	}
}
