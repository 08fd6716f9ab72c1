// Quests, mail, settlement and the planet book in the booted game (GameFixture): daily, major and
// random quests moved on by the game's own hooks (VSWorldData.On*, DataAPI requests) and claimed,
// mails the server stand-in holds (put there by a test-only message), the settlement's money over
// time and the book's localised text; each checked on the client and in a later pull from the server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using WelveNo;
using Xunit;
using static GameFixture;

[Collection(GameCollection.name)]
public class QuestTests : IDisposable
{
	readonly GameFixture game;

	public QuestTests(GameFixture game)
	{
		this.game = game;
	}

	public void Dispose()
	{
		// the tests after these find a new guest on the lobby's first page
		NewGuest();
	}

	// ---- helpers --------------------------------------------------------------------------------

	static readonly Type dataAPI = typeof(GameClient).Assembly.GetType("DataAPI");

	static CibaRequest Api(string name, params object[] args)
	{
		MethodInfo method = dataAPI.GetMethods().First(m => m.Name == name && m.GetParameters().Length == args.Length
			&& m.GetParameters().Zip(args, (p, a) => a == null || p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
		return (CibaRequest)method.Invoke(null, args);
	}

	/// <summary>A mission passed with that many stars (the request a won battle sends).</summary>
	static void Pass(int missionId, int star, int diffcult = 0)
	{
		Api("Mission_Complete", VSGameMode.Mission, missionId, diffcult, star, missionId.ToString(), null);
	}

	/// <summary>Logs a new guest in, as signing out and choosing "guest" does (VSFirstLoading's resets first).</summary>
	void NewGuest()
	{
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
		GameClient.SignOut();
		game.Boot();
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
	}

	/// <summary>Puts a mail into the user's mailbox on the server (a test-only message of the stand-in).</summary>
	static string PutMail(string title, string attachments)
	{
		JSONObject mail = new JSONObject("{\"title\":\"" + title + "\",\"text\":\"\",\"sender\":\"HQ\",\"attachments\":" + attachments + "}");
		return Server("test.mailAdd", "mail", mail)["mailId"].str;
	}

	/// <summary>Shows a lobby page (or, with show false, waits for it) and returns it once shown.</summary>
	static T ShowPage<T>(string name, bool show = true) where T : LobbyPagePanel
	{
		if (show)
			LobbyPageManager.instance.Show(name);
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == name, 5));
		return LobbyPageManager.instance.FindPage(name).GetComponent<T>();
	}

	static MailListPanel ShowMailPage(int count)
	{
		LobbyPageManager.instance.Show("Mail");
		MailListPanel list = LobbyPageManager.instance.FindPage("Mail").GetComponent<VSMailPage>().mainPanel.commonList;
		Assert.True(GameFixture.Until(() => LobbyPageManager.instance.curPage.name == "Mail"
			&& list.nodeList.childCount == count && list.buttonClaimAll.gameObject.activeSelf));
		return list;
	}

	static MailGridPanel Grid(MailListPanel list, string title)
	{
		return list.nodeList.GetComponentsInChildren<MailGridPanel>().First(g => g.dataMail.title == title);
	}

	/// <summary>Taps the mail's row; returns the mail window it opens, once shown.</summary>
	static VSMsgBoxMailInfo Open(MailListPanel list, string title)
	{
		MailGridPanel grid = Grid(list, title);
		grid.GetComponent<Button>().onClick.Invoke();
		Second();
		Assert.True(grid.dataMail.open);
		return VSLobbyMain.pageMDManager.panelMDShown.GetComponentInChildren<VSMsgBoxMailInfo>();
	}

	static JSONObject ById(JSONObject list, string key, string value)
	{
		return list.list.First(e => e[key].ToString().Trim('"') == value);
	}

	// ---- features -------------------------------------------------------------------------------

	[Fact]
	public void QuestPage_ShowsDailyMajorAndRandomQuests_ClaimButtonsPay_DailyChest()
	{
		NewGuest();
		// missions 1 to 4 passed (mission 3 with two stars), 30 fuel spent, three mission wins, base level 2:
		// a random quest is made (for mission 3's third star; up to mission 9 a player has one), the major quests and two daily ones done
		Pass(1, 3);
		Pass(2, 3);
		Pass(3, 2);
		Pass(4, 3);
		Api("PlayerInfo_FuelCost", 30);
		VSWorldData.OnGameWin(VSGameMode.Mission, 0, 1, 3, 3, new List<IReward>());
		Api("PlayerBase_ExpAdd", ConfigCommon._.PlayerBaseLevelExpRequire.GetInt(1));
		Second();
		DataRandomQuest star = VSWorldData.randomQuests.list.Single(q => q.isValid && q.info.quest == QuestType.Mission3Star);
		Pass(3, 3);
		VSWorldData.OnGameWin(VSGameMode.Mission, 0, 3, 3, 1, new List<IReward>());
		Assert.True(star.isComplete);
		InfoReward blueprints = star.info.rewards[2];
		int slot = star.id, starMoney = star.info.rewards[1].amount, blueprintAmount = blueprints.amount;
		string blueprintName = blueprints.name;

		// the page, as the menu's quest button and the side button open it
		UnityEngine.Object.FindObjectOfType<VSLobbyMenu>().buttonQuest.onClick.Invoke(); // the menu's quest button
		VSQuestPage page = ShowPage<VSQuestPage>("Quest", false);
		Func<VSQuestListPanel, VSQuestItemPanel[]> items = list => list.nodeList.GetComponentsInChildren<VSQuestItemPanel>();
		Func<VSQuestListPanel, QuestType, VSQuestItemPanel> item = (list, type) => items(list).Single(i => i.dataQuest.info.quest == type);
		Assert.Equal(QuestCategory.Normal, page.normalList.category);
		Assert.Equal(QuestCategory.Daily, page.dailyList.category);
		Assert.Equal(3, items(page.normalList).Length);
		Assert.Equal(3, items(page.dailyList).Length);
		VSQuestItemPanel mission = item(page.normalList, QuestType.Mission);
		Assert.Equal("通關 1-1 第一關", mission.textDesc.text);
		Assert.Equal("1/1", mission.textProgress.text);
		Assert.Equal(1000, mission.rewardList.grids.Single().reward.amount);
		Assert.Equal("達到基地等級 2", item(page.normalList, QuestType.PlayerBaseLevel).textDesc.text);
		VSQuestItemPanel fuel = item(page.dailyList, QuestType.FuelUse);
		Assert.Equal("消耗 30 燃料", fuel.textDesc.text);
		Assert.Equal("30/30", fuel.textProgress.text);
		Assert.Equal("FastFightToken", fuel.rewardList.grids.Single().reward.name);
		Assert.Equal(1, items(page.normalList).Count(i => i.dataQuest is DataRandomQuest));
		Assert.DoesNotContain(items(page.normalList).Concat(items(page.dailyList)), i => i.textDesc.text.Contains("%"));

		// a quest not done yet: its claim button is refused
		VSQuestItemPanel shop = item(page.dailyList, QuestType.ShopPurchase);
		Assert.Equal("0/1", shop.textProgress.text);
		Assert.False(shop.buttonClaim.interactable);
		shop.buttonClaim.onClick.Invoke();
		Assert.False(shop.dataQuest.claimed);
		Assert.Equal(3, items(page.dailyList).Length);

		// the major quests claimed move on along their chains; the random one claimed leaves its slot filled anew
		mission.buttonClaim.onClick.Invoke();
		Assert.Equal("1/1", item(page.normalList, QuestType.Mission).textProgress.text);
		Assert.Equal(2, item(page.normalList, QuestType.Mission).dataQuest.info.missionId);
		item(page.normalList, QuestType.PlayerBaseLevel).buttonClaim.onClick.Invoke();
		Assert.Equal("0/1", item(page.normalList, QuestType.PlayerBaseLevel).textProgress.text);
		items(page.normalList).Single(i => i.dataQuest == star).buttonClaim.onClick.Invoke();
		Assert.Equal(3, items(page.normalList).Length);
		Assert.DoesNotContain(items(page.normalList), i => i.dataQuest.info.quest == QuestType.Mission3Star);
		Assert.Equal(1, VSWorldData.randomQuests.validCount);
		Assert.Equal(1000 + 2000 + starMoney, VSWorldData.account.money);

		// two daily quests claimed: the chest for two opens once; the one for three waits
		item(page.dailyList, QuestType.AnyMissionBattleWin).buttonClaim.onClick.Invoke();
		item(page.dailyList, QuestType.FuelUse).buttonClaim.onClick.Invoke();
		Assert.Single(items(page.dailyList));
		Assert.Equal("已完成 2/2", page.dailyList.textChestProgress.text);
		Assert.True(page.dailyList.buttonChest.interactable);
		page.dailyList.buttonChest.onClick.Invoke();
		Assert.Equal(10, VSWorldData.account.crystal);
		Assert.Equal("已完成 2/3", page.dailyList.textChestProgress.text);
		Assert.False(page.dailyList.buttonChest.interactable);
		page.dailyList.buttonChest.onClick.Invoke();
		Assert.False(VSWorldData.dailyQuests.IsProgressRewardClaimed(1));

		JSONObject pull = Server("userData.allPull4");
		Assert.True(ById(pull["dailyQuests"], "id", "0")["c"].b);
		Assert.True(ById(pull["dailyQuests"], "id", "1")["c"].b);
		Assert.False(ById(pull["dailyQuests"], "id", "2")["c"].b);
		Assert.Equal("1,0", ById(pull["playerStates"], "n", DataDailyQuestList.stateDailyQuestProgressRewardClaim)["s"].str);
		Assert.Equal("0,2,1,0", ById(pull["playerStates"], "n", DataMajorQuestMission.stateMajorQuest)["s"].str);
		Assert.Equal("3,0,0", ById(pull["playerStates"], "n", DataMajorQuestBaseLevel.stateMajorQuest)["s"].str);
		JSONObject quest = ById(pull["randomQuests"], "id", slot.ToString());
		Assert.True(quest["v"].b);
		Assert.Equal(star.templateParam.templateId, (int)quest["tid"].n);
		Assert.Equal(2, (int)ById(pull["playerItems"], "n", "FastFightToken")["a"].n);
		Assert.Equal(blueprintAmount, (int)ById(Server("userData.allPull2")["genericUnits"], "n", blueprintName)["b"].n);
		JSONObject account = Server("account.pull")["account"];
		Assert.Equal((1000 + 2000 + starMoney + 2000).ToString(), account["moneyStr"].str);
		Assert.Equal("10", account["crystalStr"].str);
	}
	[Fact]
	public void Settlement_MoneyPerHourUpToItsCap_ShownPerMission_CollectAndCollectTwiceAfterVideo()
	{
		NewGuest();
		VSSettlementData settlement = VSWorldData.settlement;
		Pass(1, 3);
		Pass(2, 3);
		Second();
		Assert.True(settlement.settlements[0].isOn && settlement.settlements[1].isOn && !settlement.settlements[2].isOn);
		Assert.False(settlement.HasMoneyAmount());

		// two hours later: 100 and 120 an hour; the lobby, loaded again (as after a battle), shows the money due on its
		// settlement button (a turning to-do icon), whose tap opens the settlement page: each mission's row, collected
		settlement.lastMoneyAdd = settlement.lastMoneyAdd.AddHours(-2);
		Second();
		game.Boot();
		VSSettlementButton mark = UnityEngine.Object.FindObjectOfType<VSLobbyMenu>().buttonSettlement.GetComponent<VSSettlementButton>();
		UnityPlayerLoop.RunFrame();
		Assert.True(mark.goTodo.transform.GetChild(0).gameObject.activeSelf);
		mark.GetComponent<Button>().onClick.Invoke();
		VSSettlementPanel panel = ShowPage<VSSettlementPage>("Settlement", false).mainPanel;
		Func<int, string> amount = row => panel.nodeTable.Find("Record" + row + "/Amount").GetComponent<Text>().text;
		Assert.Equal(new[] { "200", "240", "" }, new[] { amount(1), amount(2), amount(3) });
		Assert.Equal(CibaLocalization.GetScene("VSLobby", "M1"), panel.nodeTable.Find("Record1/Name").GetComponent<Text>().text);
		Second();
		panel.buttonCollect.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(440, VSWorldData.account.money);
		Assert.Equal("0", amount(1));

		// a day later: the money stops at 8 hours' worth; after a video it is collected twice over
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
		settlement.lastMoneyAdd = settlement.lastMoneyAdd.AddHours(-24);
		Second();
		Assert.Equal(800, settlement.settlements[0].money);
		Assert.Equal(960, settlement.settlements[1].money);
		Assert.True(UnityPlayerLoop.RunUntil(() => panel.buttonCollect2.interactable, 1));
		panel.buttonCollect2.GetComponent<Button>().onClick.Invoke();
		Assert.True(GameFixture.Until(() => VSWorldData.account.money == 440 + 2 * 1760));
		// back on the world page, the mark is gone
		Label("GoBack").GetComponent<Button>().onClick.Invoke();
		ShowPage<VSWorldPage>("World", false);
		UnityPlayerLoop.RunFrame();
		Assert.False(mark.goTodo.transform.GetChild(0).gameObject.activeSelf);

		Assert.Equal("3960", Server("account.pull")["account"]["moneyStr"].str);
		VSSettlementData saved = CibaXmlSavingFile.LoadData<VSSettlementData>(VSSettlementData.filename);
		Assert.Equal(0, saved.settlements[0].money);
		Assert.Equal(settlement.lastMoneyAdd, saved.lastMoneyAdd);
	}

	[Fact]
	public void Book_TappedPlanetOfTheWorldMapShowsItsLocalisedText()
	{
		ShowPage<VSWorldPage>("World");
		PlantManager planet = UnityEngine.Object.FindObjectOfType<PlantManager>();
		PointerEventData tap = new PointerEventData(EventSystem.current) { position = new Vector2(5, 5), pressPosition = new Vector2(0, 0) };
		planet.OnPointerDown(tap);
		UnityPlayerLoop.RunFrames(3);
		planet.OnPointerUp(tap);

		BookMainPanel panel = ShowPage<VSBookPage>("Book", false).mainPanel;
		Assert.Equal("母星：艦隊出發的港口。", panel.text.text);
	}

	[Fact]
	public void Mail_OpenDelete_TwoMailsClaimedEachInItsWindow_NewMailCountFromHeart()
	{
		NewGuest();
		PutMail("Supplies", "[{\"c\":\"Account\",\"n\":\"Money\",\"a\":500},{\"c\":\"PlayerItem\",\"n\":\"FuelBox\",\"a\":1}]");
		PutMail("Bonus", "[{\"c\":\"Account\",\"n\":\"Crystal\",\"a\":7}," + PartReward("Human_Armor1", 3) + "]");
		PutMail("News", "[]");
		Heart();
		Assert.Equal(3, VSWorldData.heart.newMailCount);
		Assert.True(VSWorldData.HasNewMail());

		// the mail page lists them; a tap on the plain one opens it, its window deletes it
		MailListPanel list = ShowMailPage(3);
		VSMsgBoxMailInfo box = Open(list, "News");
		Assert.True(box.buttonDelete.gameObject.activeSelf);
		box.buttonDelete.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(2, VSWorldData.mails.list.Count);
		Second();

		// each mail with attachments opened in turn and claimed in its window, which then offers to delete it
		foreach (string title in new[] { "Supplies", "Bonus" })
		{
			box = Open(list, title);
			Assert.Equal(title, box.textTitle.text);
			Assert.True(box.buttonClaim.gameObject.activeSelf && !box.buttonDelete.gameObject.activeSelf);
			if (title == "Bonus") // the part's grid in the window shows the part's own quality
				Assert.Equal(Common.qualityColors[3], box.attachmensList.grids.Single(g => g.reward.clazz == RewardClazz.Part).imageQuality.color);
			box.buttonClaim.GetComponent<Button>().onClick.Invoke();
			Second();
			Assert.True(Grid(list, title).dataMail.claim);
			Assert.True(box.buttonDelete.gameObject.activeSelf && !box.buttonClaim.gameObject.activeSelf);
			CibaModalDialogBlockExit beside = box.GetComponent<CibaModalDialogBlockExit>();
			beside.OnPointerDown(new PointerEventData(EventSystem.current) { pointerCurrentRaycast = new RaycastResult { gameObject = beside.gameObject } }); // a tap beside it
			Assert.False(VSLobbyMain.pageMDManager.IsInShown("MessageBoxMailInfo"));
			Second();
		}
		Assert.Equal(500, VSWorldData.account.money);
		Assert.Equal(7, VSWorldData.account.crystal);
		Assert.Equal(1, VSWorldData.items.Get("FuelBox").amount);
		Assert.Equal(0, VSWorldData.heart.newMailCount);

		JSONObject mails = Server("mails.get")["mails"];
		Assert.Equal(2, mails.Count);
		Assert.True(mails.list.All(m => m["open"].b && m["claim"].b));
		JSONObject account = Server("account.pull")["account"];
		Assert.Equal("500", account["moneyStr"].str);
		Assert.Equal("7", account["crystalStr"].str);
		Assert.Equal(1, (int)ById(Server("userData.allPull4")["playerItems"], "n", "FuelBox")["a"].n);
		Heart();
		Assert.Equal(0, VSWorldData.heart.newMailCount);
	}

	// ---- rules ----------------------------------------------------------------------------------

	[Fact]
	public void DailyQuests_ProgressStopsAtTheCount_OnlyTheTargetCounts_ClaimWaits_NewDayResetsAll()
	{
		NewGuest();
		DataDailyQuestList daily = VSWorldData.dailyQuests;
		DataQuestBase fuel = daily.GetQuestList().First(q => q.info.quest == QuestType.FuelUse);
		DataQuestBase shop = daily.GetQuestList().First(q => q.info.quest == QuestType.ShopPurchase);
		List<IReward> rewards;
		Api("PlayerInfo_FuelCost", 20);
		Assert.Equal(20, fuel.progress);
		Assert.False(fuel.dtrl.Claim(out rewards));
		Api("PlayerInfo_FuelCost", 20);
		Assert.Equal(30, fuel.progress);
		VSWorldData.OnShopPurchase("Crystal");
		Assert.Equal(0, shop.progress);
		VSWorldData.OnShopPurchase("Money");
		Assert.True(fuel.dtrl.Claim(out rewards) && shop.dtrl.Claim(out rewards));
		Assert.True(daily.ProgressRewardClaim(0, out rewards));

		// the next day: progress, claims and the chest start over, on the server too
		VSWorldData.playerInfo.dailyQuestTime = VSWorldData.playerInfo.dailyQuestTime.AddDays(-1);
		Second();
		Assert.Equal(0, daily.completeCount);
		Assert.Equal(0, fuel.progress);
		Assert.False(daily.IsProgressRewardClaimed(0));
		Assert.Equal(CibaNetworkTime.time.Date, VSWorldData.playerInfo.dailyQuestTime);
		JSONObject pull = Server("userData.allPull4");
		Assert.All(pull["dailyQuests"].list, q => Assert.True(q["p"].n == 0 && !q["c"].b));
		Assert.Equal("0,0", ById(pull["playerStates"], "n", DataDailyQuestList.stateDailyQuestProgressRewardClaim)["s"].str);
		Assert.Equal(CibaDateTime.DateTimeToTimestamp(VSWorldData.playerInfo.dailyQuestTime),
			Server("userData.allPull1")["playerInfo"]["dailyQuestTS"].str);
	}

	[Fact]
	public void MajorQuests_ClaimWaitsForTheQuest_MissionChainEndsAfterTheLastMission()
	{
		NewGuest();
		DataMajorQuestMission mission = VSWorldData.normalQuests.majorMission;
		List<IReward> rewards;
		Assert.False(mission.dtrl.Claim(out rewards));
		VSWorldData.OnGameWin(VSGameMode.Pirate, 0, 0, 3, 1, new List<IReward>());
		Assert.False(mission.isComplete);

		// each mission passed completes its quest on the next lobby refresh; after mission 4 the chain ends
		for (int id = 1; id <= 4; id++)
		{
			Pass(id, 3);
			Second();
			Assert.True(mission.dtrl.Claim(out rewards), "mission " + id);
		}
		Second();
		Assert.True(mission.claimed);
		Assert.DoesNotContain(mission, VSWorldData.normalQuests.GetQuestList());
		Assert.Equal("0,4,1,1", ById(Server("userData.allPull4")["playerStates"], "n", DataMajorQuestMission.stateMajorQuest)["s"].str);
		Assert.Equal("20", Server("account.pull")["account"]["crystalStr"].str);
	}

	[Fact]
	public void RandomQuests_ReadBackFromTheServerAsMade_ClaimWaitsForTheQuest()
	{
		NewGuest();
		Pass(1, 3);
		Pass(2, 3);
		Pass(3, 2);
		Pass(4, 3);
		Second();
		JSONObject pulled = Server("userData.allPull4")["randomQuests"];
		Assert.Equal(1, VSWorldData.randomQuests.validCount); // up to mission 9 a player has one
		foreach (DataRandomQuest made in VSWorldData.randomQuests.list.Where(q => q.isValid))
		{
			DataRandomQuest back = new DataRandomQuest(ById(pulled, "id", made.id.ToString()));
			Assert.True(back.isValid);
			Assert.Equal(made.info.quest, back.info.quest);
			Assert.Equal(made.info.missionId, back.info.missionId);
			Assert.Equal(made.info.rewards.Select(r => r.name + r.amount), back.info.rewards.Select(r => r.name + r.amount));
			List<IReward> rewards;
			Assert.False(made.dtrl.Claim(out rewards));
		}
	}

	[Fact]
	public void Mail_DeleteAllKeepsUnclaimedAttachments_ButtonsRefuseWithNothingLeftToDo()
	{
		NewGuest();
		PutMail("Gift", "[{\"c\":\"Account\",\"n\":\"Money\",\"a\":100}]");
		PutMail("Note", "[]");
		MailListPanel list = ShowMailPage(2);
		list.buttonDeleteAll.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Gift", VSWorldData.mails.list.Single().title);
		Assert.False(list.buttonDeleteAll.interactable);
		list.buttonDeleteAll.GetComponent<Button>().onClick.Invoke();
		Assert.Single(VSWorldData.mails.list);

		list.buttonClaimAll.GetComponent<Button>().onClick.Invoke();
		Assert.False(list.buttonClaimAll.interactable);
		list.buttonClaimAll.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(100, VSWorldData.account.money);
		JSONObject mail = Server("mails.get")["mails"].list.Single();
		Assert.True(mail["claim"].b && mail["open"].b);
		Assert.Equal("100", Server("account.pull")["account"]["moneyStr"].str);
	}

	[Fact]
	public void Settlement_CollectRefusedUnderAnHoursMoney_NothingAccruesWhileACollectAwaitsItsReply()
	{
		NewGuest();
		VSSettlementData settlement = VSWorldData.settlement;
		Pass(1, 3);
		Second();
		VSSettlementPanel panel = ShowPage<VSSettlementPage>("Settlement").mainPanel;
		settlement.lastMoneyAdd = settlement.lastMoneyAdd.AddMinutes(-30);
		Second();
		Assert.Equal(50, settlement.settlements[0].money);
		panel.buttonCollect.UpdateState();
		Assert.False(panel.buttonCollect.interactable);
		panel.buttonCollect.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(50, settlement.settlements[0].money);

		settlement.lastMoneyAdd = settlement.lastMoneyAdd.AddMinutes(-30);
		Second();
		panel.buttonCollect.UpdateState();
		panel.buttonCollect.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(100, VSWorldData.account.money);
		settlement.lastMoneyAdd = settlement.lastMoneyAdd.AddHours(-2);
		settlement.Refresh();
		Assert.Equal(0, settlement.settlements[0].money);
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
		Second();
		Assert.Equal(200, settlement.settlements[0].money);
	}

	[Fact]
	public void Mail_AnExpiringMailsWindowTellsTheDaysLeft()
	{
		NewGuest();
		long now = DateTimeOffset.Now.ToUnixTimeMilliseconds(), day = 86400000;
		Server("test.mailAdd", "mail", new JSONObject("{\"title\":\"Old\",\"text\":\"\",\"sendTimeTS\":\"" + (now - 5 * day) + "\",\"expirationTimeTS\":\""
			+ (now + day * 5 / 2) + "\",\"attachments\":[{\"c\":\"Account\",\"n\":\"Money\",\"a\":1}]}"));
		Heart();
		Assert.Equal("2 天後到期", Open(ShowMailPage(1), "Old").textDeleteDay.text);
	}
}
