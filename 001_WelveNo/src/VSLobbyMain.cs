/*
 * Runs the lobby scene: Awake sends the player back to "VSFirstLoading" unless start-up login
 * finished, otherwise wires GameClient callbacks and starts the lobby systems, and Start logs in.
 * After data loads, GameClient calls OnGameRecalc, which recomputes player state and opens the
 * page held in the static enter* fields, then clears them. Update drives periodic time refreshes
 * and lazy data pushes. The static instance, set in Awake and cleared in OnDestroy, backs the
 * pageManager and pageMDManager shortcuts. Utils_GetBattlePage maps a game mode to a lobby page,
 * sub-label and payload.
 */
using WelveNo;
using AlviTec;
using DG.Tweening;
using CibaLua;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Describes which battle to start; passed as page data by Utils_GetBattlePage and consumed by
/// EnterBattle.
/// </summary>
public class BattleEnterInfo
{
	public int id;
	public int diffcult;
	public VSGameMode mode;
}

public class VSLobbyMain : MonoBehaviour
{
	public static VSLobbyMain instance;
	/// <summary>
	/// Page request for the next OnGameRecalc; set before entering the lobby and reset to empty
	/// once used.
	/// </summary>
	public static string enterPage = string.Empty;
	public static string enterSubLabel = string.Empty;
	public static string preloadPageScene = string.Empty;
	public static object enterData;
	public GameObject defaultBackground = null;
	public GameObject pageCommonWorldObject = null;

	public VSLobbyUI ui;

	/// <summary>
	/// Static, so it stays false after the first lobby start for the rest of the process; it
	/// selects the first-run path in Start and is passed to FirstShow.
	/// </summary>
	static bool firstGameRun = true;

	CibaRepeatExecutor _reTimeRefresh = new CibaRepeatExecutor(true);

	/// <summary>
	/// Static, so the three random missions are created only once per process; later recalcs only
	/// update their level.
	/// </summary>
	static bool RandomMissionCreated = false;

	public static CibaModalDialogManager pageMDManager
	{
		get { return instance.ui.pageManager.MDManager; }
	}

	public static LobbyPageManager pageManager
	{
		get { return instance.ui.pageManager; }
	}

	/// <summary>
	/// Registered as the recalc callback in Awake. A failure in CalcGlobal or LoadSourceList is
	/// reported and then ignored, so the page still opens. The last FirstShow argument is true only
	/// if this runs before Start's first login finishes.
	/// </summary>
	bool OnGameRecalc(string id)
	{
		VSWorldData.normalQuests.CheckBaseLevel();
		GlobalPlayer.InitDefault();
		try
		{
			WorldData.player.CalcGlobal();
			WorldData.player.LoadSourceList();
		}
		catch (Exception e)
		{
			GameClient.SetClientDataLogicError("OnGameRecalc fail: " + e.Message, e.StackTrace);
		}
		VSAudioPlayer.PlayBGM(5, true);

		CibaModalDialogManager.instance.ExitAll(false, ModalDialogExitCode.Reset);
		ui.pageManager.MDManager.ExitAll(false, ModalDialogExitCode.Reset);

		// The preload flag is true only when the preloaded scene is the requested page, e.g.
		// enterPage "Cruise" with preloadPageScene "Cruise".
		if (enterPage != string.Empty)
			ui.pageManager.FirstShow(enterPage, enterSubLabel, enterData, preloadPageScene == enterPage, firstGameRun);
		else
			ui.pageManager.FirstShow(string.Empty, string.Empty, null, false, firstGameRun);

		// Clearing makes later recalcs open the default page instead of repeating this request.
		enterPage = string.Empty;
		enterSubLabel = string.Empty;
		enterData = null;
		preloadPageScene = string.Empty;

		CibaPopupTextWindow.HideMsg();
		CibaPopupFixWidthWindow.HideMsg();
		CibaPopupFixWindow.HideMsg();
		CibaPopupHyperFixWidthWindow.HideMsg();

		if (!RandomMissionCreated)
		{
			VSMissionDefine.missionData.CreateRandom(3, WorldData.playerBase.level);
			RandomMissionCreated = true;
		}
		else
		{
			VSMissionDefine.missionData.SetRandomLevel(WorldData.playerBase.level);
		}

		return true;
	}

	void OnApplicationPause(bool appPause)
	{
		// Pushes only when the app is pausing, not when it resumes.
		if (appPause && GameClient.isLoginOK)
			VSWorldData.LazyPush();
	}

	void OnApplicationQuit()
	{
		Common.QuitClear();
	}

	/// <summary>
	/// Passed to GameClient.Init; pushes only when the connection is also up.
	/// </summary>
	void OnBeforeQuitClose()
	{
		CibaLog.Debug("VSLobbyMain: OnBeforeQuitClose", null);
		if (GameClient.isLoginOK &&
			GameClient.isConnectionOK)
		{
			VSWorldData.LazyPush();
		}
	}

	void Awake()
	{
		System.GC.Collect();
		Resources.UnloadUnusedAssets();

		if (CibaLuaManager.instance != null)
		{
			CibaLuaManager.instance.LuaGC();
		}
		instance = this;

		// Returns before any GameClient setup, so none of the callbacks below exist for this
		// instance.
		if (!VSFirstLoading.gameInitAndLoginOK)
		{
			SceneManager.LoadScene("VSFirstLoading");
			return;
		}

		ui.SceneInit();

		Action<CibaRequest> loadAutoPullResponse = VSWorldData.OnDataPulling;
		Func<string, bool> onPulledCallback = Common.OnDataLoaded;
		Func<string, bool> onDataRecaculate = OnGameRecalc;
		Action<CibaRequest> onHeart = VSWorldData.OnHeart;

		GameClient.Init(loadAutoPullResponse,
			onPulledCallback,
			onDataRecaculate,
			onHeart,
			OnBeforeQuitClose);

		Common.InitScene(GameState.Lobby);

		// Response codes -5 and -3 are allowed to trigger auto relogin, with autoReloginTime set
		// to 2.
		GameClient.autoReloginAllowRspCode = new int[] { -5, -3 };
		GameClient.autoReloginTime = 2;

		Time.timeScale = 1;
		CibaGlobal.pause = false;

		CibaErrorCatch.logSendAPI = HelperAPI.Bug;

		ShopMain.InitIAPAndAds();

		CibaAppTool.AnalyticsInit();
		CibaAppTool.InitSystemUtils();

		VSMissionDefine.SetDiffcult();

		CibaLuaManager.instance.Call("LobbyStart");

		defaultBackground.SetActive(false);
		pageCommonWorldObject.SetActive(true);
	}

	IEnumerator Start()
	{
		// Input is blocked while the world page runs its first-run show, then waits 0.3 s of real
		// time before logging in.
		if (firstGameRun)
		{
			FullScreenBlockController.instance.inputBlock.Show();
			GameObject worldPageGo = ui.pageManager.FindPage("World");
			if (worldPageGo != null)
			{
				VSWorldPage worldPage = worldPageGo.GetComponent<VSWorldPage>();
				worldPage.SceneShowFirstGameRun();
			}
			yield return new WaitForSecondsRealtime(0.3f);

			GameClient.Login();

			FullScreenBlockController.instance.inputBlock.Hide();
			firstGameRun = false;
			// SetUpdate(true) makes the delay ignore Time.timeScale.
			DOVirtual.DelayedCall(2f, () =>
			{
				PlayerItemUse_MoneyToken.CheckMoneyLimit();
			}).SetUpdate(true);

			DOVirtual.DelayedCall(3f, () =>
			{
			}).SetUpdate(true);
		}
		else
		{
			GameClient.Login();

			DOVirtual.DelayedCall(2f, () =>
			{
				PlayerItemUse_MoneyToken.CheckMoneyLimit();
			}).SetUpdate(true);

			DOVirtual.DelayedCall(3f, () =>
			{
			}).SetUpdate(true);
		}
	}

	void OnDestroy()
	{
		instance = null;
	}

	int __counter = 0;
	void Update()
	{
		// Three callbacks share one executor, told apart by the second argument (0, 1, 2) and
		// given the periods 1, 0.05 and 5.
		_reTimeRefresh.Update(1, 0, () =>
		{
			if (GameClient.isLoginOK && CibaNetworkTime.isStateOK)
				VSWorldData.TimeRefresh();
		});

		_reTimeRefresh.Update(0.05f, 1, () =>
		{
			// The counter runs 1, 2, …, 19, 0 and repeats, so TimeRefresh20 receives a phase from
			// 0 to 19.
			__counter = ((++__counter) % 20);
			if (GameClient.isLoginOK && CibaNetworkTime.isStateOK)
				VSWorldData.TimeRefresh20(__counter);
		});

		_reTimeRefresh.Update(5, 2, () =>
		{
			if (GameClient.isLoginOK && CibaNetworkTime.isStateOK)
				VSWorldData.LazyPush();
		});

		ShopMain.Update();
	}

	/// <summary>
	/// Stores the choice in the VSSetting values, which the "VSBattle" scene loaded next reads.
	/// </summary>
	public void EnterBattle(BattleEnterInfo enterInfo)
	{
		GlobalPlayer.InitDefault();
		VSSetting.missionId.value = enterInfo.id;
		VSSetting.gameMode.value = enterInfo.mode;
		VSSetting.diffcult.value = enterInfo.diffcult;

		ScreenLoading.Load("VSBattle");
	}

	public static void Utils_GetBattlePage(
		VSGameMode mode, int missionId, int diffcult, bool openBattleInfoWindow, bool openBattlePirateInfoWindow,
		out bool isScenePage, out string page, out string subLabel, out object data)
	{
		// Only Mission yields a scene page, named by the mission's chapter. For example, Mission
		// with openBattleInfoWindow true gives page GetChapterName(missionId), subLabel
		// "BattleInfo" and a BattleEnterInfo.
		if (mode == VSGameMode.Mission)
		{
			page = string.Empty;
			page = VSUtils.GetChapterName(missionId);
			BattleEnterInfo info = new BattleEnterInfo { diffcult = diffcult, id = missionId, mode = VSGameMode.Mission };
			isScenePage = true;
			data = info;
			subLabel = openBattleInfoWindow ? "BattleInfo" : string.Empty;
		}
		else if (mode == VSGameMode.Pirate)
		{
			BattleEnterInfo info = new BattleEnterInfo { diffcult = diffcult, id = missionId, mode = VSGameMode.Pirate };
			data = info;
			isScenePage = false;
			page = "World";
			subLabel =  openBattlePirateInfoWindow ? "BattlePirateInfo" : string.Empty;
		}
		else if (mode == VSGameMode.Endless)
		{
			BattleEnterInfo info = new BattleEnterInfo { diffcult = diffcult, id = missionId, mode = VSGameMode.Endless };
			data = info;
			page = "Endless";
			subLabel = string.Empty;
			isScenePage = false;
		}
		else if (mode == VSGameMode.Cruise)
		{
			page = "Cruise";
			subLabel = "CruiseFleetView";
			// Cruise passes the fleet id rather than a BattleEnterInfo.
			data = VSSettingBattleCruise.player0FleetId;
			isScenePage = false;
		}
		else
		{
			page = "World";
			subLabel = string.Empty;
			data = null;
			isScenePage = false;
		}
	}
}
