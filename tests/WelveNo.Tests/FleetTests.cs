// The fleet and its units in the booted game (GameFixture): generic units unlocked and levelled up
// with blueprints and money, the fleet chosen and pushed lazily, drivers, the talent tech tree, the
// unit editor's custom units, the unit view and the part warehouse, each through the game's own UI
// classes and checked on the client and in a later pull from the server stand-in. What a player
// would have earned first (money, blueprints, base exp, parts) comes in a mail the test puts into
// the mailbox (a test-only message of the stand-in) and claims.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelveNo;
using Xunit;
using static GameFixture;

[Collection(GameCollection.name)]
public class FleetTests : IDisposable
{
	readonly GameFixture game;

	public FleetTests(GameFixture game)
	{
		this.game = game;
		game.NewGuest();
	}

	/// <summary>Loads the lobby anew, on its first page, for the next test.</summary>
	public void Dispose()
	{
		LobbyPageManager.ClearHistory();
		game.Boot();
	}

	// ---- helpers --------------------------------------------------------------------------------

	static readonly Type dataAPI = typeof(GameClient).Assembly.GetType("DataAPI");

	/// <summary>Grants the attachments and the exp of base level 2, which the lobby's timer then levels the base up to.</summary>
	static void GrantAtLevel2(string attachments)
	{
		Grant(attachments + ",{\"c\":\"PlayerBaseExp\",\"a\":100}");
		Assert.True(GameFixture.Until(() => { Second(); return WorldData.playerBase.level == 2; }));
	}

	/// <summary>The lobby's page shown, as the game's buttons show it.</summary>
	static void ShowPage(string name, object data = null)
	{
		VSLobbyMain.instance.ui.pageManager.Show(name, string.Empty, data);
		Second();
	}

	static JSONObject ServerUnit(string name)
	{
		return Server("genericUnits.pull")["genericUnits"].list.First(u => u["n"].str == name);
	}

	/// <summary>The player's "Yes" in the message box shown.</summary>
	static void Yes()
	{
		UnityPlayerLoop.RunFrame();
		Click(CibaModalDialogManager.instance.panelMDShown.GetComponentsInChildren<CibaModalDialogButton>().Single(b => b.mb == ModalDialogExitCode.Yes));
	}

	/// <summary>A click when no request is on its way (as net buttons wait), then the wait for the request it queued.</summary>
	static void Click(Component button)
	{
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady), GameClient.ANRequestManager.errorMsg);
		button.GetComponent<Button>().onClick.Invoke();
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady), GameClient.ANRequestManager.errorMsg);
	}

	/// <summary>The fleet page's slot of that type and id.</summary>
	static VS2FleetInUseSlot FleetSlot(GenericType type, int slotId = 0)
	{
		return VS2FleetPage.instance.GetComponentsInChildren<VS2FleetInUseSlot>().Single(s => s.type == type && s.slotId == slotId);
	}

	/// <summary>The unit's button in the fleet page's list, which a tap on the fleet's slot of its type shows.</summary>
	static VS2FleetItemDragButton Listed(GenericType type, string name)
	{
		FleetSlot(type).OnPointerClick(null);
		return VS2FleetPage.instance.GetComponentInChildren<VS2FleetItemListView>().GetComponentsInChildren<VS2FleetItemDragButton>().Single(b => b.source.name == name);
	}

	/// <summary>A tap on a unit's button: the operation buttons of the info popup it opens (the popup's earlier buttons are
	/// gone: a locked unit has one, an unlocked one three).</summary>
	static VS2GenericOperButton[] Popup(VS2FleetItemDragButton button)
	{
		button.OnPointerClick(null);
		VS2GenericOperButton[] buttons = CibaModalDialogManager.instance.panelMDShown.GetComponentsInChildren<VS2GenericOperButton>();
		Assert.Contains(buttons.Length, new[] { 1, 3 });
		return buttons;
	}

	/// <summary>A unit that a new user lacks, unlocked from its info popup on the fleet page, with what that takes granted and money
	/// left; base level 2.</summary>
	static VS2GenericSource Unlock(string name, int moneyLeft)
	{
		InfoGenericUnitResearch research = InfoGenericUnitResearch.researchDict[name];
		GrantAtLevel2("{\"c\":\"Account\",\"n\":\"Money\",\"a\":" + (moneyLeft + research.cost) + "},{\"c\":\"Blueprint\",\"n\":\"" + name + "\",\"a\":" + research.unlockCount + "}");
		ShowPage("Fleet");
		VS2FleetItemDragButton button = Listed(GenericType.Unit, name);
		VS2GenericSource unit = button.source;
		Assert.False(unit.isInFleet);
		Click(Popup(button)[0]);
		Assert.Equal(1, WorldData.units.Get(name).level);
		Assert.Equal(moneyLeft, WorldData.account.money);
		return unit;
	}

	/// <summary>The turret of a new user's fleet, with money granted; base level 2.</summary>
	static VS2GenericSource Turret(int money)
	{
		GrantAtLevel2("{\"c\":\"Account\",\"n\":\"Money\",\"a\":" + money + "}");
		return WorldData.player.sourceMainPlayerList.turrets.First(s => s.name == "Human_TurretNormal");
	}

	/// <summary>The button of the part on the unit editor's page: in a slot of the unit or in the warehouse (the layer's parts).</summary>
	static PartGridDragButton PartButton(int partId)
	{
		return VSUnitEditorPage.instance.GetComponentsInChildren<PartGridDragButton>().Single(b => b.partData != null && b.partData.id == partId);
	}

	/// <summary>A tap on a part's button: the operation buttons of the part's info popup it opens (its texts show no key).</summary>
	static PartInfoOperButton[] PartInfo(PartGridDragButton part)
	{
		part.OnPointerClick(null);
		NoKey(CibaModalDialogManager.instance.panelMDShown.transform);
		Assert.Contains(CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<PartInfoPanel>().textPartType, CibaModalDialogManager.instance.panelMDShown.GetComponentsInChildren<Text>().Where(t => t.text != string.Empty)); // its kind
		return CibaModalDialogManager.instance.panelMDShown.GetComponentsInChildren<PartInfoOperButton>();
	}

	/// <summary>The add button of the unit editor's stat point i.</summary>
	static Transform StatPointAdd(int i)
	{
		return VSUnitEditorPage.instance.GetComponentsInChildren<AssembleUnitInfo_StatPoint>().Single(s => s.name == i.ToString()).transform.Find("Button");
	}

	/// <summary>The power the unit editor shows (on a layer): used and supplied.</summary>
	static int[] Power()
	{
		return VSUnitEditorPage.instance.GetComponentInChildren<AssembleUnitInfo_Power>().GetComponent<Text>().text.Split('/').Select(int.Parse).ToArray();
	}

	/// <summary>The unit editor's rename: a tap on the name, the new name typed in.</summary>
	static void Rename(string name)
	{
		VSUnitEditorUnitRenameButton rename = VSUnitEditorPage.instance.GetComponentInChildren<VSUnitEditorUnitRenameButton>();
		rename.GetComponent<Button>().onClick.Invoke();
		rename.inputField.onEndEdit.Invoke(name);
	}

	// ---- features -------------------------------------------------------------------------------

	[Fact]
	public void Fleet_UnlockLevelUpAndChooseAUnitOnTheFleetPage_PushedOnLeaving()
	{
		// unlocked for its research cost and blueprints (the unit slot's tap lists the units, a tap on one shows its popup)
		VS2GenericSource fighter = Unlock("Human_Fighter", 3500);
		Assert.Equal(0, WorldData.units.Get("Human_Fighter").blueprint);

		// level up, as far as the base level allows
		Assert.Equal(1, fighter.level);
		int cost = ConfigPrice.GetUnitLevelUpMoneyCost(1, InfoGenericUnitResearch.researchDict["Human_Fighter"].levelCostFactor);
		VS2FleetItemDragButton button = Listed(GenericType.Unit, "Human_Fighter");
		Click(Popup(button)[0]);
		Assert.Equal(2, fighter.level);
		Assert.Equal(3500 - cost, WorldData.account.money);

		// the popup shows the unit's name, level, score, blueprints and next level's cost, in words
		VS2GenericInfoMainPanel info = CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<VS2GenericInfoMainPanel>();
		string Shown<T>() where T : Component => info.GetComponentInChildren<T>().GetComponent<Text>().text;
		Assert.NotEmpty(Shown<VS2GenericInfo_NameText>());
		Assert.EndsWith(" 2", Shown<VS2GenericInfo_LevelText>());
		Assert.EndsWith(" " + fighter.score, Shown<VS2GenericInfo_ScoreText>());
		Assert.EndsWith(" 0", Shown<VS2GenericInfo_Blueprint>());
		Assert.EndsWith(fighter.levelUpMoneyCost.ToString(), Shown<VS2GenericInfo_LevelUpCostText>());
		Assert.DoesNotContain(info.GetComponentsInChildren<Text>(), t => t.text.Contains("%"));
		TapBeside();

		// dragged onto the fleet's fourth unit slot (in place of the frigate), pushed when the player leaves the fleet page
		VS2FleetInUseSlot slot = FleetSlot(GenericType.Unit, 3);
		Drag(button, slot);
		Assert.Same(fighter, slot.Get());
		Assert.True(WorldData.fleetInUse.dirty);
		// the starter custom unit dragged from its slot back onto the list leaves the fleet (a unit in use can't: it may be swapped only)
		VS2FleetItemDragButton custom = FleetSlot(GenericType.CustomUnit).itemButton;
		Drag(custom, VS2FleetPage.instance.GetComponentInChildren<VS2FleetItemListDrop>());
		Assert.True(custom.isEmpty);
		slot.itemButton.OnBeginDrag(new PointerEventData(EventSystem.current) { pointerDrag = slot.itemButton.gameObject });
		NoKey(UnityEngine.Object.FindObjectOfType<CibaPopupTextWindow>().textMsg.text); // the unit's drag tells why, in words
		LobbyPageManager.instance.Show("World");
		Assert.True(UnityPlayerLoop.RunUntil(() => !VS2FleetPage.instance.gameObject.activeSelf, 1));
		Assert.False(WorldData.fleetInUse.dirty); // before the lobby's push every five seconds

		JSONObject server = ServerUnit("Human_Fighter");
		Assert.Equal(2, (int)server["l"].n);
		Assert.Equal(0, (int)server["b"].n);
		Assert.Equal(3500 - cost, int.Parse(Server("account.pull")["account"]["moneyStr"].str));
		Assert.Equal("Human_Fighter", Server("userData.allPull2")["fleetInUse"]["units"][3].str);
		Assert.Equal(0, (int)Server("userData.allPull2")["fleetInUse"]["customUnits"][0].n);

		// the base skill's popup (a tap on the fleet's skill on the fleet page) shows its name, level, description, cooldown and cost; level up
		ShowPage("Fleet");
		VS2GenericOperButton[] skill = Popup(FleetSlot(GenericType.BaseSkill).itemButton);
		info = CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<VS2GenericInfoMainPanel>();
		string level = Shown<VS2GenericInfo_LevelText>();
		Assert.All(new[] { Shown<VS2GenericInfo_NameText>(), level, Shown<VS2GenericInfo_BaseSkillDescText>(), Shown<VS2GenericInfo_BaseSkillCooldownText>(), Shown<VS2GenericInfo_LevelUpCostText>() }, Assert.NotEmpty);
		NoKey(info.transform);
		Click(skill[0]);
		Assert.NotEqual(level, Shown<VS2GenericInfo_LevelText>());
		TapBeside();
	}

	[Fact]
	public void Drivers_UnlockASlotThenCreateRecreateLevelUpAndRemoveADriver()
	{
		VS2GenericSource fighter = Unlock("Human_Fighter", 20000);
		DataGenericUnitEx unit = WorldData.units.Get("Human_Fighter");

		// the unit's driver list (its popup's driver button): the first slot unlocks for free; a tap on the empty slot
		// creates one of the drivers the unit allows, of random quality
		VS2DriverListPanel list = VS2DriverListPanel.ShowSubWindow(fighter);
		VS2DriverSlot slot = list.panelDrivers.GetChild(0).GetComponent<VS2DriverSlot>();
		slot.OnPointerClick(null);
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady));
		Assert.True(unit.IsDriverSlotUnLock(0));
		slot.OnPointerClick(null);
		VS2DriverCreateWindow window = UnityEngine.Object.FindObjectOfType<VS2DriverCreateWindow>();
		Assert.True(GameFixture.Until(() => window.panelDriverInfo.activeSelf));
		DataDriver driver = unit.GetDriverSlotInstall(0);
		Assert.Contains(driver.name, new[] { "DriverGunner", "DriverEngineer" });
		Assert.Equal(15000, WorldData.account.money);

		// created again (the player says yes): the same driver, rolled anew, for the same price
		Click(window.buttonCreateAgain);
		window.panelDriverInfo.SetActive(false);
		Yes();
		Assert.True(GameFixture.Until(() => window.panelDriverInfo.activeSelf && GameClient.ANRequestManager.isReady));
		Assert.Same(driver, unit.GetDriverSlotInstall(0));
		Assert.Equal(10000, WorldData.account.money);
		JSONObject server = ServerUnit("Human_Fighter");
		Assert.Equal(1, (int)server["sl"][0].n);
		Assert.Equal(driver.id, (int)server["i"][0].n);
		Assert.Equal(driver.name, server["d"][0]["n"].str);
		Assert.Equal(driver.quality, (int)server["d"][0]["q"].n);
		Click(window.panelDriverInfo.GetComponentInChildren<CibaModalDialogButton>()); // its OK
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxDriverCreate"));

		// a tap on the driver shows its info popup: levelled up to the base level, then uninstalled and removed (the player says yes)
		UnityPlayerLoop.RunFrame();
		slot.itemButton.OnPointerClick(null);
		VS2DriverOperButton[] buttons = UnityEngine.Object.FindObjectOfType<VS2DriverInfoWindow>().buttonList.GetComponentsInChildren<VS2DriverOperButton>();
		Assert.Equal(3, buttons.Length);
		Click(buttons[0]);
		Assert.Equal(2, driver.level);
		Assert.Equal(2, (int)ServerUnit("Human_Fighter")["d"][0]["l"].n);
		int money = WorldData.account.money;
		Assert.True(money < 10000);

		Click(buttons[2]);
		NoKey(CibaModalDialogManager.instance.panelMDShown.transform); // the question and its buttons
		Yes();
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady));
		Assert.True(unit.IsDriverSlotEmpty(0));
		Assert.Equal(money - 500, WorldData.account.money);
		server = ServerUnit("Human_Fighter");
		Assert.Equal(0, (int)server["i"][0].n);
		Assert.Empty(server["d"].list);
		Assert.Equal(money - 500, int.Parse(Server("account.pull")["account"]["moneyStr"].str));
		Click(Label("Close"));
	}

	[Fact]
	public void TalentTech_SpendThePointsThenResetForCrystal()
	{
		// the tree window, as the fleet page's talent button shows it, with a button per tech
		VSTalentTechPanel panel = VSTalentTechPanel.ShowSubWindow();
		UnityPlayerLoop.RunFrame();
		VSTalentTechItemButton button = panel.techNode.Find("LightAttackAdd").GetComponent<VSTalentTechItemButton>();
		panel.techNode.Find("MiddleHpAdd").GetComponent<VSTalentTechItemButton>().OnPointerDown(null); // its popup names the tech in front
		NoKey(panel);

		// base level 1 gives one point: the first press shows the tech, the second adds a level, a third finds no point
		Assert.Equal(1, (int)WorldData.talentTech.techPointLeft);
		for (int i = 0; i < 3; i++)
			button.OnPointerDown(null);
		Assert.Equal(1, WorldData.talentTech.GetTech(VSTalentTechType.LightAttackAdd));
		Assert.Equal(0, (int)WorldData.talentTech.techPointLeft);
		Assert.True(WorldData.talentTech.dirty);
		Click(Label("Close")); // pushed as it hides
		Assert.False(WorldData.talentTech.dirty);
		Assert.Matches("^10+$", Server("userData.allPull5")["talentTech"].str);

		// the reset costs crystal: refused without it, then (the player says yes) it gives the points back (the tree shown again
		// once the page's labels are back)
		Second();
		panel = VSTalentTechPanel.ShowSubWindow();
		panel.buttonReset.UpdateState();
		Assert.False(panel.buttonReset.interactable);
		Grant("{\"c\":\"Account\",\"n\":\"Crystal\",\"a\":100}");
		panel.buttonReset.UpdateState();
		Click(panel.buttonReset);
		Yes();
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady));
		Assert.Equal(0, WorldData.talentTech.GetTech(VSTalentTechType.LightAttackAdd));
		Assert.Equal(1, (int)WorldData.talentTech.techPointLeft);
		Assert.Equal(0, WorldData.account.crystal);
		Assert.Matches("^0+$", Server("userData.allPull5")["talentTech"].str);
		Assert.Equal("0", Server("account.pull")["account"]["crystalStr"].str);
		Click(Label("Close"));
	}

	[Fact]
	public void UnitView_ShowsAUnitsPartsWithoutChangingIt()
	{
		// the unit every player starts with (DataCustomUnitList.Check at the first login)
		Assert.Equal(1, WorldData.customUnits.count);
		int id = WorldData.customUnits.unitIdList[0];
		ShowPage("UnitView", new object[] { WorldData.player, id });

		Assert.Equal(id, VSUnitViewUIEvent.curUnitId);
		CustomUnit unit = VSUnitViewUIEvent.player.sourceList.GetCustomUnit(id);
		Assert.Same(VSUnitViewPage.instance.nodeUnitModelShow, unit.transform.parent);
		Assert.Equal(new[] { "Human_Hull1", "Human_Module1" }, unit.allParts.Select(p => p.name).OrderBy(n => n));
		Assert.False(WorldData.customUnits.Get(id).dirty);
	}

	[Fact]
	public void UnitView_TheWeaponLayerShowsTheFireRangesUntilAnotherLayer()
	{
		int id = WorldData.customUnits.unitIdList[0];
		ShowPage("UnitView", new object[] { WorldData.player, id });
		CustomUnit unit = VSUnitViewUIEvent.player.sourceList.GetCustomUnit(id);
		VSUnitViewSlotRangeShowButton rangeButton = VSUnitViewPage.instance.buttonSlotRangeShow;

		Click(VSUnitViewPage.instance.GetComponentsInChildren<VSUnitViewSlotLayerButton>().Single(b => b.slotLayer == SlotLayer.Weapon));
		UnityPlayerLoop.RunFrame();
		Assert.True(rangeButton.showRange);
		Assert.True(rangeButton.imageHighlight.enabled);
		Assert.Equal(2, unit.GetComponentsInChildren<SlotRangeShow>().Length);
		Assert.All(unit.GetComponentsInChildren<SlotRangeShow>(), r => Assert.True(r.GetComponent<Renderer>().enabled));

		Click(VSUnitViewPage.instance.GetComponentsInChildren<VSUnitViewSlotLayerButton>().Single(b => b.slotLayer == SlotLayer.Defence));
		Assert.False(rangeButton.showRange);
		Assert.False(rangeButton.gameObject.activeSelf);
	}

	[Fact]
	public void UnitEditor_PartInASlotHullLevelUpStatPointsAndNameArePushedOnLeaving()
	{
		// the unit every player starts with is on the server and in the fleet
		int id = WorldData.customUnits.unitIdList[0];
		Assert.Equal(id, WorldData.fleetInUse.customUnits[0]);
		Assert.Equal(id, (int)Server("customUnits.pull")["customUnits"][0]["id"].n);
		GrantAtLevel2("{\"c\":\"Account\",\"n\":\"Money\",\"a\":5000}," + PartReward("Human_Armor1") + "," + PartReward("Human_WeaponLight1"));
		DataPart armor = WorldData.parts.GetSubData(PartSub.ArmorLeft, true).Single();
		DataPart gun = WorldData.parts.GetSubData(PartSub.WeaponLight, true).Single();

		ShowPage("UnitEditor", id);
		CustomUnit unit = WorldData.player.sourceList.GetCustomUnit(id);
		DataCustomUnit data = WorldData.customUnits.Get(id);

		// renamed (pushed at once); its name shows, with its hull's, and its characteristics
		Rename("Swift<1>");
		Assert.Equal("Swift1", unit.nickName);
		Assert.False(data.dirty);
		VSUnitEditorPage page = VSUnitEditorPage.instance;
		Assert.Equal("Swift1", page.GetComponentInChildren<AssembleUnitInfo_NickName>().GetComponent<Text>().text);
		Assert.NotEmpty(page.GetComponentInChildren<AssembleUnitInfo_UnitName>().GetComponent<Text>().text);
		Assert.NotEmpty(page.GetComponentsInChildren<AssembleUnitInfo_CharItem>());
		Assert.All(page.GetComponentsInChildren<AssembleUnitInfo_CharItem>(), c => Assert.NotEmpty(c.transform.Find("Value").GetComponent<Text>().text));
		NoKey(page.panelUnitName.transform);
		NoKey(page.panelUnitCharAll.transform);

		// the defence layer shows the power used and supplied: the armour dragged from the warehouse onto the hull's armour slot,
		// which lights up for it, uses some
		Layer(SlotLayer.Defence);
		int[] power = Power();
		Assert.True(power[1] > power[0]);
		Fit(PartButton(armor.id));
		Assert.Equal("Human_Armor1", PartButton(armor.id).imagePartIcon.sprite.name); // its slot shows the armour's own icon
		Assert.True(Power()[0] > power[0]);
		Assert.Equal(power[1], Power()[1]);
		Assert.Same(unit.armorLeft.GetComponent<Part>(), unit.allParts.Single(p => p.id == armor.id));
		Assert.Equal(id, armor.installOn);
		Assert.Contains(data.slots, s => s.name == "SlotArmorLeft" && s.id == armor.id);
		// dragged from its slot onto the warehouse it comes off the unit, and back on
		Drag(PartButton(armor.id), VSUnitEditorPage.instance.GetComponentInChildren<VSUnitEditorPartWarehouseDrop>());
		Assert.Equal(0, armor.installOn);
		Assert.DoesNotContain(unit.allParts, p => p.id == armor.id);
		Assert.Equal(power, Power());
		Fit(PartButton(armor.id));

		// the hull levelled up from its slot's info popup gives free stat points: one added, then ten at once
		DataPart hull = WorldData.parts.Get(data.rootId);
		Click(PartInfo(PartButton(hull.id))[0]);
		Assert.EndsWith(" " + WorldData.parts.count + "/" + WorldData.parts.capacity, VSUnitEditorPage.instance.GetComponentInChildren<VSUnitEditorPartWarehouseView>().textCapacity.text); // the warehouse's
		Assert.Equal(2, hull.level);
		Assert.Equal(2, unit.rootPart.level);
		Assert.Equal(12, unit.statPointGrowth.freeLeft);
		TapBeside();

		// the skill module layer shows the hull's slot, the weapon layer its two gun slots and their fire ranges: the gun dragged
		// onto the one that lights up for it
		Layer(SlotLayer.ModuleSkill);
		Assert.Single(VSUnitEditorPage.instance.GetComponentsInChildren<VSUnitEditorUnitSlot>());
		NoException(string.Empty, () =>
		{
			Layer(SlotLayer.Weapon);
			Second();
			Assert.Equal(2, VSUnitEditorPage.instance.GetComponentsInChildren<VSUnitEditorUnitSlot>().Length);
			Fit(PartButton(gun.id));
		});
		Assert.Contains(data.slots, s => s.name == "SlotWeaponLight" && s.id == gun.id);
		// the fire ranges' button tapped on and at once off again, as the ranges fade in: they fade out and stay hidden
		VSUnitEditorSlotRangeShowButton rangeButton = VSUnitEditorPage.instance.buttonSlotRangeShow;
		Assert.True(UnityPlayerLoop.RunUntil(() => !rangeButton.showRange, 5));
		Second();
		Click(rangeButton);
		UnityPlayerLoop.RunFrame();
		Click(rangeButton);
		UnityPlayerLoop.RunFrame();
		Second();
		Assert.Equal(2, unit.GetComponentsInChildren<SlotRangeShow>().Length);
		Assert.All(unit.GetComponentsInChildren<SlotRangeShow>(), r => Assert.False(r.GetComponent<Renderer>().enabled));

		Layer(SlotLayer.None);
		VSUnitEditorSPAdd10 add10 = VSUnitEditorPage.instance.GetComponentInChildren<VSUnitEditorSPAdd10>();
		if (add10.imageLight.enabled)
			Click(add10);
		Click(StatPointAdd(0));
		Click(add10);
		Assert.True(add10.imageLight.enabled);
		Click(StatPointAdd(0));
		Assert.Equal(11, data.spAdds[0].value);
		Assert.Equal(1, unit.statPointGrowth.freeLeft);

		// leaving the page pushes what changed
		Assert.True(data.dirty);
		LobbyPageManager.instance.Show("UnitView", string.Empty, new object[] { WorldData.player, id });
		Assert.True(UnityPlayerLoop.RunUntil(() => !VSUnitEditorPage.instance.gameObject.activeSelf, 1));
		Assert.False(data.dirty); // before the lobby's push every five seconds
		JSONObject server = Server("customUnits.pull")["customUnits"][0];
		Assert.Equal("Swift1", server["nickName"].str);
		Assert.Equal(11, (int)server["spAdds"][0].n);
		Assert.Contains(server["slots"].list, s => s["n"].str == "SlotArmorLeft" && (int)s["id"].n == armor.id);
		Assert.Equal(2, (int)Server("parts.pull")["parts"].list.First(p => (int)p["id"].n == hull.id)["l"].n);

		// the Unit View page it went to: its weapon layer shows the two gun slots, one holding the gun
		VSUnitViewPage.instance.GetComponentsInChildren<VSUnitViewSlotLayerButton>().Single(b => b.slotLayer == SlotLayer.Weapon).GetComponent<Button>().onClick.Invoke();
		Assert.Equal(new[] { gun.id }, VSUnitViewPage.instance.GetComponentsInChildren<VSUnitViewUnitSlot>().Select(s => s.partButton).Where(b => b.gameObject.activeSelf).Select(b => b.partData.id));
		Assert.Equal(2, VSUnitViewPage.instance.GetComponentsInChildren<VSUnitViewUnitSlot>().Length);
	}

	[Fact]
	public void PartWarehouse_FilterLevelUpSellAndAutoSellByQuality()
	{
		GrantAtLevel2("{\"c\":\"Account\",\"n\":\"Money\",\"a\":5000}," + PartReward("Human_Module1") + "," + PartReward("Human_Module1") + "," + PartReward("Human_Armor1", 1));

		// the warehouse holds the parts not installed on a unit, up to its capacity; filtered by kind
		Assert.Equal(3, WorldData.parts.count);
		Assert.Equal(100, WorldData.parts.capacity);
		DataPart armor = new PartViewFilter(PartRType.Armor).GetParts().Single();
		Assert.Equal(2, new PartViewFilter(PartSub.ModuleNormal).GetParts().Count);

		// levelled up, then sold for its price, from the unit editor's warehouse (its defence layer's parts)
		ShowPage("UnitEditor", WorldData.customUnits.unitIdList[0]);
		Layer(SlotLayer.Defence);
		int money = WorldData.account.money;
		int cost = armor.GetLevelUpMoneyCost(1);
		Click(PartInfo(PartButton(armor.id))[1]);
		Assert.Equal(2, armor.level);
		Assert.Equal(money - cost, WorldData.account.money);
		TapBeside();
		// a module's popup next shows none of the armour's main attributes (the rows it has not, hidden with their texts)
		Layer(SlotLayer.Module);
		PartInfo(PartButton(new PartViewFilter(PartSub.ModuleNormal).GetParts()[0].id));
		Assert.All(CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<PartMainAttrListPanel>().textMainAttrValue.Skip(1), t => Assert.False(t.gameObject.activeInHierarchy));
		TapBeside();
		Layer(SlotLayer.Defence);
		int price = ConfigPrice.GetPartSellMoney(armor);
		int armorId = armor.id;
		Click(PartInfo(PartButton(armor.id))[0]);
		Assert.Equal(money - cost + price, WorldData.account.money);
		Assert.Equal(2, WorldData.parts.count);

		ShowPage("PartShop");
		PartShopMainPanel shop = VSLobbyMain.instance.ui.pageManager.FindPage("PartShop").GetComponent<VSPartShopPage>().mainPanel;
		// auto-sell of the lowest quality needs a VIP level (its button stays off); the sale, as the button runs it,
		// takes every such part of the warehouse
		Assert.False(shop.buttonAutoSell0.interactable);
		int modulesPrice = new PartViewFilter(PartSub.ModuleNormal).GetParts().Sum(p => ConfigPrice.GetPartSellMoney(p));
		shop.OnClickAutoSell0(shop.buttonAutoSell0);
		Assert.Equal(0, WorldData.parts.count);
		Assert.Equal(money - cost + price + modulesPrice, WorldData.account.money);

		JSONObject parts = Server("parts.pull")["parts"];
		Assert.Equal(2, parts.Count); // the starting unit's hull and module
		Assert.DoesNotContain(parts.list, p => (int)p["id"].n == armorId);
		Assert.Equal(money - cost + price + modulesPrice, int.Parse(Server("account.pull")["account"]["moneyStr"].str));
	}

	[Fact]
	public void PartWarehouse_BatchSellSellsThePartsPickedInItsSelectWindow()
	{
		GrantAtLevel2(PartReward("Human_Module1") + "," + PartReward("Human_Armor1", 1));
		ShowPage("PartShop");
		int money = WorldData.account.money;
		Click(VSLobbyMain.instance.ui.pageManager.FindPage("PartShop").GetComponent<VSPartShopPage>().mainPanel.buttonBatchSell);
		UnityPlayerLoop.RunFrame();

		// the select window lists the warehouse's parts; one is picked, then sold with the window's "yes"
		PartWarehouseSelectMsgBox box = UnityEngine.Object.FindObjectOfType<PartWarehouseSelectMsgBox>();
		PartGridButton[] grids = box.partView.GetComponentsInChildren<PartGridButton>().Where(g => g.partData != null).ToArray();
		Assert.Equal(2, grids.Length);
		DataPart sold = grids[0].partData;
		Click(grids[0]);
		Click(box.partView.buttonYes);
		Assert.Equal(1, WorldData.parts.count);
		Assert.Equal(money + ConfigPrice.GetPartSellMoney(sold), WorldData.account.money);
		Assert.DoesNotContain(Server("parts.pull")["parts"].list, p => (int)p["id"].n == sold.id);
		Assert.Equal(WorldData.account.money, int.Parse(Server("account.pull")["account"]["moneyStr"].str));
	}

	[Fact]
	public void PartWarehouse_TheArmorysLabelOpensItsWindow_WhichListsFiltersAndSells()
	{
		GrantAtLevel2(PartReward("Human_Module1") + "," + PartReward("Human_Armor1", 1));
		ShowPage("PartShop");
		Click(Label("PartWarehouse"));
		PartWarehouseMsgBox box = UnityEngine.Object.FindObjectOfType<PartWarehouseMsgBox>();
		Func<PartGridButton[]> listed = () => box.partView.GetComponentsInChildren<PartGridButton>().Where(g => g.partData != null).ToArray();

		// it lists the heavy weapons (none), a filter button's tap that kind of parts, a second tap all of them
		Assert.Empty(listed());
		Button armor = box.partView.panelTypeFilter.GetComponentsInChildren<PartWarehousePartTypeFilterButton>().Single(f => f.type == PartRType.Armor).GetComponent<Button>();
		armor.onClick.Invoke();
		DataPart sold = Assert.Single(listed()).partData;
		Assert.Equal("Human_Armor1", sold.name);
		armor.onClick.Invoke();
		Assert.Equal(2, listed().Length);
		Assert.All(listed(), g => Assert.Equal(g.partData.name, g.imagePartIcon.sprite.name)); // each with its own icon

		// a tap on the armour shows its info popup, whose Sell button sells it
		int money = WorldData.account.money;
		Click(listed().Single(g => g.partData == sold));
		Click(CibaModalDialogManager.instance.panelMDShown.GetComponentsInChildren<PartInfoOperButton>()[0]);
		Assert.Equal(money + ConfigPrice.GetPartSellMoney(sold), WorldData.account.money);
		Assert.Equal("Human_Module1", Assert.Single(listed()).partData.name);
		Assert.DoesNotContain(Server("parts.pull")["parts"].list, p => (int)p["id"].n == sold.id);
		Click(Label("Close"));
	}

	[Fact]
	public void PartWarehouse_APartKeepsItsAffixesInACloneAndWhenThePartsComeBackFromTheServer()
	{
		// a hull of quality 4 at the highest item level, whose four affixes add to its base value
		Grant("{\"c\":\"Part\",\"pm\":\"Random\",\"n\":\"Human_Hull1\",\"q\":4,\"pc\":200}");
		DataPart hull = WorldData.parts.GetAllPartData(true).Single();
		Assert.Equal(4, hull.affixIds.Count);
		DataPart clone = hull.Clone();
		Assert.Equal(hull.baseValue, clone.baseValue);
		Assert.Equal(hull.score, clone.score);

		// the game's next start: the saved user logs in and pulls its parts
		GameClient.SignOut();
		GameClient.dataUser.Save();
		game.Boot();
		DataPart pulled = WorldData.parts.Get(hull.id);
		Assert.Equal(hull.affixIds, pulled.affixIds);
		Assert.Equal(hull.score, pulled.score);
	}

	// ---- rules ----------------------------------------------------------------------------------

	[Fact]
	public void Fleet_UnlockNeedsBlueprintsAndMoneyAndLevelUpTheBaseLevel()
	{
		ShowPage("Fleet");
		VS2FleetItemDragButton button = Listed(GenericType.Unit, "Human_Fighter");
		VS2GenericSource fighter = button.source;
		VS2GenericOperButton unlock = Popup(button)[0];
		Assert.False(unlock.interactable);
		Assert.Equal(CibaLocalization.GetScene("Msg", "NoEnoughBlueprint"), unlock.errorMsg);
		Grant("{\"c\":\"Blueprint\",\"n\":\"Human_Fighter\",\"a\":10}");
		unlock.UpdateState();
		Assert.Equal(CibaLocalization.GetScene("Msg", "NoEnoughMoney"), unlock.errorMsg);
		Click(unlock);
		Assert.False(WorldData.units.Get("Human_Fighter").isUnlock);

		// unlocked, the unit cannot pass the base's level (1)
		Grant("{\"c\":\"Account\",\"n\":\"Money\",\"a\":5000}");
		unlock.UpdateState();
		Click(unlock);
		Assert.Equal(1, fighter.level);
		VS2GenericOperButton levelUp = Popup(Listed(GenericType.Unit, "Human_Fighter"))[1];
		Assert.Equal(CibaLocalization.GetScene("Msg", "BaseLevelLimit"), levelUp.errorMsg);
		Click(levelUp);
		Assert.Equal(1, WorldData.units.Get("Human_Fighter").level);
		Assert.Equal(4000, WorldData.account.money);
		TapBeside();
	}

	[Fact]
	public void Drivers_SlotsNeedTheUnitsLevelAndCreatingNeedsItsPrice()
	{
		VS2GenericSource turret = Turret(1000);
		DataGenericUnitEx unit = WorldData.units.Get("Human_TurretNormal");
		Transform slots = VS2DriverListPanel.ShowSubWindow(turret).panelDrivers;
		VS2DriverSlot second = slots.GetChild(1).GetComponent<VS2DriverSlot>();
		second.OnPointerClick(null); // needs unit level 10
		VS2DriverSlot first = slots.GetChild(0).GetComponent<VS2DriverSlot>();
		first.OnPointerClick(null);
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady));
		first.OnPointerClick(null); // a driver costs 5000
		Assert.False(unit.IsDriverSlotUnLock(1));
		Assert.True(unit.IsDriverSlotUnLock(0));
		Assert.True(unit.IsDriverSlotEmpty(0));
		Assert.Null(UnityEngine.Object.FindObjectOfType<VS2DriverCreateWindow>());
		Assert.Equal(new[] { 1 }, ServerUnit("Human_TurretNormal")["sl"].list.Select(l => (int)l.n));
		Click(Label("Close"));
	}

	[Fact]
	public void UnitEditor_BadWordsAreNoNameAndTheStatPointResetCostsCrystal()
	{
		int id = WorldData.customUnits.unitIdList[0];
		GrantAtLevel2("{\"c\":\"Account\",\"n\":\"Money\",\"a\":5000}");
		ShowPage("UnitEditor", id);
		CustomUnit unit = WorldData.player.sourceList.GetCustomUnit(id);
		string name = unit.nickName;
		Rename("GM Swift");
		Assert.Equal(name, unit.nickName);

		Layer(SlotLayer.Defence);
		Click(PartInfo(PartButton(unit.rootPart.id))[1]);
		TapBeside();
		Layer(SlotLayer.None);
		Click(StatPointAdd(2));
		CibaNetButton reset = VSUnitEditorPage.instance.GetComponentInChildren<VSUnitEditorUnitMainSPResetButton>().GetComponent<CibaNetButton>();
		Assert.False(reset.interactable);
		Grant("{\"c\":\"Account\",\"n\":\"Crystal\",\"a\":50}");
		VSUnitEditorUIEvent.UnitRecalc();
		Click(reset);
		Yes();
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady));
		Assert.Equal(0, unit.statPointGrowth.freeUsed);
		Assert.Equal(0, WorldData.account.crystal);
		JSONObject server = Server("customUnits.pull")["customUnits"][0];
		Assert.All(server["spAdds"].list, sp => Assert.Equal(0, (int)sp.n));
		Assert.Equal("0", Server("account.pull")["account"]["crystalStr"].str);
	}

	[Fact]
	public void CustomUnits_AUnitWhoseHullIsGoneIsRemovedAndTheStarterGivenAgain()
	{
		int id = WorldData.customUnits.unitIdList[0];
		DataPart hull = WorldData.parts.Get(WorldData.customUnits.Get(id).rootId);
		// the hull gone (sold from another device), the next login's checks of the pulled lists
		dataAPI.GetMethod("Parts_Sell", new[] { typeof(DataPart), typeof(AccountChange) }).Invoke(null, new object[] { hull, new AccountChange(AccountType.Money, 0) });
		WorldData.parts.Check(WorldData.customUnits, true);
		WorldData.customUnits.Check(true);
		Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady));

		// the unit went and a new starter came with a new hull and module
		Assert.Equal(1, WorldData.customUnits.count);
		DataCustomUnit starter = WorldData.customUnits.Get(WorldData.customUnits.unitIdList[0]);
		Assert.Equal("Human_Hull1", WorldData.parts.Get(starter.rootId).name);
		Assert.Equal("Human_Module1", WorldData.parts.Get(starter.slots.Single().id).name);
		JSONObject server = Server("customUnits.pull")["customUnits"];
		Assert.Equal(1, server.Count);
		Assert.Equal(starter.rootId, (int)server[0]["rootId"].n);
		Assert.Equal(3, Server("parts.pull")["parts"].Count);
	}

	[Fact]
	public void PartWarehouse_LevelUpStopsAtTheBaseLevel()
	{
		Grant("{\"c\":\"Account\",\"n\":\"Money\",\"a\":5000}," + PartReward("Human_WeaponHeavy1"));
		DataPart weapon = new PartViewFilter(PartRType.WeaponHeavy).GetParts().Single();
		ShowPage("UnitEditor", WorldData.customUnits.unitIdList[0]);
		Layer(SlotLayer.Weapon);
		PartInfoOperButton levelUp = PartInfo(PartButton(weapon.id))[2];
		Assert.Equal(CibaLocalization.GetScene("Msg", "BaseLevelLimit"), levelUp.errorMsg);
		Click(levelUp);
		Assert.Equal(1, weapon.level);
		Assert.Equal(5000, WorldData.account.money);
		Assert.Equal(1, (int)Server("parts.pull")["parts"].list.First(p => (int)p["id"].n == weapon.id)["l"].n);
		TapBeside();
	}

	[Fact]
	public void Account_TheCrystalBalanceIsEnoughUpToTheCrystalHeld()
	{
		Grant("{\"c\":\"Account\",\"n\":\"Crystal\",\"a\":20}");
		Assert.True(WorldData.account.CheckBalance(AccountType.Crystal, 20));
		Assert.False(WorldData.account.CheckBalance(AccountType.Crystal, 21));
	}

	[Fact]
	public void UnitEditor_ARenameLeftUnchangedClosesTheFieldAndShowsTheNameAgain()
	{
		ShowPage("UnitEditor", WorldData.customUnits.unitIdList[0]);
		VSUnitEditorUnitRenameButton rename = VSUnitEditorPage.instance.GetComponentInChildren<VSUnitEditorUnitRenameButton>();
		Rename(WorldData.player.sourceList.GetCustomUnit(VSUnitEditorUIEvent.curUnitId).nickName);
		Second();
		Assert.False(rename.inputField.gameObject.activeSelf);
		Assert.True(rename.infoName.gameObject.activeSelf);
	}

	[Fact]
	public void PartWarehouse_BatchSellsPickAllSlidesItsLaterPageInFromTheRight()
	{
		GrantAtLevel2(string.Join(",", Enumerable.Repeat(PartReward("Human_Module1"), 31)));
		ShowPage("PartShop");
		Click(VSLobbyMain.instance.ui.pageManager.FindPage("PartShop").GetComponent<VSPartShopPage>().mainPanel.buttonBatchSell);
		UnityPlayerLoop.RunFrame();
		PartWarehouseView view = UnityEngine.Object.FindObjectOfType<PartWarehouseSelectMsgBox>().partView;
		float center = view.viewContent[0].localPosition.x;

		// "pick all" takes the last ten parts and turns to page 2, which comes in from the right as page 1 leaves left
		Click(view.buttonSelectAutoAll);
		UnityPlayerLoop.RunFrame();
		Assert.True(view.viewContent[1].localPosition.x > center && view.viewContent[0].localPosition.x < center);
	}
}
