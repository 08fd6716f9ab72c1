/*
 * Drives the detail panel for one cruise fleet. Init loads a fleet by id, and Update refreshes the
 * fleet's data every frame. When an enemy is ready, Update builds _enemyInfo and slides the
 * right-hand panel in, and through _reUpdate it re-runs _SetState to sync status markers, button
 * panels, cost labels and counters. Each button pairs a check callback, which fills errorMsg and
 * allows or blocks the action, with a click callback that sends the fleet's request. Any action
 * that ends an encounter clears _enemyInfo and hides the enemy panel so Update can pick up the
 * next enemy. Fades and slides run on unscaled time via SetUpdate(true).
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using AlviTec;
using WelveNo;

/// <summary>
/// 舰队详情面板
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class VSCruiseFleetMainViewPanel : MonoBehaviour
{
	/// <summary>
	/// 整个面板的控制
	/// </summary>
	public CanvasGroup canvasGroup;
	/// <summary>
	/// 左侧舰队面板
	/// </summary>
	public VSCruiseFleetInfoPanel panelFleet1;
	/// <summary>
	/// 右侧敌人面板
	/// </summary>
	public VSCruiseFleetInfoPanel panelFleet2;
	/// <summary>
	///	左下状态文字
	/// </summary>
	public Text textState;
	/// <summary>
	/// 切换时用的遮罩图
	/// </summary>
	public Image imageMask;
	/// <summary>
	/// 文字：战斗次数
	/// </summary>
	public Text textBattleCount;
	/// <summary>
	/// 文字：胜利次数
	/// </summary>
	public Text textWinCount;
	/// <summary>
	/// 战斗状态的按钮面板
	/// </summary>
	public GameObject panelInCruiseButtons;
	/// <summary>
	/// 非战斗状态的按钮面板
	/// </summary>
	public GameObject panelNoCruiseButtons;
	/// <summary>
	/// 战斗状态无战斗显示
	/// </summary>
	public GameObject goStateNoCruise;
	/// <summary>
	/// 巡航但没有剩余战斗次数的显示
	/// </summary>
	public GameObject goStateNoBattle;
	/// <summary>
	/// 巡航战斗准备好的显示
	/// </summary>
	public GameObject goStateVSReady;
	/// <summary>
	/// 巡航战斗loading的显示
	/// </summary>
	public GameObject goStateLoading;
	/// <summary>
	/// 下一个舰队按钮
	/// </summary>
	public Button buttonNextFleet;
	/// <summary>
	/// 前一个舰队按钮
	/// </summary>
	public Button buttonPrevFleet;
	/// <summary>
	/// 帮助按钮
	/// </summary>
	public Button buttonHelp;

	/// <summary>
	/// 战斗按钮
	/// </summary>
	public CibaNetButton buttonBattle;
	/// <summary>
	/// 快速战斗按钮
	/// </summary>
	public CibaNetButton buttonFastBattle;
	/// <summary>
	/// 放弃按钮
	/// </summary>
	public CibaNetButton buttonGiveUp;
	/// <summary>
	/// 编辑按钮
	/// </summary>
	public CibaNetButton buttonEdit;
	/// <summary>
	/// 带出按钮
	/// </summary>
	public CibaNetButton buttonSail;
	/// <summary>
	/// 返回按钮
	/// </summary>
	public CibaNetButton buttonReturn;
	/// <summary>
	/// 使用燃料箱按钮
	/// </summary>
	public CibaNetButton buttonUseFuelBox;

	/// <summary>
	/// 舰队id
	/// </summary>
	protected int _curFleetId;
	/// <summary>
	/// 舰队数据
	/// </summary>
	protected DataCruiseFleet _fleet;

	/// <summary>
	/// 快捷战斗次数
	/// </summary>
	const int fastCount = 10;

	/// <summary>
	/// Throttles the periodic refresh in Update; its callback calls _SetState(false) only while
	/// battlePlayState is 0.
	/// </summary>
	protected CibaRepeatExecutor _reUpdate = new CibaRepeatExecutor(true);

	/// <summary>
	/// 舰队战斗信息
	/// </summary>
	VSCruiseEnemyInfo _enemyInfo;
	/// <summary>
	/// Set at the start of Show and Hide, before any fade ends, so a Hide issued during a fade-in
	/// still takes effect and repeated calls do nothing.
	/// </summary>
	bool _shown;

	/// <summary>
	/// Fuel boxes to consume, recomputed in _SetState as missing fuel capped by boxes owned:
	/// maxFuel 100, fuel 70 and 12 boxes gives 12; with 40 boxes it gives 30. It is 0 or below when
	/// fuel is full, which OnClickUseFuelBox rejects.
	/// </summary>
	int _useFuelBoxCount = 1;

	/// <summary>
	/// Runs once to wire the buttons. The mask starts inactive and at alpha 0, so each fleet switch
	/// fades it in from fully transparent.
	/// </summary>
	void Awake()
	{
		buttonNextFleet.onClick.AddListener(OnClickNextFleet);
		buttonPrevFleet.onClick.AddListener(OnClickPrevFleet);

		// Edit gets only a click handler and Return gets no error callback; the other net buttons
		// also get a check, which fills errorMsg, and OnClickError, which shows that message.
		buttonEdit.AddListener(OnClickEdit);
		buttonSail.AddListener(OnClickSail, OnCheckSail, OnClickError);
		buttonReturn.AddListener(OnClickReturn, OnCheckReturn);
		buttonBattle.AddListener(OnClickBattle, OnCheckBattle, OnClickError);
		buttonFastBattle.AddListener(OnClickFastBattle, OnCheckFastBattle, OnClickError);
		buttonGiveUp.AddListener(OnClickGiveUp, OnCheckGiveUp, OnClickError);
		buttonUseFuelBox.AddListener(OnClickUseFuelBox, OnCheckUseFuelBox, OnClickError);

		imageMask.gameObject.SetActive(false);
		imageMask.color = new Color(0, 0, 0, 0);

		// The help button opens a modal box whose title and text are localized UI strings.
		buttonHelp.onClick.AddListener(() => {
			VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
			CibaModalDialogManager.ShowWindow("MessageBoxHelp").Get<CibaMessageBox>()
				.ShowOK("OK")
				.ShowMsgWithText(CibaLocalization.GetUI("Cruise", "HelpMsg"))
				.ShowLabelWithText(CibaLocalization.GetUI("Cruise", "HelpTitle"));
		});
	}

	/// <summary>
	/// 显示战斗面板
	/// </summary>
	public void Show(float time = 0.25f)
	{
		// Show does nothing if the panel is already shown.
		if (_shown)
		{
			return;
		}
		gameObject.SetActive(true);
		_shown = true;
		// Both Show and Hide tag their fades with SetTarget(this), so this stops a running fade.
		// Otherwise a pending Hide's OnComplete could deactivate the object after it was shown
		// again.
		DOTween.Kill(this);
		if (time > 0)
		{
			// Alpha is reset to 0 and tweened to 1 over time seconds; a time of 0 or less shows
			// the panel at full alpha at once.
			float alpha = canvasGroup.alpha = 0;
			DOVirtual.Float(alpha, 1, time, f =>
			{
				canvasGroup.alpha = f;
			}).SetTarget(this).SetUpdate(true);
		}
		else
		{
			canvasGroup.alpha = 1;
		}
	}

	/// <summary>
	/// 隐藏面板
	/// </summary>
	public void Hide(float time = 0.25f)
	{
		// Hide does nothing if the panel is already hidden.
		if (!_shown)
		{
			return;
		}
		_shown = false;

		DOTween.Kill(this);
		if (time > 0)
		{
			// The fade starts from the current alpha, so a half-finished fade-in goes down from
			// where it is. The object is deactivated only when the fade completes.
			float alpha = canvasGroup.alpha;
			DOVirtual.Float(alpha, 0, time, f =>
			{
				canvasGroup.alpha = f;
			}).OnComplete(()=>
			{
				gameObject.SetActive(false);
			}).SetTarget(this).SetUpdate(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// With a positive time, the enemy panel is parked at x 1080 off to the right and the coroutine
	/// slides it in after waiting time seconds; with 0 it snaps to x 0.
	/// </summary>
	public void ShowVSInfo(float time = 0.25f)
	{
		if (time > 0)
		{
			panelFleet2.transform.localPosition = new Vector3(1080f, panelFleet2.transform.localPosition.y, 0);
			StartCoroutine(StartMoveVSInfo(time));
		}
		else
		{
			panelFleet2.transform.localPosition = new Vector3(0, panelFleet2.transform.localPosition.y, 0);
		}
	}

	/// <summary>
	/// After waiting duration real seconds, x moves toward 0 at 1080 × 4 = 4320 units per second,
	/// so from 1080 it arrives in about 0.25 s; at 60 fps each step is 72 units. A zero unscaled
	/// delta is replaced by 1/30 s so the loop still advances. MoveTowards lands exactly on 0,
	/// which ends the loop.
	/// </summary>
	IEnumerator StartMoveVSInfo(float duration)
	{
		yield return new WaitForSecondsRealtime(duration);
		while (true)
		{
			var localPos = panelFleet2.transform.localPosition;

			float x = localPos.x;
			float dt = Time.unscaledDeltaTime;
			if (dt <= 0)
			{
				dt = 1.0f / 30;
			}
			x = Mathf.MoveTowards(x, 0, dt * 1080f * 4);

			panelFleet2.transform.localPosition = new Vector3(x, panelFleet2.transform.localPosition.y, 0);
			if (x == 0)
			{
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// 隐藏面板
	/// </summary>
	public void HideVSInfo(float time = 0.25f)
	{
		// The animated hide tweens x to -1080; the instant path puts the panel at 1080, the same
		// point ShowVSInfo starts from.
		if (time > 0)
		{
			panelFleet2.transform.DOLocalMoveX(-1080f, time).SetUpdate(true);
		}
		else
		{
			panelFleet2.transform.localPosition = new Vector3(1080f, panelFleet2.transform.localPosition.y, 0);
		}
	}

	/// <summary>
	/// 设置舰队id
	/// </summary>
	public void Init(int fleetId)
	{
		// Free releases the previously shown enemy's source list before the fleet is swapped. Then
		// _fleet is looked up by id and the unit view and the left panel are rebuilt for it.
		Free();
		_curFleetId = fleetId;

		_fleet = WorldData.player.cruiseFleets.Get(_curFleetId);
		VSCruisePage.instance.unitShow.Init(fleetId);
		panelFleet1.Init(fleetId, WorldData.player);

		// For play states 1 and 3, the fleet is returned at once. Input is blocked for 0.15 s,
		// after which a message reports winPoint, with a separate text for zero. The points are
		// read before DTRL_Return so the message uses the value at that moment.
		if (_fleet.battlePlayState == 1 || _fleet.battlePlayState == 3)
		{
			FullScreenBlockController.instance.inputBlock.Show("VSCruiseFleetMainViewPanel.Init playState", 0.15f);
			int returnWinPoint = _fleet.winPoint;
			DOVirtual.DelayedCall(0.15f, () =>
			{
				if (returnWinPoint > 0)
				{
					string msg = CibaLocalization.FormatUIType("Cruise", "LoseReturnMsgTextFormat", returnWinPoint);
					CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(msg);
				}
				else
				{
					string msg = CibaLocalization.FormatUIType("Cruise", "LoseReturn0MsgTextFormat", returnWinPoint);
					CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(msg);
				}
			}).SetUpdate(true);
			_fleet.DTRL_Return();

			HideVSInfo(0);
			_enemyInfo = null;
			// animPlay true replays the button panel's DOTweenAnimation.
			_SetState(true, true);
			return;
		}
		else if (_fleet.battlePlayState == 2)
		{
			//这里再发一个反调，可以不阻塞读条。巡航返回反调失败会导致无限读条，所以用这个方式处理。
			_fleet.DTRL_BattlePlayReset();
		}

		// The enemy is refreshed and _enemyInfo cleared, so Update shows the fleet's enemy again
		// once it is ready.
		_fleet.DTCL_RefreshEnemy();
		_enemyInfo = null;
		HideVSInfo(0);
		_SetState(true, true);
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void Update()
	{
		// An enemy is shown only when the fleet is cruising with battles left, none is shown yet,
		// _showNewEnemy is set and the enemy is ready. A null from CreateEnemyInfo is reported as
		// a client logic error and leaves _enemyInfo null, so the test repeats on the next frame.
		_fleet.DTCL_RefreshEnemy();
		_fleet.DTCL_RefreshScore();

		//判断是否有新敌人，如果有，显示敌方信息
		if (_fleet.battleCount > 0 && _fleet.isInCruising && _enemyInfo == null && _showNewEnemy && _fleet.cruiseEnemy.isReady)
		{
			_enemyInfo = _fleet.cruiseEnemy.CreateEnemyInfo();
			if (_enemyInfo != null)
			{
				_ShowEnemy();
			}
			else
			{
				GameClient.SetClientGameLogicError("CreateEnemyInfo return null");
			}
		}

		//状态刷新
		_reUpdate.Update(0.5f, 0, () =>
		{
			// updateCruiseState false leaves the in-cruise status markers as they are, while
			// buttons, costs and counters are still refreshed.
			if (_fleet.battlePlayState == 0)
			{
				_SetState(false);
			}
		});
	}

	/// <summary>
	/// Clears the status markers, blocks input for 0.2 s and slides the enemy panel in. After 0.2 s
	/// the ready marker appears and the four battle-related buttons are re-checked, since their
	/// checks depend on _enemyInfo now being set.
	/// </summary>
	void _ShowEnemy()
	{
		goStateLoading.gameObject.SetActive(false);
		goStateVSReady.gameObject.SetActive(false);

		FullScreenBlockController.instance.inputBlock.Show("VSCruiseFleetMainViewPanel._ShowEnemy", 0.2f);
		
		HideVSInfo(0);
		ShowVSInfo();
		panelFleet2.Init(_enemyInfo.fleetId, _enemyInfo.player);

		DOVirtual.DelayedCall(0.2f, () =>
		{
			goStateVSReady.gameObject.SetActive(true);
			buttonBattle.UpdateState();
			buttonReturn.UpdateState();
			buttonFastBattle.UpdateState();
			buttonGiveUp.UpdateState();
		}).SetUpdate(true);
	}
	
	/// <summary>
	/// 释放数据等
	/// </summary>
	public void Free()
	{
		// Releases the shown enemy player's source list; _enemyInfo itself is left as it is.
		if (_enemyInfo != null)
		{
			_enemyInfo.player.ClearSourceList();
		}
	}

	/// <summary>
	/// Fleet arrows are enabled only when the neighbouring id exists. A missing fleet or level 0
	/// hides every marker and button panel and empties both counters. updateCruiseState gates only
	/// the cruising marker block.
	/// </summary>
	void _SetState(bool updateCruiseState, bool animPlay=false)
	{
		var curFleet = _fleet;

		buttonPrevFleet.interactable = WorldData.player.cruiseFleets.Has(_curFleetId - 1);
		buttonNextFleet.interactable = WorldData.player.cruiseFleets.Has(_curFleetId + 1);

		if (curFleet == null || curFleet.level == 0)
		{
			goStateVSReady.SetActive(false);
			goStateLoading.SetActive(false);
			goStateNoBattle.SetActive(false);
			goStateNoCruise.SetActive(false);

			panelInCruiseButtons.SetActive(false);
			panelNoCruiseButtons.SetActive(false);

			textBattleCount.text = string.Empty;
			textWinCount.text = string.Empty;
			return;
		}

		if (_fleet.isInCruising)
		{
			if (updateCruiseState)
			{
				// While cruising: ready needs battles left, a ready enemy and a shown one; loading
				// shows when battles remain but no enemy is shown; no-battle shows when
				// battleCount is 0. With battleCount 3 and no enemy shown, only loading is on.
				goStateVSReady.SetActive(_fleet.battleCount > 0 && _fleet.cruiseEnemy.isReady && _enemyInfo != null);
				goStateLoading.SetActive(_fleet.battleCount > 0 && _enemyInfo == null);
				goStateNoBattle.SetActive(_fleet.battleCount == 0);
				goStateNoCruise.SetActive(false);
			}
		}
		else
		{
			goStateVSReady.SetActive(false);
			goStateLoading.SetActive(false);
			goStateNoBattle.SetActive(false);
			goStateNoCruise.SetActive(true);
		}

		if (curFleet.isInCruising)
		{
			panelInCruiseButtons.SetActive(true);
			panelNoCruiseButtons.SetActive(false);
			if (animPlay)
			{
				panelInCruiseButtons.GetComponent<DOTweenAnimation>().DORestart(false);
			}

			//战斗按钮
			CibaAmount cost = new CibaAmount(ConfigMisc._.BattleCruiseFuelCost);
			cost.ErrorCheck(WorldData.playerInfo.fuel < ConfigMisc._.BattleCruiseFuelCost);
			cost.Prefix(ConfigInlineIcon.Get("Fuel"));
			buttonBattle.textTips.text = cost.ToString();

			//快捷战斗按钮
			int fcount = VSCruiseFastFight.GetFastFightCount(fastCount, _fleet.battleCount);
			if (fcount < 1)
			{
				fcount = 1;
			}
			CibaAmount fcost1 = new CibaAmount(fcount * ConfigMisc._.BattleCruiseFuelCost);
			fcost1.ErrorCheck(WorldData.playerInfo.fuel < ConfigMisc._.BattleCruiseFuelCost);
			fcost1.Prefix(ConfigInlineIcon.Get("Fuel"));
			CibaAmount fcost2 = new CibaAmount(fcount * ConfigMisc._.BattleCruiseFastFightTokenCost);
			fcost2.ErrorCheck(WorldData.items["FastFightToken"] < ConfigMisc._.BattleCruiseFastFightTokenCost);
			fcost2.Prefix(ConfigInlineIcon.Get("FastFightToken"));
			buttonFastBattle.textTips.text = fcost1 + "  " + fcost2;
			buttonFastBattle.textTitle.text = CibaLocalization.GetUI("CruiseButton", "FastBattle") + " x" + fcount;

			buttonBattle.UpdateState();
			buttonReturn.UpdateState();
			buttonFastBattle.UpdateState();
			buttonGiveUp.UpdateState();

			//使用燃料箱按钮
			_useFuelBoxCount = WorldData.playerInfo.maxFuel - WorldData.playerInfo.fuel;
			int fuelBoxCount = WorldData.items["FuelBox"];
			if(_useFuelBoxCount > fuelBoxCount)
			{
				_useFuelBoxCount = fuelBoxCount;
			}

			int displayFuelBoxCount = _useFuelBoxCount;
			if(displayFuelBoxCount < 1)
			{
				displayFuelBoxCount = 1;
			}
			CibaAmount fuelBoxCost = new CibaAmount(displayFuelBoxCount);
			fuelBoxCost.ErrorCheck(WorldData.items["FuelBox"] < 1);
			fuelBoxCost.Prefix(ConfigInlineIcon.Get("FuelBox"));
			buttonUseFuelBox.textTips.text = fuelBoxCost.ToString(WorldData.items["FuelBox"]);
			buttonUseFuelBox.textTitle.text = CibaLocalization.GetUI("Button", "UseFuelBox") + " x" + displayFuelBoxCount;
			buttonUseFuelBox.UpdateState();
		}
		else
		{
			//非战斗按钮
			if (animPlay)
			{
				panelNoCruiseButtons.GetComponent<DOTweenAnimation>().DORestart(false);
			}
			panelInCruiseButtons.SetActive(false);
			panelNoCruiseButtons.SetActive(true);
			buttonSail.UpdateState();
			buttonEdit.UpdateState();
		}

		if (curFleet.isInCruising)
		{
			textBattleCount.text = CibaLocalization.FormatUIType("Cruise", "FleetBattleCountTextFormat", _fleet.battleCount);

			textWinCount.text = CibaLocalization.FormatUIType("Cruise", "FleetWinTextFormat", curFleet.winCount, curFleet.winPoint);
		}
		else
		{
			textBattleCount.text = string.Empty;
			textWinCount.text = string.Empty;
		}
	}

	/// <summary>
	/// Pops the button's errorMsg near the button; a null or empty message shows nothing, which is
	/// how the checks keep quiet during preparation.
	/// </summary>
	void OnClickError(CibaButton button)
	{
		Vector2 pt = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0, 1));
		if (button.errorMsg != null && button.errorMsg != string.Empty)
		{
			CibaPopupTextWindow.ShowMsg(button.errorMsg, pt);
		}
	}

	/// <summary>
	/// Opens the fleet edit panel for the current fleet id.
	/// </summary>
	void OnClickEdit(CibaButton button)
	{
		VSCruisePage.instance.ShowCruiseFleetEditPanel(_curFleetId);
	}

	/// <summary>
	/// Sends the sail request, refreshes state without animation and clears the enemy view so
	/// Update can show the first enemy.
	/// </summary>
	void OnClickSail(CibaButton button)
	{
		_fleet.DTRL_Sail();
		_SetState(true, false);
		HideVSInfo(0);
		_enemyInfo = null;
	}

	/// <summary>
	/// Sailing needs a full fleet.
	/// </summary>
	bool OnCheckSail(CibaButton button)
	{
		if (!_fleet.isFull)
		{
			button.errorMsg = CibaLocalization.FormatSceneType("Msg", "FleetHasEmpty");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Cleared for 0.15 s after a return or give-up, matching the enemy panel's 0.15 s slide-out,
	/// so Update does not show a new enemy during it.
	/// </summary>
	bool _showNewEnemy = true;

	/// <summary>
	/// Return is blocked during preparation and while battles remain but no enemy is shown, both
	/// with an empty message so no popup appears.
	/// </summary>
	bool OnCheckReturn(CibaButton button)
	{
		if (_fleet == null)
		{
			return false;
		}

		//判断是否准备中
		if (_fleet.cruiseEnemy.inPrepare)
		{
			//准备中不允许显示错误提示，按钮会由于倒计时而一直闪烁，影响美观
			button.errorMsg = string.Empty;
			return false;
		}

		//判断有没有战斗 没有战斗再次禁用「返回」按钮
		if (_fleet.isInCruising && _fleet.battleCount > 0 && _enemyInfo == null)
		{
			button.errorMsg = string.Empty;
			return false;
		}
		return true;
	}
	/// <summary>
	/// The message reports winPoint before DTRL_Return is sent; then the enemy view is cleared and
	/// slid out and state refreshed.
	/// </summary>
	void OnClickReturn(CibaButton button)
	{
		if (_fleet.winPoint > 0)
		{
			string msg = CibaLocalization.FormatUIType("Cruise", "ReturnMsgTextFormat", _fleet.winPoint);
			CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(msg);
		}
		else
		{
			string msg = CibaLocalization.FormatUIType("Cruise", "Return0MsgTextFormat", _fleet.winPoint);
			CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(msg);
		}
		_fleet.DTRL_Return();
		_enemyInfo = null;

		HideVSInfo(0.15f);
		_showNewEnemy = false;
		DOVirtual.DelayedCall(0.15f, () =>
		{
			_showNewEnemy = true;
		}).SetUpdate(true);

		_SetState(true, false);
	}

	/// <summary>
	/// 战斗
	/// </summary>
	/// <param name="b"></param>
	void OnClickBattle(CibaButton b)
	{
		// Needs a shown enemy. A null request from DTRL_BattlePlayStart aborts; otherwise
		// RTRequestMode binds the button to it.
		if (_enemyInfo == null)
		{
			return;
		}

		var button = b as CibaNetButton;
		CibaRequest req = _fleet.DTRL_BattlePlayStart(ConfigMisc._.BattleCruiseFuelCost);
		if (req == null)
		{
			return;
		}
		button.RTRequestMode(req);

		// On success, the enemy's source list is released and pvpRecordId is read, empty if
		// absent. The battle settings are then written and the VSBattleCruise scene loaded.
		// _enemyInfo is checked again because return or give-up can clear it while the request is
		// pending.
		req.AddRspSucc(r =>
		{
			if (_enemyInfo != null)
			{
				_enemyInfo.player.ClearSourceList();
			}
			string pvpRecordId = string.Empty;
			if (req.dataRsp.HasField("pvpRecordId"))
			{
				pvpRecordId = req.dataRsp["pvpRecordId"].str;
			}
			if (_enemyInfo == null)
			{
				return;
			}
			_enemyInfo.ApplyToSettingBattleCruise(_fleet.id, pvpRecordId);
			ScreenLoading.Load("VSBattleCruise");
		});
	}
	
	/// <summary>
	/// Needs battles left, a non-empty enemy, a count above 0, and fuel and tokens for the whole
	/// count: 10 fights at a fuel cost of 5 need 50 fuel.
	/// </summary>
	void OnClickFastBattle(CibaButton b)
	{
		//快捷战斗

		if (_fleet.battleCount <= 0 || _fleet.cruiseEnemy.isEmpty)
		{
			return;
		}

		int fightCount = VSCruiseFastFight.GetFastFightCount(fastCount, _fleet.battleCount);
		if (WorldData.playerInfo.fuel < fightCount * ConfigMisc._.BattleCruiseFuelCost ||
			WorldData.items["FastFightToken"] < fightCount * ConfigMisc._.BattleCruiseFastFightTokenCost ||
			fightCount <= 0)
		{
			//不满足条件
			return;
		}

		// The panel fades out, and lockRefreshEnemy is raised here and lowered in the window's
		// exit callback, so each opening is balanced by one close.
		canvasGroup.DOFade(0, 0.15f).SetUpdate(true);

		//锁定舰队信息
		_fleet.lockRefreshEnemy++;

		// The enemy info is built before DTRL_Clear empties the fleet's enemy, so this order must
		// be kept.
		VSCruiseEnemyInfo enemyInfo = _fleet.cruiseEnemy.CreateEnemyInfoForFastFight();
		_fleet.cruiseEnemy.DTRL_Clear(_fleet);
		VSCruiseFastFightMainPanel.ShowSubWindow(_fleet, enemyInfo, fightCount).SetExitCallback((md) =>
		{
			_fleet.lockRefreshEnemy--;

			canvasGroup.DOFade(1, 0.1f).SetUpdate(true);

			HideVSInfo(0);
			_enemyInfo = null;
			_SetState(true, false);
		});
	}

	/// <summary>
	/// 放弃
	/// </summary>
	/// <param name="b"></param>
	void OnClickGiveUp(CibaButton b)
	{
		//计算出返回的积分
		int giveupPoint = Mathf.CeilToInt(_fleet.winPoint * ConfigCruise._.GiveUpPunishmentWinPointReduceRate);
		//不能超过上限
		if (giveupPoint > _fleet.winPoint)
		{
			giveupPoint = _fleet.winPoint;
		}

		//随机计算出返回的战斗次数
		int battleCount = ConfigCruise._.GiveUpPunishmentBattleReduceCount.randomValue;
		//不能超过上限
		if (battleCount > _fleet.battleCount)
		{
			battleCount = _fleet.battleCount;
		}

		// giveupPoint is ceil(winPoint × rate) capped at winPoint: winPoint 7 at rate 0.5 gives
		// ceil(3.5) = 4. battleCount is a random config value capped at the remaining battles. The
		// message shows both values.
		_fleet.DTRL_GivpUp(giveupPoint, battleCount);

		string msg = CibaLocalization.FormatUIType("Cruise", "GiveUpMsgTextFormat", battleCount, giveupPoint);
		CibaModalDialogManager.ShowWindow_MessageBoxOK().ShowMsgWithText(msg);
		
		HideVSInfo(0.15f);
		_enemyInfo = null;
		_showNewEnemy = false;
		DOVirtual.DelayedCall(0.15f, ()=> 
		{
			_showNewEnemy = true;
		}).SetUpdate(true);

		_SetState(true, false);
	}

	/// <summary>
	/// 检查 战斗 按钮使用状态
	/// </summary>
	/// <param name="b"></param>
	bool OnCheckBattle(CibaButton b)
	{
		// Checks run in order and the first failure sets the message: cruising with battles, enemy
		// shown, not preparing (empty message), enough fuel, part storage not full.
		if (_fleet == null)
		{
			return false;
		}

		//没战斗出错
		if (!_fleet.isInCruising || _fleet.battleCount <= 0)
		{
			b.errorMsg = CibaLocalization.GetScene("Msg", "FleetNoBattle");
			return false;
		}

		if (_enemyInfo == null)
		{
			//没战斗出错
			b.errorMsg = CibaLocalization.GetScene("Msg", "FleetNoBattle");
			return false;
		}

		if (_fleet.cruiseEnemy.inPrepare)
		{
			//准备中不允许显示错误提示，按钮会由于倒计时而一直闪烁，影响美观
			b.errorMsg = string.Empty;
			return false;
		}

		//燃料检查
		if (WorldData.playerInfo.fuel < ConfigMisc._.BattleCruiseFuelCost)
		{
			//燃料不足
			b.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughFuel");
			return false;
		}

		//部件空位判断
		if (WorldData.parts.isFull)
		{
			b.errorMsg = CibaLocalization.GetScene("Msg", "PartCapacityLimit");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Fails on a missing enemy, on preparation with an empty message, or when not cruising or out
	/// of battles.
	/// </summary>
	bool OnCheckGiveUp(CibaButton b)
	{
		if (_fleet == null)
		{
			return false;
		}


		if (_enemyInfo == null)
		{
			//没战斗出错
			b.errorMsg = CibaLocalization.GetScene("Msg", "FleetNoBattle");
			return false;
		}

		//判断是否准备中
		if (_fleet.cruiseEnemy.inPrepare)
		{
			//准备中不允许显示错误提示，按钮会由于倒计时而一直闪烁，影响美观
			b.errorMsg = string.Empty;
			return false;
		}

		if (!_fleet.isInCruising || _fleet.battleCount <= 0)
		{
			b.errorMsg = CibaLocalization.GetScene("Msg", "FleetNoBattle");
			return false;
		}

		//判断有没有战斗 没有战斗再次禁用「放弃」按钮
		if (_fleet.isInCruising && _fleet.battleCount > 0 && _enemyInfo == null)
		{
			b.errorMsg = string.Empty;
			return false;
		}

		return true;
	}

	/// <summary>
	/// 检查 快速战斗 按钮使用状态
	/// </summary>
	/// <param name="b"></param>
	bool OnCheckFastBattle(CibaButton b)
	{
		// Needs a shown enemy, no preparation, one battle's tokens and fuel, and free part space.
		// Boss and PVP enemies are refused, and Normal enemies need the configured VIP level; any
		// other mode passes.
		if (_fleet == null)
		{
			return false;
		}

		if (_enemyInfo == null)
		{
			//没战斗出错
			b.errorMsg = CibaLocalization.GetScene("Msg", "FleetNoBattle");
			return false;
		}

		//判断是否准备中
		if (_fleet.cruiseEnemy.inPrepare)
		{
			//准备中不允许显示错误提示，按钮会由于倒计时而一直闪烁，影响美观
			b.errorMsg = string.Empty;
			return false;
		}

		//代币检查
		if (WorldData.items["FastFightToken"] < ConfigMisc._.BattleCruiseFastFightTokenCost)
		{
			//代币不足
			b.errorMsg = CibaLocalization.FormatSceneType("Msg", "AmountNoEnough", CibaLocalization.Get("PlayerItem", "FastFightToken"));
			return false;
		}

		//燃料检查
		if (WorldData.playerInfo.fuel < ConfigMisc._.BattleCruiseFuelCost)
		{
			//燃料不足
			b.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughFuel");
			return false;
		}

		//部件空位判断
		if (WorldData.parts.isFull)
		{
			b.errorMsg = CibaLocalization.GetScene("Msg", "PartCapacityLimit");
			return false;
		}

		//是否可快速战斗的类型检查
		if (_enemyInfo.mode == VSCruiseMode.Boss || _enemyInfo.mode == VSCruiseMode.PVP)
		{
			b.errorMsg = CibaLocalization.GetScene("Msg", "FleetBossAndPVPCannotFastBattle");
			return false;
		}

		if (_enemyInfo.mode == VSCruiseMode.Normal)
		{
			//需求VIP等级检查
			int requireVip = (int)ConfigMisc._.CruiseNormalModeFastBattleVipLevelRequire;
			if (VSWorldData.topUp.vipLevel < requireVip)
			{
				b.errorMsg = CibaLocalization.FormatSceneType("Msg", "FleetNormalPVEFastBattleVipLevelRuquire", requireVip);
				return false;
			}
			else
			{
				return true;
			}
		}

		return true;
	}

	/// <summary>
	/// 检查使用燃料箱按钮的状态
	/// </summary>
	/// <param name="button"></param>
	bool OnCheckUseFuelBox(CibaButton button)
	{
		//燃料箱足够吗?
		if(WorldData.items["FuelBox"] < 1)
		{
			// Fails first when no fuel box is owned and then when fuel is already at or above max;
			// each sets a message for OnClickError.
			button.errorMsg = CibaLocalization.FormatSceneType("Msg", "AmountNoEnough", 
				CibaLocalization.Get("PlayerItem", "FuelBox"));
			return false;
		}

		//判断没有达到燃料限制
		if(WorldData.playerInfo.fuel >= WorldData.playerInfo.maxFuel)
		{
			button.errorMsg = CibaLocalization.FormatSceneType("Msg", "MaxLimitFuel");
			return false;
		}
		return true;
	}

	/// <summary>
    /// 响应使用燃料箱按钮
    /// </summary>
    /// <param name="button"></param>
    void OnClickUseFuelBox(CibaButton button)
	{
		//理论上这里应该不会触发的，OnCheckUseFuelBox函数里已经检查
		//以防万一，数据有问题等情况做个简单判断
		if(WorldData.items["FuelBox"] < 1 || _useFuelBoxCount <= 0)
		{
			return;
		}
		if (WorldData.playerInfo.fuel >= WorldData.playerInfo.maxFuel)
		{
			return;
		}

		//发命令
		PlayerItemChange change = new PlayerItemChange("FuelBox", _useFuelBoxCount);
        // Sends _useFuelBoxCount as both the fuel to add and the FuelBox item change. The count
        // comes from the last _SetState, so it matches the label shown.
        WelveNo.CibaRequest r = DataAPI.PlayerInfo_FuelAdd(_useFuelBoxCount, change);

        FullScreenBlockController.ShowCommonRspWaitingScreen(r);
		// Runs right away, not after the response arrives; the waiting screen covers the pending
		// request.
		_SetState(true);
    }

	/// <summary>
	/// The mask fades to opaque over 0.15 s, Init switches the fleet under it and the page is told
	/// the new id. A second tween, delayed 0.15 s, fades the mask out over 0.25 s and then
	/// deactivates it. A missing id does nothing.
	/// </summary>
	void OnClickNextFleet()
	{
		int newId = _curFleetId + 1;

		if (WorldData.player.cruiseFleets.Has(newId))
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
			imageMask.gameObject.SetActive(true);
			
			imageMask.DOFade(1, 0.15f).SetUpdate(true).OnComplete(() =>
			{
				Init(newId);
				VSCruisePage.instance.ChangeFleetId(newId);
			});

			imageMask.DOFade(0, 0.25f).SetUpdate(true).SetDelay(0.15f).OnComplete(() =>
			{
				imageMask.gameObject.SetActive(false);
			});
		}
	}

	/// <summary>
	/// Same as the next-fleet switch with id minus one; here the page is told of the new id before
	/// Init runs.
	/// </summary>
	void OnClickPrevFleet()
	{
		int newId = _curFleetId - 1;
		if (WorldData.player.cruiseFleets.Has(newId))
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
			imageMask.gameObject.SetActive(true);

			imageMask.DOFade(1, 0.15f).SetUpdate(true).OnComplete(() =>
			{
				VSCruisePage.instance.ChangeFleetId(newId);
				Init(newId);
			});

			imageMask.DOFade(0, 0.25f).SetUpdate(true).SetDelay(0.15f).OnComplete(() => 
			{ 
				imageMask.gameObject.SetActive(false); 
			});
		}
	}

}
