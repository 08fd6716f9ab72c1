// Cruise in the booted game (GameFixture): fleets unlocked by the lobby's timer and filled on the cruise
// page by drag and drop, sailing (a battle per supply period; the tests move the sail time back),
// enemies built by the Lua builder CruiseFleetPVECreate or taken from another player's fleet at sea,
// give up and return, the cruise battle in the VSBattleCruise scene as the start program creates it (won, lost or left),
// the fast fight, PvP (a custom unit armed on the unit editor and at sea, viewed by its opponent on the Unit View page, fought), records and defence notices;
// each checked on the client and in a later pull from the server stand-in. Units and money come mailed to the player (a test-only message of the stand-in).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelveNo;
using Xunit;

[Collection(GameCollection.name)]
public class CruiseTests : IDisposable
{
	static readonly Type dataAPI = typeof(GameClient).Assembly.GetType("DataAPI");
	static readonly string[] fleetUnits = { "Human_Bomber", "Human_Medic", "Human_BattleShip", "Human_Fighter", "Human_Frigate" };

	readonly GameFixture game;

	public CruiseTests(GameFixture game)
	{
		this.game = game;
		NewUser(null);
	}

	public void Dispose()
	{
		if (SceneManager.GetActiveScene().name != "VSLobby")
			game.Boot();
	}

	// ---- helpers --------------------------------------------------------------------------------

	/// <summary>Signs out and logs in (the boot's steps after a sign-out) as a new guest, or as the user that the request (a sign-up or sign-in) answers for.</summary>
	void NewUser(Func<CibaRequest> signIn)
	{
		if (LobbyPageManager.CurPage is VSCruisePage)
			VSLobbyMain.instance.ui.pageManager.Show("World");
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy && !(LobbyPageManager.CurPage is VSCruisePage)));
		GameClient.SignOut();
		if (signIn != null)
		{
			CibaRequest r = signIn();
			Assert.True(GameFixture.Until(() => r.isRsp) && r.rspState == RspState.RspSucc);
		}
		game.Boot();
	}

	/// <summary>Waits for the queued requests, then asks the server (a later pull).</summary>
	static JSONObject Server(string msg)
	{
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
		Assert.True(GameClient.ANRequestManager.isReady, GameClient.ANRequestManager.errorMsg);
		return Ask(msg, GameClient.GenReqJson());
	}

	static JSONObject Ask(string msg, JSONObject req)
	{
		CibaRequest r = GameClient.RTRequestManager.Get(true).Start(msg, req);
		Assert.True(GameFixture.Until(() => r.isRsp));
		Assert.True(RspState.RspSucc == r.rspState, msg + " " + r.rspCode);
		return r.dataRsp;
	}

	static JSONObject StoredFleet()
	{
		return Server("userData.allPull5")["cruiseFleets"].list.First(f => (int)f["id"].n == 1);
	}

	static int StoredItem(string name)
	{
		JSONObject item = Server("userData.allPull4")["playerItems"].list.FirstOrDefault(i => i["n"].str == name);
		return item == null ? 0 : (int)item["a"].n;
	}

	/// <summary>Mails the attachments (JSON rewards) to the player, who claims them.</summary>
	static void Grant(string attachments)
	{
		JSONObject req = GameClient.GenReqJson();
		req.AddField("mail", new JSONObject("{\"title\":\"Grant\",\"text\":\"\",\"attachments\":[" + attachments + "]}"));
		Ask("test.mailAdd", req);
		CibaRequest get = VSWorldData.MailGet();
		Assert.True(GameFixture.Until(() => get.isRsp));
		dataAPI.GetMethod("Mail_ClaimAll").Invoke(null, null);
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
	}

	static VSCruiseFleetMainViewPanel View { get { return VSCruisePage.instance.panelMainView; } }

	/// <summary>The edit panel's slots of that type, one per place of the fleet.</summary>
	static VSCruiseFleetInUseSlot[] Slots(GenericType type = GenericType.Unit)
	{
		return VSCruisePage.instance.panelFleetEdit.GetComponentsInChildren<VSCruiseFleetInUseSlot>().Where(s => s.type == type).ToArray();
	}

	static void Tap(Component button)
	{
		button.GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>The five units, those a new user lacks unlocked from mailed blueprints (as their unlock button does), then the cruise page of fleet 1.</summary>
	static DataCruiseFleet OpenCruisePage()
	{
		Grant("{\"c\":\"Account\",\"n\":\"Money\",\"a\":6000}" + string.Concat(fleetUnits.Select(n => ",{\"c\":\"Blueprint\",\"n\":\"" + n + "\",\"a\":20}")));
		foreach (string name in fleetUnits.Where(n => !WorldData.units.Has(n)))
		{
			InfoGenericUnitResearch research = InfoGenericUnitResearch.researchDict[name];
			dataAPI.GetMethod("GenericUnits_Unlock").Invoke(null, new object[] { name, research.unlockCount, new AccountChange(AccountType.Money, research.cost) });
			WorldData.player.sourceList.GetUnitSource(name).Refresh();
		}
		Assert.True(GameFixture.Until(() => WorldData.cruiseFleets.Has(1)));
		ShowCruisePage();
		return WorldData.cruiseFleets.Get(1);
	}

	static void ShowCruisePage()
	{
		VSLobbyMain.instance.ui.pageManager.Show("Cruise", VSCruisePage.SubLabel_CruiseFleetView, 1);
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSCruisePage));
	}

	static DataCruiseFleet EditFleet()
	{
		OpenCruisePage();
		return FillFleet();
	}

	/// <summary>The units dragged from the edit panel's list into the fleet's slots; "Close" pushes the fleet and slides the panel away.</summary>
	static DataCruiseFleet FillFleet()
	{
		DataCruiseFleet fleet = WorldData.cruiseFleets.Get(1);
		Tap(View.buttonEdit);
		VSCruiseFleetInUseSlot[] slots = Slots();
		slots[0].OnPointerClick(new PointerEventData(EventSystem.current));
		UnityPlayerLoop.RunFrames(2);
		VSCruiseFleetItemListView list = VSCruisePage.instance.panelFleetEdit.GetComponentInChildren<VSCruiseFleetItemListView>();
		for (int i = 0; i < slots.Length; i++)
			GameFixture.Drag(list.GetComponentsInChildren<VSCruiseFleetItemDragButton>().First(b => b.source.name == fleetUnits[i]), slots[i]);
		Tap(GameFixture.Label("Close"));
		Assert.True(GameFixture.Until(() => !VSCruisePage.instance.panelFleetEdit.gameObject.activeSelf)); // slid away, as a user sees it before the next tap
		return fleet;
	}

	/// <summary>Sails; minutes later (the sail time moved back) the lobby's timer has brought a battle per supply period and the first enemy, of the mode the fleet suggests.</summary>
	static DataCruiseEnemy Sail(DataCruiseFleet fleet, int minutes, VSCruiseMode mode)
	{
		Tap(View.buttonSail);
		Assert.True(fleet.isInCruising);
		fleet.startTime = fleet.startTime.AddMinutes(-minutes);
		return Meet(fleet, mode);
	}

	/// <summary>The next enemy, shown on the page (the mode the fleet suggests, else RandomMode's).</summary>
	static DataCruiseEnemy Meet(DataCruiseFleet fleet, VSCruiseMode mode)
	{
		fleet.nextModeSuggest = mode;
		Assert.True(GameFixture.Until(() => fleet.cruiseEnemy.isReady && View.goStateVSReady.activeSelf), GameClient.errorMsg);
		return fleet.cruiseEnemy;
	}

	/// <summary>The battle's scene, its data checked with the server and its fleets built.</summary>
	static VSBattleCruiseMain Battle()
	{
		Assert.True(GameFixture.Until(() => SceneManager.GetActiveScene().name == "VSBattleCruise" && VSBattleCruiseMain.instance != null
			&& VSBattleCruiseMain.instance.initBattleOK), GameClient.errorMsg);
		return VSBattleCruiseMain.instance;
	}

	/// <summary>Back in the lobby's cruise page (the result window's return button), the fleet's battle closed.</summary>
	static void BackToCruisePage(Action onClickReturn)
	{
		onClickReturn();
		Assert.True(GameFixture.Until(() => SceneManager.GetActiveScene().name == "VSLobby" && VSCruisePage.instance != null
			&& VSCruisePage.instance.gameObject.activeInHierarchy && WorldData.cruiseFleets.Get(1).battlePlayState == 0 && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
	}

	/// <summary>The battle left (leave), back in the fleet's view for a few seconds (its unit show builds its units): the fleet
	/// came home, told as a loss, and the cruise code logged no exception.</summary>
	static void ComesHomeAsALoss(DataCruiseFleet fleet, Action leave)
	{
		GameFixture.NoException("Cruise", () =>
		{
			BackToCruisePage(leave);
			Assert.True(GameFixture.Until(() => CibaModalDialogManager.IsWindowInShown(CibaModalDialogManager.MESSAGEBOX_OK)));
			for (int i = 0; i < 20; i++)
				GameFixture.Second();
		});
		Assert.False(fleet.isInCruising);
		Assert.Equal(string.Empty, StoredFleet()["t"].str);
	}

	// ---- features -------------------------------------------------------------------------------

	[Fact]
	public void Cruise_SailMeetLuaEnemies_GiveUp_SuppliesUpToTheMaximum_Return()
	{
		DataCruiseFleet fleet = EditFleet();
		Assert.Equal(1, (int)StoredFleet()["l"].n);
		// the help button's window tells the cruise in words; its OK closes it
		Tap(View.buttonHelp);
		GameFixture.NoKey(CibaModalDialogManager.instance.panelMDShown.transform);
		GameFixture.Second();
		Tap(CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<CibaModalDialogButton>());
		Assert.False(CibaModalDialogManager.inModel);

		// no other player's fleet is at sea: the PvP enemy is refused (201) and a PvE one comes instead
		DataCruiseEnemy enemy = Sail(fleet, 31, VSCruiseMode.PVP);
		Assert.Equal(6, fleet.battleCount);
		Assert.NotEqual(VSCruiseMode.PVP, enemy.mode);
		JSONObject stored = StoredFleet();
		Assert.Equal(6, (int)stored["b"].n);
		Assert.Equal(CibaDateTime.DateTimeToTimestamp(fleet.startTime), stored["t"].str);

		Tap(View.buttonGiveUp);
		Assert.InRange(6 - fleet.battleCount, 1, 3);
		Assert.True(fleet.cruiseEnemy.isEmpty);

		// the Lua builder's Normal fleet: five slots of units, kept on the server
		enemy = Meet(fleet, VSCruiseMode.Normal);
		Assert.Equal(fleet.battleCount, (int)StoredFleet()["b"].n);
		Assert.Equal("Normal", enemy.pve.nameKey);
		Assert.Equal(new[] { "Human_BattleShip", "Human_Bomber", "Human_Medic", "Human_Bomber", "Human_Bomber" }, enemy.pve.unitItems.Select(u => u.unit));
		JSONObject storedEnemy = Server("userData.allPull5")["cruiseEnemies"].list.First(e => (int)e["id"].n == 1);
		Assert.Equal("Normal", storedEnemy["mode"].str);
		Assert.Equal(5, storedEnemy["pve"]["unitItems"].Count);
		VSCruiseEnemyInfo info = enemy.CreateEnemyInfo();
		Assert.Equal(PlayerType.Computer, info.player.playerType);
		Assert.Equal(8, info.player.cruiseFleets.Get(info.fleetId).counts.Sum());

		// supplies come no further than the fleet's maxBattle
		fleet.startTime = fleet.startTime.AddMinutes(-1000);
		Assert.True(GameFixture.Until(() => fleet.battleCount == fleet.maxBattle));

		Tap(View.buttonReturn);
		Assert.False(fleet.isInCruising);
		stored = StoredFleet();
		Assert.Equal(string.Empty, stored["t"].str);
		Assert.Equal(0, (int)stored["b"].n);
	}

	[Fact]
	public void CruiseFleetEdit_DragAndDropFillsAndSwapsSlots_PushedOnClose_EmptySlotRefusesSail()
	{
		DataCruiseFleet fleet = OpenCruisePage();
		Tap(View.buttonSail);
		Assert.False(fleet.isInCruising);
		Assert.Equal(CibaLocalization.FormatSceneType("Msg", "FleetHasEmpty"), View.buttonSail.errorMsg);

		FillFleet();
		Assert.Equal(fleetUnits, fleet.units);
		Assert.False(fleet.dirty);
		JSONObject stored = StoredFleet();
		Assert.Equal(fleetUnits, stored["u"].list.Select(u => u.str));
		Assert.Equal(fleet.GetScore(WorldData.player), (int)stored["r"].n);

		Tap(View.buttonEdit);
		UnityPlayerLoop.RunFrames(2);
		GameFixture.Drag(Slots()[0].itemButton, Slots()[1]);
		Slots(GenericType.CustomUnit)[0].OnPointerClick(new PointerEventData(EventSystem.current)); // the list shows the custom units
		Assert.True(Slots()[4].itemButton.source.isUse); // the frigate is in the main fleet too
		GameFixture.Drag(Slots()[4].itemButton, VSCruisePage.instance.panelFleetEdit.GetComponentInChildren<VSCruiseFleetItemListDrop>()); // back onto the list
		Assert.Equal(GenericType.Unit, VSCruiseFleetUIEvent.curItemType); // a unit of the main fleet, dragged, turns the list to the units
		Tap(GameFixture.Label("Close"));
		string[] swapped = { fleetUnits[1], fleetUnits[0], fleetUnits[2], fleetUnits[3], string.Empty };
		Assert.Equal(swapped, fleet.units);
		Assert.Equal(swapped, StoredFleet()["u"].list.Select(u => u.str));
	}

	[Fact]
	public void CruiseBattle_PvEWinAddsWinPoints_TheReturnPaysThem()
	{
		DataCruiseFleet fleet = EditFleet();
		Sail(fleet, 16, VSCruiseMode.Boss);
		Tap(View.buttonBattle);
		VSBattleCruiseMain battle = Battle();
		Assert.Equal(100 - (int)ConfigMisc._.BattleCruiseFuelCost, WorldData.playerInfo.fuel);
		Assert.Equal(2, fleet.battleCount);
		Assert.Equal(32, UnitManager.playerUnits[1].Count);
		Assert.NotEmpty(UnitManager.playerUnits[0]);

		UnityPlayerLoop.RunFrames(60);
		battle.GameWin(2f); // the battle's test-win button
		Assert.True(GameFixture.Until(() => battle.uiWin.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
		int points = ConfigCruise._.WinPointRewardList[(int)VSCruiseMode.Boss].value;
		Assert.Equal(points, fleet.winPoint);
		Assert.Equal(1, fleet.winCount);
		JSONObject stored = StoredFleet();
		Assert.Equal(points, (int)stored["p"].n);
		Assert.Equal(1, (int)stored["w"].n);
		Assert.Equal(2, (int)stored["y"].n);
		Assert.Equal(WorldData.account.money.ToString(), Server("account.pull")["account"]["moneyStr"].str);

		BackToCruisePage(battle.uiWin.OnClickReturn);
		Meet(fleet, VSCruiseMode.Guerrilla);
		Tap(View.buttonReturn);
		Assert.Equal(points, WorldData.items["CruiseWinPoint"]);
		Assert.Equal(points, StoredItem("CruiseWinPoint"));
	}

	[Fact]
	public void CruiseBattle_ThePauseWindowResumesTheBattle_ItsQuitBringsTheFleetHomeAsALoss()
	{
		DataCruiseFleet fleet = EditFleet();
		Sail(fleet, 16, VSCruiseMode.Guerrilla);
		Tap(View.buttonBattle);
		VSBattleCruiseMain battle = Battle();
		battle.OnClickPause();
		UnityPlayerLoop.RunFrames(2);
		float time = VSBattle.gameTimer;
		Tap(UnityEngine.Object.FindObjectOfType<VSMsgBoxBattleCruisePause>().GetComponentInChildren<CibaModalDialogButton>()); // its Resume
		Assert.False(Common.pause);
		UnityPlayerLoop.RunFrames(30);
		Assert.True(VSBattle.gameTimer > time);
		ComesHomeAsALoss(fleet, () =>
		{
			battle.OnClickPause(); // the pause button
			UnityPlayerLoop.RunFrames(2);
			Tap(UnityEngine.Object.FindObjectOfType<VSMsgBoxBattleCruisePause>().quitButton);
		});
	}

	[Fact]
	public void CruiseBattle_LostByFighting_TheLoseScreenReturnsAndTheFleetComesHomeAsALoss()
	{
		DataCruiseFleet fleet = EditFleet();
		Sail(fleet, 16, VSCruiseMode.Boss);
		Tap(View.buttonBattle);
		VSBattleCruiseMain battle = Battle();
		ComesHomeAsALoss(fleet, () =>
		{
			// the boss fleet outnumbers the new fleet: its units are all shot down before the time runs out
			UnityPlayerLoop.frameTime = 0.1f;
			Assert.True(GameFixture.Until(() => VSBattle.winner >= 0, 120));
			UnityPlayerLoop.frameTime = 1f / 30f;
			Assert.Equal(1, VSBattle.winner);
			Assert.True(VSBattle.gameTimer < VSBattle.gameTime);
			Assert.True(GameFixture.Until(() => battle.uiLose.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
			Assert.Equal(3, (int)StoredFleet()["y"].n); // the battle's play state: failed
			battle.uiLose.OnClickReturn();
		});
	}

	[Fact]
	public void CruiseFastFight_CountLimitedByTokensFuelAndBattles_BossRefused()
	{
		DataCruiseFleet fleet = EditFleet();
		Grant("{\"c\":\"PlayerItem\",\"n\":\"FastFightToken\",\"a\":2}");
		Sail(fleet, 46, VSCruiseMode.Boss);
		View.buttonFastBattle.UpdateState();
		Assert.False(View.buttonFastBattle.interactable);
		Assert.Equal(CibaLocalization.GetScene("Msg", "FleetBossAndPVPCannotFastBattle"), View.buttonFastBattle.errorMsg);

		// a patrol (Normal) needs a VIP level: the tap's popup tells which
		Tap(View.buttonGiveUp);
		Meet(fleet, VSCruiseMode.Normal);
		Tap(View.buttonFastBattle);
		GameFixture.NoKey(UnityEngine.Object.FindObjectOfType<CibaPopupTextWindow>().textMsg.text);
		Tap(View.buttonGiveUp);
		Meet(fleet, VSCruiseMode.Guerrilla);
		int battles = fleet.battleCount;
		Assert.Equal(2, VSCruiseFastFight.GetFastFightCount(10, battles));
		Assert.Equal(1, VSCruiseFastFight.GetFastFightCount(1, battles));
		Assert.Equal(1, VSCruiseFastFight.GetFastFightCount(10, 1));

		Tap(View.buttonFastBattle);
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy && CibaModalDialogManager.IsWindowInShown("MessageBoxFastFightCruise")), GameClient.errorMsg);
		int fights = VSCruiseFastFight.realFightCount;
		Assert.InRange(fights, 1, 2);
		int points = fights * ConfigCruise._.WinPointRewardList[(int)VSCruiseMode.Guerrilla].value;
		int tokens = 2 - fights + VSCruiseFastFight.totalRewardList.OfType<RewardPlayerItem>().Where(r => r.name == "FastFightToken").Sum(r => r.amount);
		Assert.Equal(tokens, WorldData.items["FastFightToken"]);
		Assert.Equal(100 - fights * (int)ConfigMisc._.BattleCruiseFuelCost, WorldData.playerInfo.fuel);
		Assert.Equal(battles - fights, fleet.battleCount);
		Assert.Equal(points, fleet.winPoint);
		JSONObject stored = StoredFleet();
		Assert.Equal(battles - fights, (int)stored["b"].n);
		Assert.Equal(points, (int)stored["p"].n);
		Assert.Equal(fights, (int)stored["w"].n);
		Assert.Equal(tokens, StoredItem("FastFightToken"));
		Assert.Equal(WorldData.playerInfo.fuel, (int)Server("userData.allPull1")["playerInfo"]["fuel"].n);

		Tap(GameFixture.Label("Close"));
		Meet(fleet, VSCruiseMode.Guerrilla);
		Tap(View.buttonReturn);
	}

	[Fact]
	public void CruisePvP_EnemyIsAnotherPlayersFleet_ItsCustomUnitViewed_WinRanksAndRecords_DefenderGetsTheNotice()
	{
		// the defender signs up and puts its fleet to sea, its custom unit (the edit panel's item type button lists the custom
		// units) in the custom-unit slot of the last place
		string phone = "9" + DateTime.Now.Ticks % 100000000;
		NewUser(() => UserAPI.NewRegister("Defender", phone, string.Empty, "pw"));
		string defender = GameClient.dataUser.id;
		DataCruiseFleet fleet = EditFleet();
		// a driver on its first unit, as the unit's driver list on the fleet page makes it (a tap unlocks the first slot, the next
		// creates the driver)
		Grant("{\"c\":\"Account\",\"n\":\"Money\",\"a\":5000}");
		VSLobbyMain.instance.ui.pageManager.Show("Fleet");
		GameFixture.Second();
		VS2DriverSlot driverSlot = VS2DriverListPanel.ShowSubWindow(WorldData.player.sourceList.GetUnitSource(fleetUnits[0])).panelDrivers.GetChild(0).GetComponent<VS2DriverSlot>();
		driverSlot.OnPointerClick(null);
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady));
		UnityEngine.Random.InitState(1); // the driver's quality is drawn: the same driver every run
		driverSlot.OnPointerClick(null);
		VS2DriverCreateWindow created = UnityEngine.Object.FindObjectOfType<VS2DriverCreateWindow>();
		Assert.True(GameFixture.Until(() => created.panelDriverInfo.activeSelf && GameClient.ANRequestManager.isReady));
		string driverDesc = WorldData.units.Get(fleetUnits[0]).GetDriverSlotInstall(0).desc;
		UnityPlayerLoop.RunFrame();
		Tap(created.panelDriverInfo.GetComponentInChildren<CibaModalDialogButton>()); // its OK
		Tap(GameFixture.Label("Close"));
		// its custom unit armed on the unit editor: a light gun and a shield generator, each dragged from its layer's warehouse onto
		// the slot that lights up for it
		Grant(GameFixture.PartReward("Human_WeaponLight1") + "," + GameFixture.PartReward("Human_ShieldGen1"));
		VSLobbyMain.instance.ui.pageManager.Show("UnitEditor", string.Empty, WorldData.customUnits.unitIdList[0]);
		GameFixture.Second();
		int gunId = WorldData.parts.GetSubData(PartSub.WeaponLight, true).Single().id;
		foreach (SlotLayer layer in new[] { SlotLayer.Weapon, SlotLayer.Defence })
		{
			GameFixture.Layer(layer);
			GameFixture.Fit(VSUnitEditorPage.instance.GetComponentsInChildren<PartGridDragButton>().Single(b => b.partData != null && b.partData.installOn == 0));
		}
		ShowCruisePage();
		Tap(View.buttonEdit);
		Tap(VSCruisePage.instance.panelFleetEdit.GetComponentsInChildren<VSCruiseFleetItemTypeButton>().Single(b => b.itemType == GenericType.CustomUnit));
		GameFixture.Drag(VSCruisePage.instance.panelFleetEdit.GetComponentInChildren<VSCruiseFleetItemListView>().GetComponentInChildren<VSCruiseFleetItemDragButton>(), Slots(GenericType.CustomUnit)[4]);
		Tap(GameFixture.Label("Close"));
		int customUnit = WorldData.customUnits.unitIdList[0];
		Assert.Equal(customUnit, (int)StoredFleet()["c"][4].n);
		string nickName = WorldData.customUnits.Get(customUnit).nickName;
		int[] modules = WorldData.parts.GetAllPartData(false).Where(p => p.installOn == customUnit && p.sub == PartSub.ModuleNormal).Select(p => p.id).ToArray();
		Tap(View.buttonSail);
		string[] defenderUnits = fleet.units.ToArray();
		VSLobbyMain.instance.ui.pageManager.Show("Base"); // at sea, no battle yet: the base's fleet icon tells it
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSBasePage));
		GameFixture.NoKey(((VSBasePage)LobbyPageManager.CurPage).goWorldObject.transform);

		// the attacker meets that fleet and wins
		NewUser(null);
		fleet = EditFleet();
		DataCruiseEnemy enemy = Sail(fleet, 16, VSCruiseMode.PVP);
		Assert.Equal(defender, enemy.pvp["id"].str);
		VSCruiseEnemyInfo info = enemy.CreateEnemyInfo();
		Assert.Equal(PlayerType.RealPlayer, info.player.playerType);
		Assert.Equal(defenderUnits, info.player.cruiseFleets.Get(info.fleetId).units);

		// its custom unit, tapped in the enemy's panel: "View" opens the Unit View page on it, with its name and stats; the Module
		// layer's slots hold its modules, a tap on one shows that part's popup, closed by a tap beside; the back label returns
		GameFixture.NoException(string.Empty, () =>
		{
			View.panelFleet2.slotsNode.GetChild(4).GetComponentInChildren<GenericUnitGridButton>().OnPointerClick(new PointerEventData(EventSystem.current));
			Tap(CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<VS2GenericOperButton>());
			Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSUnitViewPage));
			Assert.Equal(PlayerType.RealPlayer, VSUnitViewUIEvent.player.playerType);
			VSUnitViewPage page = VSUnitViewPage.instance;
			Assert.Same(page.nodeUnitModelShow, VSUnitViewUIEvent.player.sourceList.GetCustomUnit(customUnit).transform.parent);
			GameFixture.Second();
			Assert.Equal(nickName, page.GetComponentInChildren<AssembleUnitInfo_NickName>().GetComponent<Text>().text);
			Assert.NotEmpty(page.GetComponentInChildren<AssembleUnitInfo_UnitName>().GetComponent<Text>().text);
			Text[] stats = page.GetComponentsInChildren<AssembleUnitInfo_CharItem>().Select(c => c.transform.Find("Value").GetComponent<Text>()).ToArray();
			Assert.Equal(7, stats.Length);
			Assert.All(stats, t => Assert.NotEmpty(t.text));
			Assert.True(int.Parse(stats[0].text) > 0); // HP
			GameFixture.NoKey(page.panelUnitInfo.transform);
			Tap(page.GetComponentsInChildren<VSUnitViewSlotLayerButton>().Single(b => b.slotLayer == SlotLayer.Module));
			PartGridButton[] parts = page.GetComponentsInChildren<VSUnitViewUnitSlot>().Select(s => s.partButton).Where(b => b.gameObject.activeSelf).ToArray();
			Assert.Equal(modules, parts.Select(b => b.partData.id));
			Tap(parts[0]);
			PartInfoPanel part = CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<PartInfoPanel>();
			Assert.Equal(parts[0].partData.id, part.partData.id);
			Assert.Contains(part.textPartType, part.GetComponentsInChildren<Text>().Where(t => t.text != string.Empty)); // its kind
			Assert.All(part.panelMainAttrList.textMainAttrValue.Skip(1), t => Assert.False(t.gameObject.activeInHierarchy)); // a module has no main attribute rows
			GameFixture.NoKey(part.transform);
			GameFixture.TapBeside();
			// the Weapon layer: the hull's two gun slots, one holding the gun; the ModuleSkill layer: its slot
			Tap(page.GetComponentsInChildren<VSUnitViewSlotLayerButton>().Single(b => b.slotLayer == SlotLayer.Weapon));
			Assert.Equal(new[] { gunId }, page.GetComponentsInChildren<VSUnitViewUnitSlot>().Select(s => s.partButton).Where(b => b.gameObject.activeSelf).Select(b => b.partData.id));
			Assert.Equal(2, page.GetComponentsInChildren<VSUnitViewUnitSlot>().Length);
			Tap(page.GetComponentsInChildren<VSUnitViewSlotLayerButton>().Single(b => b.slotLayer == SlotLayer.ModuleSkill));
			Assert.Single(page.GetComponentsInChildren<VSUnitViewUnitSlot>());
			Tap(GameFixture.Label("GoBack"));
			Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSCruisePage && View.goStateVSReady.activeSelf));

			// its first unit, tapped: the popup's DriverView lists the unit's three driver slots, the first with the defender's
			// driver; a tap beside closes each popup
			View.panelFleet2.slotsNode.GetChild(0).GetComponentInChildren<GenericUnitGridButton>().OnPointerClick(new PointerEventData(EventSystem.current));
			Tap(CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<VS2GenericOperButton>());
			GenericUnitDriverListView drivers = CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<GenericUnitDriverListView>();
			GenericUnitDriverListViewGrid[] rows = drivers.drvierGridPanel.GetComponentsInChildren<GenericUnitDriverListViewGrid>();
			Assert.Equal(new[] { driverDesc, string.Empty, string.Empty }, rows.Select(r => r.textDesc.text));
			Assert.All(rows, r => Assert.NotEmpty(r.textName.text));
			GameFixture.NoKey(drivers.transform);
			GameFixture.TapBeside(2);
		});
		UnityEngine.Random.InitState(1); // the same battle every run (its units' places and every shot are drawn), one the attacker wins
		Tap(View.buttonBattle);
		VSBattleCruiseMain battle = Battle();
		CustomUnit custom = UnitManager.playerUnits[1].OfType<CustomUnit>().Single();
		Assert.NotEmpty(VSSettingBattleCruise.pvpRecordId);
		// the defender's custom unit, entered, leaves its entry point and fires its gun, its shield up; the attacker's units shoot
		// all down: won
		UnityPlayerLoop.frameTime = 0.1f;
		GameFixture.NoException(string.Empty, () =>
		{
			Assert.True(GameFixture.Until(() => custom.GetComponent<VSUnitAI>().isEntered));
			Assert.True(custom.shield.IsWork());
			Vector3 entry = custom.position;
			Assert.True(GameFixture.Until(() => BulletManager.m_BulletNode.GetComponentsInChildren<Bullet>(true).Any(b => b.myUnit == custom), 60));
			Assert.NotEqual(entry, custom.position);
			Assert.True(GameFixture.Until(() => VSBattle.winner >= 0, 120));
		});
		UnityPlayerLoop.frameTime = 1f / 30f;
		Assert.Equal(0, VSBattle.winner);
		Assert.True(GameFixture.Until(() => battle.uiWin.gameObject.activeSelf && !GameClient.ANRequestManager.inBusy), GameClient.errorMsg);
		Assert.Equal(ConfigCruise._.WinPointRewardList[(int)VSCruiseMode.PVP].value, (int)StoredFleet()["p"].n);
		BackToCruisePage(battle.uiWin.OnClickReturn);

		// the attacker's records: one won offence; "delete all" clears them
		VSCruisePage.instance.OnClickCruisePVPRecord();
		Assert.True(GameFixture.Until(() => VSCruisePVPRecordMainPanel.pvpRecordList.init && VSCruisePVPRecordMainPanel.pvpRecordList.Count == 1));
		DataCruisePVPRecord record = VSCruisePVPRecordMainPanel.pvpRecordList[0];
		Assert.True(record.isOffenceOrDefence);
		Assert.True(record.isWin);
		Assert.Equal(defender, record.userIdOpp_raw);
		Tap(VSLobbyMain.pageMDManager.panelMDShown.GetComponentInChildren<VSCruisePVPRecordMainPanel>().buttonDeleteAll);
		Assert.Equal(0, Server("cruisePVPRecords.get")["cruisePVPRecords"].Count);
		Meet(fleet, VSCruiseMode.Guerrilla);
		Tap(View.buttonReturn);

		// the defender, back in: the heart counts the notice, the cruise page shows and acknowledges it (a lost defence: no reward)
		NewUser(() => UserAPI.SignIn(phone, string.Empty, "pw"));
		Assert.Equal(defender, GameClient.dataUser.id);
		long money = WorldData.account.money;
		GameFixture.Heart();
		Assert.Equal(1, VSWorldData.heart.pvpDefenceNoticeCount);
		ShowCruisePage();
		Assert.True(GameFixture.Until(() => CibaModalDialogManager.IsWindowInShown("MessageBoxCruisePVPDefenceNotice") && !GameClient.ANRequestManager.inBusy));
		Assert.Equal(money, WorldData.account.money);
		Assert.Equal(0, Server("cruisePVPRecords.getDefenceNotice")["cruisePVPRecords"].Count);
		record = new DataCruisePVPRecord(Server("cruisePVPRecords.get")["cruisePVPRecords"][0]);
		Assert.False(record.isOffenceOrDefence);
		Assert.False(record.isWin);
		Assert.Equal(1, record.myFleetId);
		VSCruisePVPDefenceNoticeMainPanel notice = UnityEngine.Object.FindObjectOfType<VSCruisePVPDefenceNoticeMainPanel>();
		Assert.True(notice.buttonReturn.interactable); // open once acknowledged
		Tap(notice.buttonReturn);
		Assert.True(GameFixture.Until(() => !notice.gameObject.activeSelf));
		Tap(View.buttonReturn);
		Assert.Equal(string.Empty, StoredFleet()["t"].str);
	}

	// ---- rules ----------------------------------------------------------------------------------

	[Fact]
	public void RandomMode_TakesEachModeByItsProbability_NoPvpVariantNever()
	{
		DataCruiseFleet fleet = new DataCruiseFleet(1);
		const int draws = 4000;
		VSCruiseMode[] modes = Enumerable.Range(0, draws).Select(i => fleet.RandomMode()).ToArray();
		Func<VSCruiseMode, float, float, bool> near = (m, prob, margin) => Math.Abs(modes.Count(x => x == m) - draws * prob / 100) <= draws * margin / 100;
		Assert.True(near(VSCruiseMode.PVP, fleet.battlePVPProb, 2));
		Assert.True(near(VSCruiseMode.Boss, fleet.battleBossProb, 2));
		Assert.True(near(VSCruiseMode.Normal, fleet.battleNormalProb, 3));
		Assert.True(near(VSCruiseMode.Guerrilla, 100 - fleet.battlePVPProb - fleet.battleBossProb - fleet.battleNormalProb, 4));
		Assert.DoesNotContain(Enumerable.Range(0, draws).Select(i => fleet.RandomMode_NoPVP()), m => m == VSCruiseMode.PVP);
	}

	[Fact]
	public void CruiseBattle_TheEnemyKeepsItsCourseUntilItHasCrossedTheMiddle_AsThePlayersUnitsDo()
	{
		DataCruiseFleet fleet = EditFleet();
		Sail(fleet, 16, VSCruiseMode.Guerrilla);
		Tap(View.buttonBattle);
		Battle();
		// the free attack (the whole field searched) starts 100 short of the course's end: past y=200 up, past y=-200 down
		VSUnitAI[] enemies = VSBattle.chlUnits[1].SelectMany(c => c).ToArray();
		Assert.True(GameFixture.Until(() => enemies.Any(e => e.unit.position.y < 390)));
		UnityPlayerLoop.RunFrame();
		Assert.DoesNotContain(enemies, e => e.PeekCmd() == VSUnitAI.FreeAttack);
	}
}
