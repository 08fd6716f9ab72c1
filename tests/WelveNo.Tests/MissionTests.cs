// Missions in the booted game (GameFixture): the mission info window and its fuel, the PvE battle
// in the VSBattle scene as the start program creates it, the battle's result and rewards, fast
// fights, pirate and endless missions and the story dialogs, each through the game's own classes and
// checked on the client and in a later pull from the server stand-in. The player's fleet is a new user's
// starting fleet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelveNo;
using Xunit;
using static GameFixture;

[Collection(GameCollection.name)]
public class MissionTests : IDisposable
{
	static readonly Type dataAPI = typeof(GameClient).Assembly.GetType("DataAPI");

	readonly GameFixture game;

	public MissionTests(GameFixture game)
	{
		this.game = game;
		GameClient.SignOut();
		game.Boot();
	}

	public void Dispose()
	{
		UnityPlayerLoop.frameTime = 1f / 30f;
		if (SceneManager.GetActiveScene().name != "VSLobby")
			game.Boot();
		// the lobby runs on while the next test signs in: back on the world page, as the lobby starts
		LobbyPageManager.instance.Show("World");
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSWorldPage && !GameClient.ANRequestManager.inBusy));
	}

	// ---- helpers --------------------------------------------------------------------------------

	static void Tap(Component c)
	{
		c.GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>The battle scene, its data checked with the server; the player closes the quest window.</summary>
	static VS2BattleMain Battle()
	{
		Assert.True(GameFixture.Until(() => SceneManager.GetActiveScene().name == "VSBattle" && VS2BattleMain.instance != null
			&& VS2BattleMain.instance.initBattleOK), GameClient.errorMsg);
		Assert.True(Common.pause);
		Tap(UnityEngine.Object.FindObjectOfType<VSMsgBoxQuest>().buttonOK);
		Assert.False(Common.pause);
		return VS2BattleMain.instance;
	}

	/// <summary>The map's object of that class under the object of that name (a chapter, a group of missions).</summary>
	static T OnMap<T>(GameObject map, string name) where T : Component
	{
		return map.GetComponentsInChildren<T>(true).Single(c => c.name == name || c.transform.parent.name == name);
	}

	/// <summary>Chapter 1's page, as a tap on the world map's chapter opens it.</summary>
	static VSChapterPage Chapter1()
	{
		Touch(OnMap<VSWorldMapChapter>(VSWorldPage.instance.goWorldObject, "Chapter1"));
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSChapterPage && ((VSChapterPage)LobbyPageManager.CurPage).worldCamera != null));
		UnityPlayerLoop.RunFrames(2);
		return (VSChapterPage)LobbyPageManager.CurPage;
	}

	/// <summary>The world map, loaded anew after the mission's battle is won.</summary>
	static GameObject MapAfterWinning(int id)
	{
		Return(Win(new BattleEnterInfo { id = id, mode = VSGameMode.Mission }));
		LobbyPageManager.instance.Show("World");
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSWorldPage));
		UnityPlayerLoop.RunFrames(2);
		return VSWorldPage.instance.goWorldObject;
	}

	/// <summary>The world map's endless entry: closed (no collider to tap) until mission 6 is won.</summary>
	static VSWorldMapEndless EndlessEntry()
	{
		UnityPlayerLoop.RunFrames(2);
		Assert.False(OnMap<VSWorldMapEndless>(VSWorldPage.instance.goWorldObject, "Endless").GetComponent<Collider2D>().enabled);
		VSWorldMapEndless entry = OnMap<VSWorldMapEndless>(MapAfterWinning(6), "Endless");
		Assert.True(entry.GetComponent<Collider2D>().enabled && entry.goEndlessIcon.activeSelf);
		return entry;
	}

	/// <summary>The endless page, as a tap on the map's entry opens it.</summary>
	static VSEndlessPage Endless(VSWorldMapEndless entry)
	{
		Touch(entry);
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSEndlessPage && !GameClient.ANRequestManager.inBusy));
		UnityPlayerLoop.RunFrames(2);
		return (VSEndlessPage)LobbyPageManager.CurPage;
	}

	/// <summary>A tap: pressed and released on the spot.</summary>
	static void Touch(object target)
	{
		PointerEventData data = new PointerEventData(EventSystem.current);
		((IPointerDownHandler)target).OnPointerDown(data);
		((IPointerUpHandler)target).OnPointerUp(data);
	}

	/// <summary>A drag from a button of the battle's play UI onto a lane: the finger 400 below the point it drops on.</summary>
	static void Drag(object button, VS2ChannelArea lane)
	{
		Vector3 finger = Camera.main.WorldToScreenPoint(lane.transform.position - new Vector3(0, 400, 0));
		PointerEventData pointer = new PointerEventData(EventSystem.current) { position = finger };
		((IBeginDragHandler)button).OnBeginDrag(pointer);
		((IDragHandler)button).OnDrag(pointer);
		((IEndDragHandler)button).OnEndDrag(pointer);
	}

	/// <summary>The battle's return button, back to the lobby's page of the battle.</summary>
	static LobbyPagePanel Return(VS2BattleMain battle)
	{
		battle.uiWin.OnClickReturn();
		Assert.True(GameFixture.Until(() => SceneManager.GetActiveScene().name == "VSLobby" && LobbyPageManager.CurPage != null
			&& !GameClient.ANRequestManager.inBusy));
		return LobbyPageManager.CurPage;
	}

	/// <summary>The pause window (the battle's pause button), its help (no key shown), then back to the battle by its Resume button.</summary>
	static void PauseHelp(VS2BattleMain battle)
	{
		battle.BattleQuit();
		UnityPlayerLoop.RunFrame();
		VSMsgBoxPause pause = UnityEngine.Object.FindObjectOfType<VSMsgBoxPause>();
		Tap(pause.helpButton);
		NoKey(UnityEngine.Object.FindObjectOfType<CibaPopupFixWidthWindow>().textMsg.text);
		Tap(pause.GetComponentInChildren<CibaModalDialogButton>());
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxQuitBattle"));
	}

	/// <summary>Enters the mission's battle and wins it at once (the enemy base destroyed, as the battle's win button does).</summary>
	static VS2BattleMain Win(BattleEnterInfo info)
	{
		VSLobbyMain.instance.EnterBattle(info);
		VS2BattleMain battle = Battle();
		UnityPlayerLoop.RunFrames(30);
		battle.BaseDestroy(1);
		Assert.True(GameFixture.Until(() => battle.uiWin.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
		return battle;
	}

	// ---- features -------------------------------------------------------------------------------

	[Fact]
	public void WorldMap_ChapterShowsItsMissionGroupsOpenOrLockedAndATapOpensTheMissionInfo()
	{
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSWorldPage));
		UnityPlayerLoop.RunFrames(2);
		Touch(OnMap<VSWorldMapChapter>(VSWorldPage.instance.goWorldObject, "Chapter2")); // locked until mission 60 is passed
		UnityPlayerLoop.RunFrames(2);
		Assert.Equal("World", LobbyPageManager.instance.curPageName);
		VSChapterPage page = Chapter1();
		Assert.Equal(1, page.chapterId);

		// a group of three shows its first mission not passed: mission 1 is open, the group of 4-6 locked
		VSMissionIcon group1 = OnMap<VSMissionIcon>(page.goWorldObject, "3");
		VSMissionIcon group2 = OnMap<VSMissionIcon>(page.goWorldObject, "6");
		Assert.True(VSWorldData.missionPass.IsOpen(1) && !VSWorldData.missionPass.IsOpen(4));
		Assert.All(new[] { 0, 1, 2 }, i => Assert.Same(group1.starOff, group1.transform.Find("MissionInfo/Star" + i).GetComponent<SpriteRenderer>().sprite));
		Assert.False(group2.transform.Find("MissionInfo/Star0").gameObject.activeSelf);

		Touch(group2);
		Assert.Null(UnityEngine.Object.FindObjectOfType<VSMsgBoxBattleInfo>());
		Touch(group1);
		VSMsgBoxBattleInfo box = UnityEngine.Object.FindObjectOfType<VSMsgBoxBattleInfo>();
		Assert.NotNull(box);
		Assert.Equal(VSMsgBoxBattleInfo.subWindowName, page.subWindow);
		Assert.Equal(1, ((BattleEnterInfo)((object[])page.data)[0]).id);
	}

	[Fact]
	public void WorldMap_TheGroupOf4To6OpensMission5OnceMission4IsPassed()
	{
		GameFixture.NoException(string.Empty, () =>
		{
			VSChapterPage page = (VSChapterPage)Return(Win(new BattleEnterInfo { id = 4, mode = VSGameMode.Mission })); // the map anew
			UnityPlayerLoop.RunFrames(2);
			Touch(OnMap<VSMissionIcon>(page.goWorldObject, "6"));
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<VSMsgBoxBattleInfo>());
			Assert.Equal(5, ((BattleEnterInfo)((object[])page.data)[0]).id);
		});
	}

	[Fact]
	public void HardMode_TheMenuSwitchesItAndTellsItsStoryOnce_TheMapsFlagOpensItAfterMission40()
	{
		VSLobbyMenu menu = UnityEngine.Object.FindObjectOfType<VSLobbyMenu>();
		GameObject panel = UnityEngine.Object.FindObjectOfType<VSWorldMapUI>().panelSwitchHardMode;
		Assert.False(panel.activeSelf);
		menu.OnClickSwitchHardMode();
		Assert.Equal(1, PlayerPrefs.GetInt("VSSetting_isHard"));
		Assert.True(panel.activeSelf);
		Assert.True(CibaModalDialogManager.IsWindowInShown("MessageBoxStory"));
		Assert.True(VSWorldData.dialogPlay.IsStoryPlayed("HardModeEnter"));
		// the story types out: a tap shows it all, the next closes it, and the music plays on
		VSMsgBoxStory story = UnityEngine.Object.FindObjectOfType<VSMsgBoxStory>();
		UnityPlayerLoop.RunFrames(Mathf.CeilToInt(1f / UnityPlayerLoop.frameTime));
		Assert.False(VSAudioPlayer.instance.bgmSource.isPlaying);
		((IPointerDownHandler)story).OnPointerDown(new PointerEventData(EventSystem.current));
		((IPointerDownHandler)story).OnPointerDown(new PointerEventData(EventSystem.current));
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxStory"));
		Assert.True(VSAudioPlayer.instance.bgmSource.isPlaying);
		menu.OnClickSwitchHardMode();
		Assert.Equal(0, PlayerPrefs.GetInt("VSSetting_isHard"));

		// the flag on chapter 1's map refuses until mission 40 is passed, then switches to hard mode
		VSMissionIcon flag = OnMap<VSMissionIcon>(Chapter1().goWorldObject, "HardModeFlag");
		Touch(flag);
		Assert.Equal(CibaLocalization.GetScene("HardModeFlagOnClick"), UnityEngine.Object.FindObjectOfType<CibaPopupFixWindow>().textMsg.text);
		dataAPI.GetMethod("Mission_Complete", new[] { typeof(VSGameMode), typeof(int), typeof(int), typeof(int), typeof(string), typeof(List<IReward>) })
			.Invoke(null, new object[] { VSGameMode.Mission, 40, 0, 1, "40", null });
		Touch(flag);
		Assert.Equal(1, PlayerPrefs.GetInt("VSSetting_isHard"));
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxStory")); // told once
		menu.OnClickSwitchHardMode();
		Assert.Equal(0, PlayerPrefs.GetInt("VSSetting_isHard"));
	}

	[Fact]
	public void MissionInfo_AnEnemyUnitsTapShowsItsInfoPopup_WhichClosesWithoutAnError()
	{
		VSMsgBoxBattleInfo box = VSMsgBoxBattleInfo.ShowSubWindow(new BattleEnterInfo { id = 1, mode = VSGameMode.Mission });
		GameFixture.NoException(string.Empty, () =>
		{
			Tap(box.commonUnitIcon[0]);
			Assert.True(CibaModalDialogManager.IsWindowInShown("PopupComputerUnitInfoWindow"));
			// a tap beside it, as it fades in (for 0.25 s; a tap closes it from 0.2 s on)
			UnityPlayerLoop.frameTime = 0.01f;
			UnityPlayerLoop.RunFrames(21);
			UnityPlayerLoop.Touch(new Vector2(-1000, -1000));
			UnityPlayerLoop.RunFrame();
			Assert.False(CibaModalDialogManager.IsWindowInShown("PopupComputerUnitInfoWindow"));
			UnityPlayerLoop.RunFrames(30);
		});
	}

	[Fact]
	public void MissionInfo_FuelPaysForEnteringTheBattle()
	{
		VSMsgBoxBattleInfo box = VSMsgBoxBattleInfo.ShowSubWindow(new BattleEnterInfo { id = 1, mode = VSGameMode.Mission });
		Assert.All(box.imageStars, s => Assert.Same(box.starOff, s.sprite));
		Assert.EndsWith("100", box.textRecommend.text);
		string lose = box.textQuest[4].text;

		Tap(box.buttonBattle);
		VS2BattleMain battle = Battle();
		Assert.Contains(VSBattle.gameTime + " ", lose); // the lose line's time is the battle's

		Assert.Equal(1, VSBattle.missionId);
		Assert.Equal(VSGameMode.Mission, VSBattle.gameMode);
		Assert.Equal(94, WorldData.playerInfo.fuel);
		Assert.Equal(94, (int)Server("userData.allPull1")["playerInfo"]["fuel"].n);
	}

	[Fact]
	public void PveBattle_TheEnemyAiBuildsItsUnitsAndTheTurretsFightUntilTheBaseFalls()
	{
		int styleErrors = 0; // the effects of hits, explosions and the rest each have their style
		Application.LogCallback onLog = (text, stack, type) => styleErrors += text.Contains("style no found") ? 1 : 0;
		Application.logMessageReceived += onLog;
		VSLobbyMain.instance.EnterBattle(new BattleEnterInfo { id = 1, mode = VSGameMode.Mission });
		VS2BattleMain battle = Battle();

		Assert.Equal(3000, battle.baseHulls[1].hp);
		Assert.All(new[] { 0, 1, 2 }, c => Assert.True(battle.baseHulls[0].GetBase(c).turret.isAlive));
		UnityPlayerLoop.frameTime = 0.1f;
		Assert.True(GameFixture.Until(() => VSBattle.winner >= 0, 120));
		// the player builds nothing: the enemy's units destroy the turrets, then the base, before the time runs out
		Assert.Equal(1, VSBattle.winner);
		Assert.True(VSBattle.gameTimer < VSBattle.gameTime);
		Assert.Equal(0, battle.baseHulls[0].curHp);
		Assert.True(VSBattle.statistics.enemy1Created > 0);
		Assert.True(VSBattle.statistics.enemy1Dead > 0); // shot down by the turrets
		Assert.Equal(battle.baseHulls[1].hp, battle.baseHulls[1].curHp);
		// the loss is reported (mission.fail) and shown: no star
		Assert.True(GameFixture.Until(() => battle.uiLose.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
		Assert.Equal(0, VSWorldData.missionPass.GetStarCount(1, 0));
		Application.logMessageReceived -= onLog;
		Assert.Equal(0, styleErrors);
	}

	[Fact]
	public void PveBattle_ANewPlayerBuildsUnitsIntoALaneCastsTheBaseSkillAndWinsByDestroyingTheEnemyBase()
	{
		List<string> exceptions = new List<string>();
		Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception || text.Contains("unit is not found")) exceptions.Add(text + stack); };
		Application.logMessageReceived += log;
		try
		{
			Tap(VSMsgBoxBattleInfo.ShowSubWindow(new BattleEnterInfo { id = 1, mode = VSGameMode.Mission }).buttonBattle);
			VS2BattleMain battle = Battle();
			VS2BattlePlayUI ui = battle.uiPlay;

			PauseHelp(battle);

			// the starting fleet's battleships, two at a time (two taps on their button), dragged into the right lane;
			// the base laser on the lane where most enemies are, whenever it is ready
			VS2BattleUnitButton battleShips = ui.buttonUnits[2];
			int casts = 0;
			UnityPlayerLoop.frameTime = 0.05f;
			while (VSBattle.winner < 0 && VSBattle.gameTimer < VSBattle.gameTime)
			{
				if (battleShips.CanBuild(2))
				{
					battleShips.OnPointerDown(new PointerEventData(EventSystem.current));
					UnityPlayerLoop.RunFrame();
					battleShips.OnPointerDown(new PointerEventData(EventSystem.current));
					battleShips.OnPointerUp(new PointerEventData(EventSystem.current));
					Drag(battleShips, ui.channelAreas[2]);
				}
				if (battle.player0Skill.GetSkillState() == SkillState.Ready)
				{
					Drag(ui.buttonSkill, ui.channelAreas.OrderByDescending(lane => VSBattle.chlUnits[1][lane.channelIdx].Count).First());
					Assert.Equal(SkillState.Casting, battle.player0Skill.GetSkillState());
					casts++;
				}
				GameFixture.Second();
			}

			Assert.Equal(0, VSBattle.winner);
			Assert.Equal(0, battle.baseHulls[1].curHp);
			Assert.False(battle.baseHulls[1].GetBase(2).turret.isAlive);
			Assert.True(VSBattle.statistics.player0Created > 0);
			Assert.All(new[] { 0, 1 }, lane => Assert.Empty(VSBattle.chlUnits[0][lane]));
			Assert.True(casts > 0);
			Assert.True(GameFixture.Until(() => battle.uiWin.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
			Assert.Empty(exceptions.Where(e => e.Contains(" VS2Battle") || e.Contains(" CibaPopupFixWidthWindow") || e.Contains("unit is not found")));
		}
		finally
		{
			Application.logMessageReceived -= log;
		}
	}

	[Fact]
	public void PveBattle_TheCustomUnitFittedWithAGunOnTheUnitEditorFiresFromWhereItStopsForTheEnemy()
	{
		// the starting fleet's custom unit: a light gun dragged from the weapon layer's warehouse onto the slot that lights up for it
		Grant(PartReward("Human_WeaponLight1"));
		LobbyPageManager.instance.Show("UnitEditor", string.Empty, WorldData.fleetInUse.customUnits[0]);
		Second();
		Layer(SlotLayer.Weapon);
		Fit(VSUnitEditorPage.instance.GetComponentsInChildren<PartGridDragButton>().Single(b => b.partData != null && b.partData.installOn == 0));
		// leaving the editor (at the page switch's end) queues the unit's push; the battle is entered at once, before its reply
		LobbyPageManager.instance.Show("World");
		Assert.True(Until(() => LobbyPageManager.CurPage is VSWorldPage));
		Tap(VSMsgBoxBattleInfo.ShowSubWindow(new BattleEnterInfo { id = 1, mode = VSGameMode.Mission }).buttonBattle);
		VS2BattleMain battle = Battle();
		// dragged into the middle lane once ready, it enters, stops where its AI holds it for the enemy ahead and fires from there
		UnityPlayerLoop.frameTime = 0.1f;
		NoException(string.Empty, () =>
		{
			Assert.True(Until(() => battle.player0Building.isCustomUnitReady, 30));
			Drag(battle.uiPlay.buttonCustomUnit, battle.uiPlay.channelAreas[1]);
			CustomUnit custom = UnitManager.playerUnits[0].OfType<CustomUnit>().Single();
			Vector3 last = custom.position;
			Assert.True(Until(() => { bool still = custom.isValid && custom.position == last; last = custom.position; return still; }, 30));
			Second();
			Second();
			Assert.Contains(BulletManager.m_BulletNode.GetComponentsInChildren<Bullet>(true), b => b.myUnit == custom);
		});
	}

	[Fact]
	public void BattleResult_WinPaysTheRewardsOpensTheNextMissionAndDoublesAfterTheVideo()
	{
		int money = WorldData.account.money;
		VS2BattleMain battle = Win(new BattleEnterInfo { id = 1, mode = VSGameMode.Mission });
		VS2BattleRewardUI reward = battle.uiWin.panelReward;
		int rewardBase = ConfigBattleDrop.GetMoneyRewardBase(VSGameMode.Mission, 0, 1);
		// the reward window shows the win's rewards (the win screen's list) one after another, each in its grid with its
		// name and amount (the mission's money among them); once all have shown, a tap on it closes it
		MessageBoxRewardShow window = UnityEngine.Object.FindObjectOfType<MessageBoxRewardShow>();
		RewardGridPanel[] grids = null;
		NoException("", () =>
		{
			Assert.True(GameFixture.Until(() => (grids = window.GetComponentsInChildren<RewardGridPanel>()).Length == reward.panelRewardGridList.grids.Count));
			Assert.Equal(reward.panelRewardGridList.grids.Select(g => g.reward), grids.Select(g => g.reward));
			Assert.All(grids, g => Assert.NotEmpty(g.textName.text));
			Assert.Contains(rewardBase.ToString(), grids.Select(g => g.textAmount.text));
			NoKey(window);
			GameFixture.Second();
			window.OnPointerDown(new PointerEventData(EventSystem.current));
			Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxBattleRewardShow"));
		});
		Assert.Equal(0, VSBattle.winner);
		// a prelude mission (not the last of its group of three) gives its first star only
		Assert.Equal(1, VSWorldData.missionPass.GetStarCount(1, 0));
		Assert.True(VSWorldData.missionPass.IsOpen(2, 0));
		Assert.Equal(money + rewardBase + VSBattle.loot.moneyBattleGet, WorldData.account.money);
		Assert.Equal("#10#", Server("userData.allPull4")["missionPass"]["normal1"].str.Substring(0, 4));
		Assert.Equal(WorldData.account.money, int.Parse(Server("account.pull")["account"]["moneyStr"].str));

		// the video's reward: the money once more and a chest's spin
		money = WorldData.account.money;
		Tap(reward.buttonRewardVideo);
		VSChestPanel chest = UnityEngine.Object.FindObjectOfType<VSChestPanel>();
		Assert.True(GameFixture.Until(() => chest.blockExit.enabled));
		UnityPlayerLoop.RunFrame();
		chest.blockExit.OnPointerDown(new PointerEventData(EventSystem.current) { pointerCurrentRaycast = new RaycastResult { gameObject = chest.blockExit.gameObject } }); // a tap on it
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxChest"));
		Assert.False(reward.buttonRewardVideo.interactable);
		Assert.True(WorldData.account.money >= money + rewardBase);
		Assert.Equal(WorldData.account.money, int.Parse(Server("account.pull")["account"]["moneyStr"].str));
	}

	[Fact]
	public void FastFight_ThreeFightsOfAThreeStarMissionCostFuelAndTokens()
	{
		VS2BattleMain battle = Win(new BattleEnterInfo { id = 3, mode = VSGameMode.Mission });
		Assert.Equal(3, VSWorldData.missionPass.GetStarCount(3, 0));
		Return(battle);
		Grant("{\"c\":\"PlayerItem\",\"n\":\"FastFightToken\",\"a\":3}");
		int money = WorldData.account.money;

		VSMsgBoxBattleInfo box = VSMsgBoxBattleInfo.ShowSubWindow(new BattleEnterInfo { id = 3, mode = VSGameMode.Mission });
		Tap(box.buttonFastBattle3);
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
		Assert.Equal(100 - 3 * 6, WorldData.playerInfo.fuel);
		// the three tokens are spent; a fight's random reward may give tokens back
		var shown = (List<List<IReward>>)typeof(VSFastFightMainPanel).GetField("recordRewardShow", BindingFlags.NonPublic | BindingFlags.Instance)
			.GetValue(UnityEngine.Object.FindObjectOfType<VSFastFightMainPanel>());
		int tokens = shown.SelectMany(l => l).OfType<RewardPlayerItem>().Where(r => r.name == "FastFightToken").Sum(r => r.amount);
		Assert.Equal(tokens, WorldData.items["FastFightToken"]);
		Assert.True(WorldData.account.money > money);
		Assert.Equal(82, (int)Server("userData.allPull1")["playerInfo"]["fuel"].n);
		Assert.Equal(tokens, (int)Server("userData.allPull4")["playerItems"].list.First(i => i["n"].str == "FastFightToken")["a"].n);
		Assert.Equal(WorldData.account.money, int.Parse(Server("account.pull")["account"]["moneyStr"].str));
	}

	[Fact]
	public void PirateMission_TheMapsPiratesOpenAfterMission3_FuelEntersAGeneratedBattleWhoseWinPaysMoreLootAndMakesANewOne()
	{
		GameFixture.NoException(string.Empty, () =>
		{
			UnityPlayerLoop.RunFrames(2);
			Assert.False(OnMap<VSWorldMapPirate>(VSWorldPage.instance.goWorldObject, "Pirate").GetComponent<Collider2D>().enabled); // closed until mission 3 is won
			VSWorldMapPirate pirates = OnMap<VSWorldMapPirate>(MapAfterWinning(3), "Pirate");
			GameFixture.Second(); // the lobby's second opens mission 3's settlement
			Assert.True(pirates.GetComponent<Collider2D>().enabled && pirates.goIcon.activeSelf);
			Touch(pirates);
			VSMsgBoxBattlePirateInfo box = UnityEngine.Object.FindObjectOfType<VSMsgBoxBattlePirateInfo>();
			// the difficulty toggles are one group: 1 tapped, then 0 by one tap, 1 off again
			box.chooseDifficult[1].isOn = true;
			Assert.Equal(10, VSMissionDefine.missionData.Get(VSGameMode.Pirate, 0, 0).level);
			box.chooseDifficult[0].isOn = true;
			Assert.False(box.chooseDifficult[1].isOn);
			VSMissionData.Mission pirate = VSMissionDefine.missionData.Get(VSGameMode.Pirate, 0, 0);
			Assert.Equal(new[] { "Human_Bomber", "Human_Medic", "Human_BattleShip", "Human_Boss1" }, pirate.units.Take(4).Select(u => u.name));
			Assert.Equal(3, pirate.level);
			Assert.StartsWith("MEPirate;", pirate.eventList);

			Tap(box.buttonBattle);
			VS2BattleMain battle = Battle();
			Assert.Equal(VSGameMode.Pirate, VSBattle.gameMode);
			Assert.Equal(100 - 8, (int)Server("userData.allPull1")["playerInfo"]["fuel"].n);
			PauseHelp(battle);
			int money = WorldData.account.money;
			UnityPlayerLoop.RunFrames(30);
			battle.BaseDestroy(1);
			Assert.True(GameFixture.Until(() => battle.uiWin.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
			int rewardBase = ConfigBattleDrop.GetMoneyRewardBase(VSGameMode.Pirate, 0, 1);
			Assert.Equal(money + rewardBase * 2 + VSBattle.loot.moneyBattleGet, WorldData.account.money);
			Assert.Equal(WorldData.account.money, int.Parse(Server("account.pull")["account"]["moneyStr"].str));
			Assert.Equal("Pirate", VSMissionDefine.missionData.Get(VSGameMode.Pirate, 0, 0).missionSpecialName);
			// back on the map, whose settlement button shows mission 3's settlement, the pirates' info opens again
			Return(battle);
			Assert.True(GameFixture.Until(() => UnityEngine.Object.FindObjectOfType<VSMsgBoxBattlePirateInfo>() != null));
		});
	}

	[Fact]
	public void Endless_TheMapsEntryOpensAfterMission6_StartTakesATryAndFuelAndAWinGeneratesTheNextLevel()
	{
		VSEndlessPage page = Endless(EndlessEntry());
		VSEndlessData endless = VSWorldData.endless;
		Assert.True(endless.IsNew());
		Assert.Equal(1, endless.levelId);
		Assert.Equal(CibaLocalization.FormatUIType("Endless", "PlanetId", 1), page.panelState.textPlanetId.GetComponent<Text>().text);

		Tap(page.buttonStart);
		VS2BattleMain battle = Battle();
		PauseHelp(battle);
		Assert.Equal(2, endless.battleCounter);
		Assert.Equal(100 - 10, WorldData.playerInfo.fuel);
		battle.BaseDestroy(1);
		Assert.True(GameFixture.Until(() => battle.uiWin.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
		Assert.Equal(2, endless.levelId);
		Assert.Equal(1, endless.bestLevel);
		Assert.Equal(3, endless.battleCounter);
		Assert.Equal("Endless2", endless.mission.missionSpecialName);
		JSONObject state = Server("userData.allPull4")["playerStates"].list.First(x => x["n"].str == "EndlessBestLevel");
		Assert.Equal("2", state["s"].str);
		Assert.Equal(1, (int)state["i"].n);

		// back on the page: no jump before level 20 is reached; giving up starts over at level 1
		page = (VSEndlessPage)Return(battle);
		Assert.False(page.buttonJump.gameObject.activeSelf);
		Tap(page.buttonGiveUp);
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy && endless.levelId == 1));
		Assert.True(endless.IsNew());
		Assert.Equal(1, endless.bestLevel);
		Assert.Equal("1", Server("userData.allPull4")["playerStates"].list.First(x => x["n"].str == "EndlessBestLevel")["s"].str);
	}

	[Fact]
	public void Endless_EveryThirdOfSixLevelsIsABossLevelWhoseBossIsBuilt()
	{
		VSWorldMapEndless entry = EndlessEntry();
		CibaRequest set = (CibaRequest)dataAPI.GetMethod("PlayerStates_SetStrOne").Invoke(null, new object[] { "EndlessBestLevel", "3" });
		Assert.True(GameFixture.Until(() => set.isRsp));
		VSWorldData.endless.GenNextLevel();
		Assert.Contains("MEBoss,Alien_", VSWorldData.endless.mission.eventList);
		Assert.Equal(2, VSWorldData.endless.mission.faction);

		Tap(Endless(entry).buttonStart);
		VS2BattleMain battle = Battle();
		UnityPlayerLoop.frameTime = 0.1f;
		Assert.True(GameFixture.Until(() => VSBattle.statistics.enemy1BossCreated > 0, 30));
		// the event's "yes": the boss's coming is announced, in its text
		Assert.Contains(CibaMsgScrollManager.instance.GetComponentsInChildren<Text>(true), t => t.text.Length > 0 && !t.text.Contains('%'));
		UnityPlayerLoop.RunFrame();
		Assert.True(battle.eventTurretShieldLock); // the enemy's turrets are shielded while its boss lives
	}

	[Fact]
	public void StoryDialog_PlaysBeforeTheMissionsFirstBattleOnly()
	{
		VSDialogStage stage = VSDialog.Find(VSDialogCondition.Battle, 2);
		Assert.Equal("M2Battle", stage.name);

		VSLobbyMain.instance.EnterBattle(new BattleEnterInfo { id = 2, mode = VSGameMode.Mission });
		VSMsgBoxDialog dialog = null;
		Assert.True(GameFixture.Until(() => SceneManager.GetActiveScene().name == "VSBattle" && (dialog = UnityEngine.Object.FindObjectOfType<VSMsgBoxDialog>()) != null));
		IPointerDownHandler tap = dialog;
		tap.OnPointerDown(null); // the whole first line
		Assert.Equal(stage.dialogItems[0].content, dialog.textContent_Left.text);
		tap.OnPointerDown(null);
		tap.OnPointerDown(null);
		Assert.Equal(stage.dialogItems[1].content, dialog.textContent_Right.text);
		tap.OnPointerDown(null); // closed after the last: the quests come next
		Battle();
		Assert.True(VSWorldData.dialogPlay.IsPlayed(stage));
		Assert.Null(VSDialog.Find(VSDialogCondition.Battle, 2));
		Assert.Contains("M2Battle-Battle", CibaXmlSavingFile.LoadData<VSDialogPlayData>(VSDialogPlayData.filename).play);
	}

	// ---- rules ----------------------------------------------------------------------------------

	[Fact]
	public void BattleCheck_UnitsThatDifferFromTheServerWithholdTheResult()
	{
		WorldData.units.Get("Human_Bomber").level = 5; // changed in memory, not on the server
		VSLobbyMain.instance.EnterBattle(new BattleEnterInfo { id = 1, mode = VSGameMode.Mission });
		VS2BattleMain battle = Battle();
		Assert.Equal(-10, GameClient.errorRspCode);

		battle.BaseDestroy(1);
		Assert.True(GameFixture.Until(() => battle.netProblemGameStop.errorShown));
		UnityPlayerLoop.RunFrames(60);
		Assert.False(battle.uiWin.gameObject.activeSelf);
		Assert.Equal(0, VSWorldData.missionPass.GetStarCount(1, 0));
	}

	[Fact]
	public void BattleResult_TheThirdStarsWinInTimeIsTheQuestsTime()
	{
		// mission 3 won at once: three stars; the pirates (60 s) won after their time: no third star
		VSWorldMapPirate pirates = OnMap<VSWorldMapPirate>(MapAfterWinning(3), "Pirate");
		Assert.Equal(3, VSWorldData.missionPass.GetStarCount(3, 0));
		GameFixture.Second();
		Touch(pirates);
		Tap(UnityEngine.Object.FindObjectOfType<VSMsgBoxBattlePirateInfo>().buttonBattle);
		VS2BattleMain battle = Battle();
		UnityPlayerLoop.frameTime = 0.1f;
		Assert.True(GameFixture.Until(() => VSBattle.gameTimer > VSMissionDefine.missionData.Get(VSGameMode.Pirate, 0, 0).quest.questParam3 + 1, 60));
		Assert.True(VSBattle.winner < 0);
		battle.BaseDestroy(1);
		Assert.True(GameFixture.Until(() => battle.uiWin.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
		Assert.Same(battle.uiWin.spriteStarOff, battle.uiWin.imageQuest[2].sprite);
	}

	[Fact]
	public void MissionInfo_RefusesAFastFightBelowThreeStarsOrWithoutTokensAndABattleWithoutFuel()
	{
		VSMsgBoxBattleInfo box = VSMsgBoxBattleInfo.ShowSubWindow(new BattleEnterInfo { id = 1, mode = VSGameMode.Mission });
		Tap(box.buttonFastBattle3);
		Assert.Equal(CibaLocalization.GetScene("Msg", "FastBattle3StarNeed"), box.buttonFastBattle3.errorMsg);

		Return(Win(new BattleEnterInfo { id = 3, mode = VSGameMode.Mission }));
		box = VSMsgBoxBattleInfo.ShowSubWindow(new BattleEnterInfo { id = 3, mode = VSGameMode.Mission });
		Tap(box.buttonFastBattle3);
		Assert.Equal(CibaLocalization.FormatSceneType("Msg", "AmountNoEnough", CibaLocalization.Get("PlayerItem", "FastFightToken")), box.buttonFastBattle3.errorMsg);

		WorldData.playerInfo.fuel = (int)ConfigMisc._.BattleFuelCost - 1; // as if spent
		Tap(box.buttonBattle);
		Assert.Equal(CibaLocalization.GetScene("Msg", "NoEnoughFuel"), box.buttonBattle.errorMsg);
		UnityPlayerLoop.RunFrames(10);
		Assert.Equal("VSLobby", SceneManager.GetActiveScene().name);
		Assert.Equal(100, (int)Server("userData.allPull1")["playerInfo"]["fuel"].n);
	}

	[Fact]
	public void Endless_BattleCheckRefusesAMissionThatDoesNotFitItsLevel()
	{
		VSEndlessPage page = Endless(EndlessEntry());
		VSWorldData.endless.mission.level += 5; // changed in memory
		Tap(page.buttonStart);
		Assert.True(GameFixture.Until(() => VSBattleDataChecker.isError));
		UnityPlayerLoop.RunFrames(10);
		Assert.Equal(-10, GameClient.errorRspCode);
		Assert.False(VS2BattleMain.instance.initBattleOK);
	}

	[Fact]
	public void Endless_TheQuestAndPauseWindowsTellEachEnemyMessageOfTheLevel()
	{
		VSWorldMapEndless entry = EndlessEntry();
		CibaRequest set = (CibaRequest)dataAPI.GetMethod("PlayerStates_SetStrOne").Invoke(null, new object[] { "EndlessBestLevel", "6" });
		Assert.True(GameFixture.Until(() => set.isRsp));
		VSWorldData.endless.GenNextLevel(); // level 6: a stronger enemy with a boss
		Tap(Endless(entry).buttonStart);
		const string told = "敵軍增強\n本關有首領\n";
		VSMsgBoxQuest quest = null;
		Assert.True(GameFixture.Until(() => (quest = UnityEngine.Object.FindObjectOfType<VSMsgBoxQuest>()) != null && quest.textHelp.text.StartsWith(told)));
		Battle().BattleQuit();
		UnityPlayerLoop.RunFrame();
		VSMsgBoxPause pause = UnityEngine.Object.FindObjectOfType<VSMsgBoxPause>();
		Assert.True(GameFixture.Until(() => pause.textHelp.text.StartsWith(told)));
		Tap(pause.GetComponentInChildren<CibaModalDialogButton>());
	}
}
