/*
 * Shows the pre-battle screen for a tutorial battle and starts it after charging cruise fuel.
 * ShowSubWindow opens the dialog and calls Init, which builds the enter info, the tutorial mission
 * and the fuel label. Update refreshes the label every 0.5 until the battle button is pressed.
 * OnCheckBattle blocks the start on low fuel or full part storage, and OnClickError shows the
 * reason near the button.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using WelveNo;
using AlviTec;

public class VSMsgBoxBattleTutorialInfo : CibaModalDialog
{
	public const string subWindowName = "BattleTutorialInfo";
	public GameObject mainPanel;

	public Text textTitle;
	public Text textHelp;
	public CibaNetButton buttonBattle;
	public VSMissionComptuerUnitIcon[] commonUnitIcon;

	int _useFuelBoxCount;

	protected CibaRepeatExecutor _reUpdate;

	/// <summary>
	/// Never assigned here, so tutorial battles enter at difficulty 0.
	/// </summary>
	int _difficult;
	BattleEnterInfo _enterInfo;
	/// <summary>
	/// Init runs inside ShowSubWindow, so this must already hold the tutorial to build when the
	/// window opens.
	/// </summary>
	public int tutorialId;

	bool _enterBattle;

	/// <summary>
	/// Creates the executor that Update uses for the periodic label refresh.
	/// </summary>
	public VSMsgBoxBattleTutorialInfo()
	{
		_reUpdate = new CibaRepeatExecutor(true);
	}

	public static VSMsgBoxBattleTutorialInfo ShowSubWindow()
	{
		LobbyPageManager.CurPage.ChangeSubWindow(subWindowName);
		var buttonList = new System.Collections.Generic.List<SPageLabelButtonInfo>();

		buttonList.Add(new SPageLabelButtonInfo("Fleet", () => { LobbyPageManager.instance.Show("Fleet"); }));
		buttonList.Add(new SPageLabelButtonInfo("Close", () => { VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Cancel); }));

		LobbyPageManager.CurPage.ShowUIAuto(buttonList, VSAccountStatePanel.State.BattleInfo);
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonEnterChapter);

		return VSLobbyMain.pageMDManager.Show("MessageBoxBattleTutorialInfo")
					 .SetExitCallback(ModalDialogExitCode.Cancel, LobbyPageManager.CurPage.OnSubWindowClose)
					 .Get<VSMsgBoxBattleTutorialInfo>()
					 .Init();
	}

	public override bool ExitEx(ModalDialogExitCode result)
	{
		return base.ExitEx(result);
	}

	public override void Show()
	{
		this.gameObject.SetActive(true);
		shown = true;

		DOTween.Kill(mainPanel.transform);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(-1080.0f, 0.25f).From().SetUpdate(true);
	}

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
			if(!_enterBattle)
				_SetState();
		});
	}

	public VSMsgBoxBattleTutorialInfo Init()
	{
		GlobalPlayer.InitDefault();

		_SetMissionInfo();
		_SetState();
		_enterBattle = false;

		return this;
	}

	void _SetMissionInfo()
	{
		_enterInfo = new BattleEnterInfo();
		_enterInfo.mode = VSGameMode._None; //튜토리얼때는 게임화면 설정에 영향을 미치지 않는 gamemode로 설정.
		_enterInfo.diffcult = _difficult;
		_enterInfo.id = VSWorldData.playerBase.level;

		VSMissionData.Mission mission = VSMissionDefine.missionData.Get(_enterInfo.mode, _enterInfo.id, _enterInfo.diffcult);
		// The tutorial mission comes from tutorialId alone, not from the level or difficulty in
		// _enterInfo.
		VSMissionDefine.missionData.CreateTutorial(tutorialId);

		textTitle.text = CibaLocalization.Get(CibaLocalization.UI, "VSLobby", "Tutorial");
		// The title and help text use the same localized key.
		textHelp.text = CibaLocalization.Get(CibaLocalization.UI, "VSLobby", "Tutorial");

		textHelp.GetComponent<TextKeyboardEffect>().Show(0.25f, 0.03f);

		for(int i = 0; i < commonUnitIcon.Length; ++i)
		{
			commonUnitIcon[i].InitFromPirate(_enterInfo.id, i);
		}
	}

	void _SetState()
	{
		// 연료
		{
			// Tutorial battles charge the cruise fuel cost, not the pirate cost.
			var fuelAmount = new CibaAmount((int)ConfigMisc._.BattleCruiseFuelCost);
			fuelAmount.ErrorCheck(WorldData.playerInfo.fuel < (int)ConfigMisc._.BattleCruiseFuelCost);
			fuelAmount.Prefix(ConfigInlineIcon.Get("Fuel"));
			buttonBattle.textTips.text = fuelAmount.ToString();
		}

		// 연료상자 사용
		{
			_useFuelBoxCount = WorldData.playerInfo.maxFuel - WorldData.playerInfo.fuel;
			var fuelBoxAmount = WorldData.items["FuelBox"];
			if(_useFuelBoxCount > fuelBoxAmount)
				_useFuelBoxCount = fuelBoxAmount;
			var useFuelBoxCount = _useFuelBoxCount;
			if(useFuelBoxCount < 1)
				useFuelBoxCount = 1; // 사용이 아닌 얻기의 경우를 처리하기 위하여
			var fuelBoxMng = new CibaAmount(useFuelBoxCount);
			fuelBoxMng.ErrorCheck(WorldData.items["FuelBox"] < 1);
			fuelBoxMng.Prefix(ConfigInlineIcon.Get("FuelBox"));
		}

		buttonBattle.UpdateState();
	}

	void Awake()
	{
		buttonBattle.AddListener(OnClickBattle, OnCheckBattle, OnClickError);
	}

	/// <summary>
	/// Stops the periodic refresh first; the lobby enters the battle only when the fuel-cost
	/// request succeeds.
	/// </summary>
	void OnClickBattle(AlviTec.CibaButton b)
	{
		_enterBattle = true;
		var button = b as CibaNetButton;
		button.RTRequestMode(
			DataAPI.PlayerInfo_FuelCost((int)ConfigMisc._.BattleCruiseFuelCost)
			.AddRspSucc(r =>
				{
					VSLobbyMain.instance.EnterBattle(_enterInfo);
				})
		);
	}

	/// <summary>
	/// Fuel is checked before part storage, so low fuel is the reported reason when both fail.
	/// </summary>
	bool OnCheckBattle(AlviTec.CibaButton button)
	{
		if(WorldData.playerInfo.fuel < (int)ConfigMisc._.BattleCruiseFuelCost)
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

	/// <summary>
	/// Shows the errorMsg set by OnCheckBattle at a point on the button; nothing appears when it is
	/// null.
	/// </summary>
	void OnClickError(CibaButton button)
	{
		Vector2 widgetPosition = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0.0f, 1.0f));

		if(button.errorMsg != null)
			CibaPopupTextWindow.ShowMsg(button.errorMsg, widgetPosition, 3.0f);
	}
}
