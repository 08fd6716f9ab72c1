/*
 * Shows the pre-battle screen for a pirate battle. It builds the mission for the player's level
 * and the chosen difficulty, then fills in the title, help text, recommended level, rewards and
 * enemy unit icons. The player can spend fuel to start the battle or open fuel boxes to refill
 * fuel. ShowSubWindow opens the dialog and calls Init, and the difficulty toggles rebuild the
 * mission while the dialog is shown. Update refreshes the fuel labels every 0.5 until the battle
 * button is pressed.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WelveNo;
using AlviTec;

public class VSMsgBoxBattlePirateInfo : CibaModalDialog
{
	public const string subWindowName = "BattlePirateInfo";
	public GameObject mainPanel;

	/// <summary>
	/// Static, so the mode set before opening persists across openings; it picks the mission
	/// generator that SetDefaultConfig and ToggleValueChanged call.
	/// </summary>
	public static VSPirateMode pirateMode;

	public Text textTitle;
	public Text textRecommend;
	public Text textHelp;
	public RewardGridListPanel missionRewardList;
	public CibaNetButton buttonBattle;
	public CibaNetButton buttonUseFuelBox;
	public VSMissionComptuerUnitIcon[] commonUnitIcon;
	public RectTransform chooseDifficultButtons;
	/// <summary>
	/// Each toggle's GameObject name must parse as an integer because it is used as the difficulty,
	/// and Awake needs at least one toggle.
	/// </summary>
	public Toggle[] chooseDifficult;

	/// <summary>
	/// Number of boxes the use button opens: the missing fuel, capped by the boxes owned; it is 0
	/// when fuel is full or no boxes remain.
	/// </summary>
	int _useFuelBoxCount = 1;

	protected CibaRepeatExecutor _reUpdate;

	int _difficult;
	BattleEnterInfo _enterInfo;

	/// <summary>
	/// Set once the battle request is sent, which stops the periodic refresh; Init clears it.
	/// </summary>
	bool _enterBattle;

	public VSMsgBoxBattlePirateInfo()
	{
		_reUpdate = new CibaRepeatExecutor(true);
	}

	/// <summary>
	/// Switches the lobby sub window and sets the Fleet and Close label buttons, then shows the
	/// modal and runs Init. The Close button exits with Cancel, which triggers the registered
	/// OnSubWindowClose callback.
	/// </summary>
	public static VSMsgBoxBattlePirateInfo ShowSubWindow()
	{
		LobbyPageManager.CurPage.ChangeSubWindow(subWindowName);
		var buttonList = new System.Collections.Generic.List<SPageLabelButtonInfo>();
		buttonList.Add(new SPageLabelButtonInfo("Fleet", () => { LobbyPageManager.instance.Show("Fleet"); }));
		buttonList.Add(new SPageLabelButtonInfo("Close", () => { VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Cancel); }));

		LobbyPageManager.CurPage.ShowUIAuto(buttonList, VSAccountStatePanel.State.BattleInfo);
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonEnterChapter);

		return VSLobbyMain.pageMDManager.Show("MessageBoxBattlePirateInfo")
					 .SetExitCallback(ModalDialogExitCode.Cancel, LobbyPageManager.CurPage.OnSubWindowClose)
					 .Get<VSMsgBoxBattlePirateInfo>()
					 .Init();
	}

	public override bool ExitEx(ModalDialogExitCode result)
	{
		return base.ExitEx(result);
	}

	/// <summary>
	/// Slides the panel from x = -1080 back to 0 over 0.25 s. SetUpdate(true) makes the tween
	/// ignore Time.timeScale, and killing the transform's tweens first stops a running hide slide.
	/// </summary>
	public override void Show()
	{
		this.gameObject.SetActive(true);
		shown = true;

		DOTween.Kill(mainPanel.transform);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(-1080.0f, 0.25f).From().SetUpdate(true);
	}

	/// <summary>
	/// The GameObject is deactivated only when the slide to x = +1080 completes.
	/// </summary>
	public override void Hide()
	{
		shown = false;

		DOTween.Kill(this);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(1080.0f, 0.25f).SetUpdate(true).OnComplete(() =>
		{
			this.gameObject.SetActive(false);
		});
	}

	void Update()
	{
		_reUpdate.Update(0.5f, () =>
		{
			if (!_enterBattle)
			{
				_SetState();
			}
		});
	}

	/// <summary>
	/// The mission must be built before _SetState reads config; it returns this so ShowSubWindow
	/// can chain the call.
	/// </summary>
	public VSMsgBoxBattlePirateInfo Init()
	{
		GlobalPlayer.InitDefault();

		_SetMissionInfo();
		_SetState();
		_enterBattle = false;

		return this;
	}

	void _SetMissionInfo()
	{
		// A fresh enter info holds the difficulty current at this rebuild, and its id is the
		// player's base level.
		_enterInfo = new BattleEnterInfo();
		_enterInfo.mode = VSGameMode.Pirate;
		_enterInfo.diffcult = _difficult;
		_enterInfo.id = VSWorldData.playerBase.level;

		// Regenerates the mission data for pirateMode so that the Get below reads the new mission.
		SetDefaultConfig();

		VSMissionData.Mission mission = VSMissionDefine.missionData.Get(_enterInfo.mode, _enterInfo.id, _enterInfo.diffcult);
		textTitle.text = VSUtils.GetGameModeText(VSGameMode.Pirate, _enterInfo.diffcult, _enterInfo.id);
		// An enum concatenates as its name, so the key is "ME" followed by the mode name.
		textHelp.text = CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", "ME" + pirateMode);
		// Truncated mission level / 1.4, e.g. level 20 gives 14.28, shown as 14.
		textRecommend.text = CibaLocalization.Get(CibaLocalization.UI, "VSLobby", "Recommend") + (int)(mission.level / 1.4f);

		// Entries are separated by ';' and fields by ','. For example, "MEEnA,3;X,1;" appends text
		// for MEEnA, ignores X and skips the trailing empty entry.
		string[] eventArray = mission.eventList.Split(';');
		foreach (string eventEquit in eventArray)
		{
			if (eventEquit != string.Empty)
			{
				string[] temp = eventEquit.Split(',');

				if (temp[0].StartsWith("MEEn") && temp != null)
				{
					textHelp.text = textHelp.text + CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", temp[0]);
				}
			}
		}

		textHelp.GetComponent<TextKeyboardEffect>().Show(0.25f, 0.03f);

		int moneyReward = ConfigBattleDrop.GetMoneyRewardBase(_enterInfo.mode, _enterInfo.diffcult, _enterInfo.id);
		int expReward = (int)ConfigBattleDrop._.BaseExpReward;

		RewardAccount moneyRewardObject = new RewardAccount();
		moneyRewardObject.Init(AccountType.Money, moneyReward);

		RewardPlayerBaseExp expRewardObject = new RewardPlayerBaseExp();
		expRewardObject.Init((int)ConfigBattleDrop._.BaseExpReward);

		// Clearing first keeps rewards from piling up when a difficulty change rebuilds the
		// screen.
		missionRewardList.Clear();
		missionRewardList.Add(moneyRewardObject);
		missionRewardList.Add(expRewardObject);

		for(int i = 0; i < commonUnitIcon.Length; ++i)
		{
			commonUnitIcon[i].InitFromPirate(_enterInfo.id, i);
		}
	}

	/// <summary>
	/// Called by Init, by the 0.5 refresh and after fuel boxes are used, so it reads only current
	/// player data.
	/// </summary>
	void _SetState()
	{
		// 연료
		{
			var fuelAmount = new CibaAmount((int)ConfigMisc._.BattlePirateFuelCost);
			fuelAmount.ErrorCheck(WorldData.playerInfo.fuel < (int)ConfigMisc._.BattlePirateFuelCost);
			fuelAmount.Prefix(ConfigInlineIcon.Get("Fuel"));
			buttonBattle.textTips.text = fuelAmount.ToString();
		}

		// 연료상자 사용
		{
			// For example, max 100, fuel 70 and 12 boxes gives 30, capped to 12.
			_useFuelBoxCount = WorldData.playerInfo.maxFuel - WorldData.playerInfo.fuel;
			var fuelBoxAmount = WorldData.items["FuelBox"];
			if(_useFuelBoxCount > fuelBoxAmount)
				_useFuelBoxCount = fuelBoxAmount;
			var useFuelBoxCount = _useFuelBoxCount;
			if(useFuelBoxCount < 1)
				useFuelBoxCount = 1; // 사용이 아닌 얻기의 경우를 처리하기 위하여
			var fuelBoxMng = new CibaAmount(useFuelBoxCount);
			// The error flag depends only on having no boxes; a full tank is handled by
			// OnCheckUseFuelBox.
			fuelBoxMng.ErrorCheck(WorldData.items["FuelBox"] < 1);
			fuelBoxMng.Prefix(ConfigInlineIcon.Get("FuelBox"));
			buttonUseFuelBox.textTips.text = fuelBoxMng.ToString(WorldData.items["FuelBox"]);
			buttonUseFuelBox.textTitle.text = CibaLocalization.GetUI("Button", "UseFuelBox") + " x" + useFuelBoxCount;
		}

		buttonBattle.UpdateState();
		buttonUseFuelBox.UpdateState();
	}

	void Awake()
	{
		for(int i = 0; i < chooseDifficult.Length; ++i)
		{
			chooseDifficult[i].onValueChanged.AddListener(ToggleValueChanged);
		}

		// Listeners are added first, so turning this toggle on fires ToggleValueChanged, which
		// sets _difficult from the toggle's name.
		chooseDifficult[0].isOn = true;

		buttonBattle.AddListener(OnClickBattle, OnCheckBattle, OnClickError);
		buttonUseFuelBox.AddListener(OnClickUseFuelBox, OnCheckUseFuelBox, OnClickError);
	}

	/// <summary>
	/// Stops the periodic refresh, then enters the battle only when the fuel-cost request succeeds.
	/// </summary>
	void OnClickBattle(AlviTec.CibaButton b)
	{
		_enterBattle = true;
		var button = b as CibaNetButton;
		button.RTRequestMode(
			DataAPI.PlayerInfo_FuelCost((int)ConfigMisc._.BattlePirateFuelCost)
			.AddRspSucc(r =>
				{
					VSLobbyMain.instance.EnterBattle(_enterInfo);
				})
		);
	}

	void OnClickUseFuelBox(AlviTec.CibaButton button)
	{
		// Repeats the check conditions and also requires a positive count.
		if(WorldData.items["FuelBox"] < 1 || _useFuelBoxCount <= 0)
			return;

		if(WorldData.playerInfo.fuel >= WorldData.playerInfo.maxFuel)
			return;

		// One request consumes _useFuelBoxCount boxes and adds that much fuel, behind a waiting
		// screen.
		PlayerItemChange items = new PlayerItemChange("FuelBox", _useFuelBoxCount);
		CibaRequest request = DataAPI.PlayerInfo_FuelAdd(_useFuelBoxCount, items);
		FullScreenBlockController.ShowCommonRspWaitingScreen(request);
		_SetState();
	}

	/// <summary>
	/// Fuel is checked before part storage, so low fuel is the reported reason when both fail.
	/// </summary>
	bool OnCheckBattle(AlviTec.CibaButton button)
	{
		if(WorldData.playerInfo.fuel < (int)ConfigMisc._.BattlePirateFuelCost)
		{
			button.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughFuel");
			return false;
		}

		if(WorldData.parts.isFull)
		{
			button.errorMsg = CibaLocalization.GetScene("Msg", "PartCapacityLimit");
			return false;
		}

		return true;
	}

	void OnClickError(CibaButton button)
	{
		Vector2 widgetPosition = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0.0f, 1.0f));

		if(button.errorMsg != null)
			CibaPopupTextWindow.ShowMsg(button.errorMsg, widgetPosition, 3.0f);
	}

	bool OnCheckUseFuelBox(AlviTec.CibaButton button)
	{
		if(WorldData.items["FuelBox"] < 1)
		{
			button.errorMsg = CibaLocalization.FormatSceneType("Msg", "AmountNoEnough", CibaLocalization.Get("PlayerItem", "FuelBox"));
			return false;
		}

		if(WorldData.playerInfo.fuel >= WorldData.playerInfo.maxFuel)
		{
			button.errorMsg = CibaLocalization.FormatSceneType("Msg", "MaxLimitFuel");
			return false;
		}

		return true;
	}

	/// <summary>
	/// None and any unlisted mode fall back to SetRandomLevel.
	/// </summary>
	void SetDefaultConfig()
	{
		if(pirateMode == VSPirateMode.None)
			VSMissionDefine.missionData.SetRandomLevel(WorldData.playerBase.level, _difficult);
		else if(pirateMode == VSPirateMode.Leave)
			VSMissionDefine.missionData.CreateLeave(WorldData.playerBase.level, _difficult);
		else if(pirateMode == VSPirateMode.Tower)
			VSMissionDefine.missionData.CreateTower(WorldData.playerBase.level, _difficult);
		else if(pirateMode == VSPirateMode.MyTower)
			VSMissionDefine.missionData.CreateMyTower(WorldData.playerBase.level, _difficult);
		else if(pirateMode == VSPirateMode.Merchant)
			VSMissionDefine.missionData.CreateMerchant(WorldData.playerBase.level, _difficult);
		else if(pirateMode == VSPirateMode.MyMerchant)
			VSMissionDefine.missionData.CreateMyMerchant(WorldData.playerBase.level, _difficult);

		else
			VSMissionDefine.missionData.SetRandomLevel(WorldData.playerBase.level, _difficult);
	}

	/// <summary>
	/// Scans every toggle and ignores the argument. Each toggle that is on regenerates the mission
	/// with its name as the difficulty and sets _difficult. While the dialog is shown,
	/// _SetMissionInfo then regenerates the mission again through SetDefaultConfig.
	/// </summary>
	void ToggleValueChanged(bool b)
	{
		for(int i = 0; i < chooseDifficult.Length; ++i)
		{
			if(chooseDifficult[i].isOn)
			{
				if(pirateMode == VSPirateMode.None)
					VSMissionDefine.missionData.SetRandomLevel(WorldData.playerBase.level, int.Parse(chooseDifficult[i].name));
				else if(pirateMode == VSPirateMode.Leave)
					VSMissionDefine.missionData.CreateLeave(WorldData.playerBase.level, int.Parse(chooseDifficult[i].name));
				else if(pirateMode == VSPirateMode.Tower)
					VSMissionDefine.missionData.CreateTower(WorldData.playerBase.level, int.Parse(chooseDifficult[i].name));
				else if(pirateMode == VSPirateMode.MyTower)
					VSMissionDefine.missionData.CreateMyTower(WorldData.playerBase.level, int.Parse(chooseDifficult[i].name));
				else if(pirateMode == VSPirateMode.Merchant)
					VSMissionDefine.missionData.CreateMerchant(WorldData.playerBase.level, int.Parse(chooseDifficult[i].name));
				else if(pirateMode == VSPirateMode.MyMerchant)
					VSMissionDefine.missionData.CreateMyMerchant(WorldData.playerBase.level, int.Parse(chooseDifficult[i].name));

				else
					VSMissionDefine.missionData.SetRandomLevel(WorldData.playerBase.level, int.Parse(chooseDifficult[i].name));

				_difficult = int.Parse(chooseDifficult[i].name);
				if(shown)
					_SetMissionInfo();

			}
		}

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
	}

	/// <summary>
	/// Moves the strip 120 right unless x is above -100. Starting from 0, the strip steps between 0
	/// and -480.
	/// </summary>
	public void OnclickMoveLeft()
	{
		int distance = 120;

		float posX = chooseDifficultButtons.localPosition.x;

		if(posX > -100.0f)
			return;

		chooseDifficultButtons.DOLocalMoveX(posX + distance, 0.15f).SetUpdate(true);

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
	}

	/// <summary>
	/// Moves the strip 120 left unless x is below -450, so from 0 it stops at -480 after four
	/// steps.
	/// </summary>
	public void OnclickMoveRight()
	{
		int distance = 120;

		float posX = chooseDifficultButtons.localPosition.x;

		if(posX < -450.0f)
			return;

		chooseDifficultButtons.DOLocalMoveX(posX - distance, 0.15f).SetUpdate(true);

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
	}
}
