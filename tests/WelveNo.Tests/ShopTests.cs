// Shop, cruise shop, chests, items, ads, analytics and the VIP contract in the booted game
// (GameFixture), through the game's own UI classes (shop item panels as the shop page makes them,
// the item page, the chest window) and checked on the client and in a later pull from the server
// stand-in, which grants nothing: what a player owns comes from staff mails (a test-only message
// of the stand-in) and from the changes the client computed. Billing (the channel's IAPAndroidDefault,
// over the billing plug-in's stand-in) answers every purchase unpaid: only a test may say "paid". Analytics events are seen by a recording bridge joined to the game's bridges.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelveNo;
using Xunit;
using static GameFixture;

[Collection(GameCollection.name)]
public class ShopTests : IDisposable
{
	readonly GameFixture game;

	public ShopTests(GameFixture game)
	{
		this.game = game;
	}

	public void Dispose()
	{
		if (SceneManager.GetActiveScene().name != "VSLobby")
			game.Boot();
	}

	// ---- helpers --------------------------------------------------------------------------------

	static readonly Type dataAPI = typeof(GameClient).Assembly.GetType("DataAPI");

	static CibaRequest Api(string name, params object[] args)
	{
		return (CibaRequest)dataAPI.GetMethod(name, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);
	}

	void NewGuest()
	{
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
		GameClient.SignOut();
		game.Boot();
	}

	static string ServerAccount(string type)
	{
		return Server("account.pull")["account"][type + "Str"].str;
	}

	static int ServerItem(string name)
	{
		JSONObject item = Server("userData.allPull4")["playerItems"].list.FirstOrDefault(i => i["n"].str == name);
		return item == null ? 0 : (int)item["a"].n;
	}

	/// <summary>A staff mail with these attachments ("class name amount" each), claimed.</summary>
	static void Receive(params string[] attachments)
	{
		string list = string.Join(",", attachments.Select(a => a.Split(' ')).Select(a => "{\"c\":\"" + a[0] + "\",\"n\":\"" + a[1] + "\",\"a\":" + a[2] + "}"));
		Server("test.mailAdd", "mail", new JSONObject("{\"title\":\"Staff\",\"text\":\"\",\"attachments\":[" + list + "]}"));
		CibaRequest get = VSWorldData.MailGet();
		Assert.True(GameFixture.Until(() => get.isRsp));
		Api("Mail_ClaimAll");
		Server("common.heart");
	}

	static Shop Product(string name)
	{
		return ShopMain.shopList.Concat(ShopMain.shopCruiseList).First(s => s.infoShopProduct.name == name);
	}

	/// <summary>The product's purchase record on the client (as ShopRecordController names it).</summary>
	static DataShopRecord Record(string name)
	{
		return VSWorldData.shopRecords.Get(Product(name).infoShopProduct.shopMainTypeName + "." + name, false, -1);
	}

	/// <summary>Opens the shop page that sells the product and taps the toggle of its column (showColumn): the product's item.</summary>
	static VSShopItemPanel ShopItem(string name)
	{
		Shop shop = Product(name);
		string page = ShopMain.shopCruiseList.Contains(shop) ? "ShopCruise" : "Shop";
		LobbyPageManager.instance.Show(page);
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == page, 5));
		CibaMultiPageFrame main = LobbyPageManager.instance.curPage.GetComponentInChildren<CibaMultiPageFrame>();
		VSShopItemPanel item = null;
		Assert.True(UnityPlayerLoop.RunUntil(() => (item = main.GetComponentsInChildren<VSShopItemPanel>(true).SingleOrDefault(p => p.shop == shop)) != null, 1));
		main.toggle[Array.FindIndex(main.panelSub, c => c.name == shop.infoShopProduct.showColumn)].isOn = true;
		Assert.True(UnityPlayerLoop.RunUntil(() => item.gameObject.activeInHierarchy, 1));
		return item;
	}

	/// <summary>Taps the buy button of the product's item on its shop page and confirms the purchase.</summary>
	static void Buy(string name)
	{
		VSShopItemPanel item = ShopItem(name);
		Click(item.buttonBuy);
		if (item.shop.infoShopProduct.showConfirmBox)
		{
			UnityPlayerLoop.RunFrame();
			Click(CibaModalDialogManager.instance.panelMDShown.GetComponentsInChildren<CibaModalDialogButton>().Single(b => b.mb == ModalDialogExitCode.Yes));
		}
	}

	static void Click(Component button)
	{
		button.GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>A message of the shop's texts.</summary>
	static string ShopText(string key)
	{
		return CibaLocalization.Get(LocalizationType.Config, "Default", key);
	}

	/// <summary>An analytics bridge that keeps the events it is sent, joined to the game's bridges while a test runs.</summary>
	sealed class Recorder : CibaAnalyticsBase, IDisposable
	{
		public readonly List<string> events = new List<string>();
		readonly List<ICibaAnalytics> bridges = (List<ICibaAnalytics>)typeof(CibaAppTool).GetField("_analyticsList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

		public Recorder()
		{
			bridges.Add(this);
		}

		public override void Event(CibaAnalyticsServerInterface type, int valueInt, string valueStr = "", float valueFloat = 0f, Dictionary<string, string> paramsDict = null)
		{
			events.Add(type + " " + valueInt + " " + valueStr);
		}

		public void Dispose()
		{
			bridges.Remove(this);
		}
	}

	/// <summary>The chest window, once the chest has opened (then closed).</summary>
	static VSChestPanel Chest()
	{
		VSChestPanel chest = VSLobbyMain.pageMDManager.panelMDShown.GetComponentInChildren<VSChestPanel>();
		Assert.True(GameFixture.Until(() => chest.blockExit.enabled));
		UnityPlayerLoop.RunFrame();
		chest.blockExit.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current)
			{ pointerCurrentRaycast = new UnityEngine.EventSystems.RaycastResult { gameObject = chest.blockExit.gameObject } }); // a tap on it
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxChest"));
		return chest;
	}

	/// <summary>The grid of the reward a single spin stopped on (put last on the wheel).</summary>
	static VSChestItem Spun()
	{
		return Chest().panelSingleSpin.randomGridNode.GetChild(VSChestPanel.spinItemCount - 1).GetComponent<VSChestItem>();
	}

	// ---- features -------------------------------------------------------------------------------

	[Fact]
	public void Shop_BuysWithGameCurrency()
	{
		NewGuest();
		Receive("Account Money 3000");
		Buy("FastFightToken1");

		Assert.Equal(1000, VSWorldData.account.money);
		Assert.Equal(1, VSWorldData.items["FastFightToken"]);
		Assert.Equal("1000", ServerAccount("money"));
		Assert.Equal(1, ServerItem("FastFightToken"));
		Assert.Equal(CibaDateTime.DateTimeToDateString(CibaNetworkTime.time.Date) + ",1", Record("FastFightToken1").data);
	}

	[Fact]
	public void Shop_BillingOrderIsServerValidated_AndPaidOnlyByTheStore()
	{
		NewGuest();
		string err;
		Shop gift = Product("Gift1");
		Assert.False(gift.PurchaseCheck(out err));
		Assert.Equal(ShopText("NoRegisterUser"), err);
		CibaRequest register = UserAPI.Register("Buyer", string.Empty, "buyer" + GameClient.dataUser.id + "@example.com", "secret");
		Assert.True(GameFixture.Until(() => register.isRsp) && GameClient.dataUser.isRegister);

		using (Recorder analytics = new Recorder())
		{
			// the server makes the order and names the store's product; while billing is asked, the shop is locked
			Buy("Gift1");
			Assert.True(GameFixture.Until(() => analytics.events.Contains("Event_PurchaseRequest 1 welveno.gift1")));
			Assert.True(Shop.inIAP);
			Assert.False(Product("Contract1").PurchaseCheck(out err));
			Assert.Equal(ShopText("InPurchasing"), err);

			// the store answers "not paid": the order is closed unpaid and nothing is given
			Assert.True(GameFixture.Until(() => !Shop.inIAP));
			Assert.DoesNotContain("Event_PurchaseSuccess 1 welveno.gift1", analytics.events);
			Assert.True(gift.PurchaseCheck(out err), err);

			// paid (said here by the test alone): the order is finished on the server, which alone would give
			// the crystals (the stand-in gives nothing); the client keeps the gift's one purchase
			AndroidJavaObject.storePaid = id => true;
			try
			{
				Buy("Gift1");
				Assert.True(GameFixture.Until(() => analytics.events.Count(e => e == "Event_PurchaseRequest 1 welveno.gift1") == 2));
				Assert.True(GameFixture.Until(() => !Shop.inIAP));
			}
			finally
			{
				AndroidJavaObject.storePaid = id => false;
			}
			Assert.Contains("Event_PurchaseSuccess 1 welveno.gift1", analytics.events);
		}
		Assert.False(gift.IsShow());
		Assert.False(gift.PurchaseCheck(out err));
		Assert.Equal(0, VSWorldData.account.crystal);
		Assert.Equal("0", ServerAccount("crystal"));
		Assert.Equal("1", Server("userData.allPull4")["shopRecords"].list.First(r => r["id"].n == 1)["d"].str);
	}

	[Fact]
	public void Shop_AnUnpaidConsumableIsToldAndFreesTheShop()
	{
		NewGuest();
		CibaRequest register = UserAPI.Register("Buyer", string.Empty, "buyer" + GameClient.dataUser.id + "@example.com", "secret");
		Assert.True(GameFixture.Until(() => register.isRsp) && GameClient.dataUser.isRegister);

		// the real-money products show their prices with the currency's symbol
		foreach (var (name, price) in new[] { ("Crystal1", "$0.99"), ("Gift1", "$4.99"), ("Contract1", "$9.99") })
		{
			VSShopItemPanel item = ShopItem(name);
			Assert.True(item.textPrice.gameObject.activeInHierarchy);
			Assert.Equal(price, item.textPrice.text);
			NoKey(item);
		}

		// the crystals are a consumable: the store's "not paid" comes as a failed consume, which is told
		Buy("Crystal1");
		Assert.True(Shop.inIAP);
		Assert.True(GameFixture.Until(() => CibaModalDialogManager.IsWindowInShown("MessageBoxOK")));
		CibaMessageBox told = CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<CibaMessageBox>();
		Assert.Equal(ShopText("IAPPurchasePayFail"), told.textMessage.text);
		UnityPlayerLoop.RunFrame();
		Click(told.GetComponentInChildren<CibaModalDialogButton>()); // its OK
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxOK"));
		string err;
		Assert.False(Shop.inIAP);
		Assert.True(Product("Gift1").PurchaseCheck(out err), err);
	}

	[Fact]
	public void CruiseShop_BuysWithProductPoints()
	{
		NewGuest();
		Receive("Account ProductPoint 150");
		LobbyPageManager.instance.Show("ShopCruise"); // as the Base page's shop icon does (LobbyTests)
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "ShopCruise", 5));
		Assert.Contains(ShopMain.shopCruiseList, s => s.infoShopProduct.name == "CruiseMoney1");

		Buy("CruiseMoney1");
		Assert.Equal(50, VSWorldData.account.productPoint);
		Assert.Equal(5000, VSWorldData.account.money);
		Assert.Equal("50", ServerAccount("productPoint"));
		Assert.Equal("5000", ServerAccount("money"));
	}

	[Fact]
	public void Chests_RolledOnTheClient_SpunAndStored()
	{
		NewGuest();
		Receive("Account Crystal 300", "PlayerItem EpicBlueprintChestKey 1");
		List<IReward> won = new List<IReward>();

		// a single spin stops on the reward that was sent
		Buy("Chest_Blueprint");
		VSChestPanel chest = Chest();
		VSChestItem stop = chest.panelSingleSpin.randomGridNode.GetChild(VSChestPanel.spinItemCount - 1).GetComponent<VSChestItem>();
		Assert.Equal(stop.desc, chest.panelSingleSpin.textTtemDesc.text);
		won.Add(stop.reward);
		// ten at once
		Buy("Chest_Blueprint10");
		won.AddRange(Chest().panelDraw10.gridNode.GetComponentsInChildren<VSChestItem>(true).Select(i => i.reward));
		Assert.Equal(11, won.Count);
		// the epic chest takes its key and gives radiant blueprints
		Buy("Chest_EpicBlueprint");
		IReward epic = Spun().reward;
		Assert.Equal("Human_BattleShip", epic.name);
		Assert.InRange(epic.amount, 10, 20);
		won.Add(epic);
		// the free chest (a video), once one has come back since the last (four hours)
		Record("Chest_Free").data = CibaDateTime.DateTimeToString(CibaNetworkTime.time.AddHours(-5)) + ",0";
		Assert.True(UnityPlayerLoop.RunUntil(() => Product("Chest_Free").GetCornerMark() == "1/1", 2));
		Buy("Chest_Free");
		won.Add(Spun().reward);
		Assert.Equal("0/1", Product("Chest_Free").GetCornerMark());
		Assert.True(UnityPlayerLoop.RunUntil(() => !Shop.inIAP, 10));

		Assert.Equal(0, VSWorldData.account.crystal);
		Assert.Equal(0, VSWorldData.items["EpicBlueprintChestKey"]);
		Assert.Equal(won.Where(r => r.clazz == RewardClazz.Account).Sum(r => r.amount), VSWorldData.account.money);
		JSONObject units = Server("userData.allPull2")["genericUnits"];
		foreach (var unit in won.Where(r => r.clazz == RewardClazz.Blueprint).GroupBy(r => r.name))
		{
			Assert.Equal(unit.Sum(r => r.amount), VSWorldData.units.Get(unit.Key).blueprint);
			Assert.Equal(unit.Sum(r => r.amount), (int)units.list.First(u => u["n"].str == unit.Key)["b"].n);
		}
		Assert.Equal(VSWorldData.account.money.ToString(), ServerAccount("money"));
		Assert.Equal("0", ServerAccount("crystal"));
		Assert.Equal(0, ServerItem("EpicBlueprintChestKey"));
	}

	[Fact]
	public void Items_UsedFromTheItemPage()
	{
		NewGuest();
		Receive("PlayerItem FuelBox 20", "PlayerItem MoneyToken 2", "PlayerItem BlueprintChest 1", "PlayerItem PartChest 1");
		Api("PlayerInfo_FuelCost", 12);
		LobbyPageManager.instance.Show("Item");
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Item", 5));
		Func<string, ItemInfoPanel> item = name => LobbyPageManager.instance.FindPage("Item").GetComponent<VSItemPage>().mainPanel.commonList.nodeList
			.GetComponentsInChildren<ItemInfoPanel>().First(p => p.textName.text == CibaLocalization.Get("PlayerItem", name));

		Click(item("FuelBox").buttonUse);
		Click(item("MoneyToken").buttonUse);
		Assert.Equal(100, VSWorldData.playerInfo.fuel);
		Assert.Equal(8, VSWorldData.items["FuelBox"]);
		Assert.Equal(ConfigMisc._.MoneyTokenAmount.value, VSWorldData.account.money);
		Assert.Equal(1, VSWorldData.items["MoneyToken"]);
		Assert.Equal(8, ServerItem("FuelBox"));
		Assert.Equal(1, ServerItem("MoneyToken"));
		Assert.Equal(100, (int)Server("userData.allPull1")["playerInfo"]["fuel"].n);
		Assert.Equal(VSWorldData.account.money.ToString(), ServerAccount("money"));

		// the chest counters are used by Lua: each opens the shop at its chest
		Click(item("BlueprintChest").buttonUse);
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Shop", 5));
		LobbyPageManager.instance.Show("Item");
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Item", 5));
		Click(item("PartChest").buttonUse);
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Shop", 5));
	}

	[Fact]
	public void EpicPartChest_TheKeyUsedFromTheItemPageOpensItForAnEpicPartWithItsAffixes()
	{
		NewGuest();
		Receive("PlayerItem EpicPartChestKey 1");
		LobbyPageManager.instance.Show("Item");
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Item", 5));
		ItemInfoPanel key = LobbyPageManager.instance.FindPage("Item").GetComponent<VSItemPage>().mainPanel.commonList.nodeList
			.GetComponentsInChildren<ItemInfoPanel>().First(p => p.textName.text == CibaLocalization.Get("PlayerItem", "EpicPartChestKey"));
		Click(key.buttonUse);
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Shop", 5));

		Buy("Chest_EpicPart");
		VSChestItem spun = Spun();
		IReward part = spun.reward;
		Assert.Equal(RewardClazz.Part, part.clazz);
		Assert.Equal(part.name, spun.imageIcon.sprite.name); // its grid shows the part's own icon
		Assert.True(UnityPlayerLoop.RunUntil(() => !GameClient.ANRequestManager.inBusy, 10));
		DataPart won = VSWorldData.parts.GetAllPartData(true).Single();
		Assert.Equal(4, won.quality);
		Assert.Equal(ConfigPartQuality.Get_AffixCountPre(won.sub, 4) + ConfigPartQuality.Get_AffixCountPost(won.sub, 4)
			+ ConfigPartQuality.Get_AffixCountRandom(won.sub, 4), won.affixIds.Count);
		Assert.Equal(0, VSWorldData.items["EpicPartChestKey"]);
		Assert.Equal(0, ServerItem("EpicPartChestKey"));
		Assert.Contains(Server("parts.pull")["parts"].list, p => (int)p["id"].n == won.id);
	}

	[Fact]
	public void Ads_RewardedVideoPaysForAVideoProduct()
	{
		NewGuest();
		using (Recorder analytics = new Recorder())
		{
			Buy("FuelBox1");
			Assert.Equal(new[] { "Event_Ads_RewardedVideo_Request 0 ", "Event_Ads_RewardedVideo_Show 0 AdMob", "Event_Ads_RewardedVideo_VideoReward 0 AdMob" }, analytics.events);
		}
		Assert.Equal(1, VSWorldData.items["FuelBox"]);
		Assert.Equal(1, ServerItem("FuelBox"));
		Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
		Assert.True(UnityPlayerLoop.RunUntil(() => !Shop.inIAP, 10));
	}

	[Fact]
	public void Contract_GivesItsBenefitsUntilItEndsByNetworkTime()
	{
		NewGuest();
		DataTopUp topUp = VSWorldData.topUp;
		int capacity = VSWorldData.totalPartCapacity;
		string err;

		// the shop shows the contract with its state and top-up progress, as the server's topUp has them: not signed
		VSShopItemContract contract = ShopItem("Contract1").GetComponent<VSShopItemContract>();
		Assert.True(GameFixture.Until(() => contract.textState.text == CibaLocalization.Get(LocalizationType.Config, "Contract", "State_NoSign")));
		Assert.Contains("0/" + ConfigTopUp._.Contract1PointRequire.value, contract.textTopPointProgress.text);

		// as the server's topUp reads once a contract is signed (it ends in two seconds)
		topUp.contract1 = true;
		topUp.contract1CanSign = false;
		topUp.contract1End = CibaNetworkTime.time.AddSeconds(2);
		Assert.Equal(capacity + ConfigMisc._.PartCapacityContract1Add.value, VSWorldData.totalPartCapacity);
		Assert.False(Product("Contract1").refreshController.IsReady(out err));
		Assert.Equal(ShopText("Bought"), err);
		// no ads: the video product is given at once
		using (Recorder analytics = new Recorder())
		{
			Buy("FuelBox1");
			Assert.Empty(analytics.events);
		}
		Assert.Equal(1, VSWorldData.items["FuelBox"]);
		Assert.False(Shop.inIAP);

		// the lobby's clock ends it; it can be signed again
		Assert.True(GameFixture.Until(() => !topUp.contract1, 5));
		Assert.True(topUp.contract1CanSign);
		Assert.Equal(capacity, VSWorldData.totalPartCapacity);
		Assert.True(Product("Contract1").refreshController.IsReady(out err));
	}

	[Fact]
	public void Analytics_ABattleGivenUpReportsItsLevelAndInterstitial()
	{
		NewGuest();
		// a fleet to fight with: blueprints and money mailed, the units unlocked and chosen
		string[] fleet = { "Human_Bomber", "Human_Medic", "Human_BattleShip", "BaseLaser", "Human_TurretNormal" };
		Receive(fleet.Select(n => "Blueprint " + n + " 20").Append("Account Money 7000").ToArray());
		foreach (string name in fleet)
		{
			Assert.True(GameFixture.Until(() => GameClient.ANRequestManager.isReady));
			InfoGenericUnitResearch research = InfoGenericUnitResearch.researchDict[name];
			Api("GenericUnits_Unlock", name, research.unlockCount, new AccountChange(AccountType.Money, research.cost));
		}
		for (int i = 0; i < 3; i++)
			WorldData.fleetInUse.SetUnitInUse(fleet[i], i);
		WorldData.fleetInUse.SetSkillInUse(fleet[3]);
		WorldData.fleetInUse.SetTurretInUse(fleet[4]);
		WorldData.fleetInUse.LazyPush();
		Server("userData.allPull2");

		// a pirate battle given up: its level start and fail, and an interstitial ad on the way out
		using (Recorder analytics = new Recorder())
		{
			VSLobbyMain.instance.EnterBattle(new BattleEnterInfo { mode = VSGameMode.Pirate, id = VSWorldData.playerBase.level });
			Assert.True(GameFixture.Until(() => SceneManager.GetActiveScene().name == "VSBattle" && VS2BattleMain.instance != null && VS2BattleMain.instance.initBattleOK, 20), GameClient.errorMsg);
			VS2BattleMain.instance.BattleQuit();
			UnityPlayerLoop.RunFrame();
			Click(UnityEngine.Object.FindObjectOfType<VSMsgBoxPause>().quitButton);
			Assert.True(GameFixture.Until(() => SceneManager.GetActiveScene().name == "VSLobby"));
			Assert.Equal(new[] { "Event_LevelStart 0 Pirate", "Event_Ads_Interstitial_Request 0 ", "Event_Ads_Interstitial_Show 0 AdMob", "Event_LevelFail 0 Pirate" }, analytics.events);
		}
	}

	// ---- rules ----------------------------------------------------------------------------------

	[Fact]
	public void Shop_RefusesWithoutBalance_AndOverTheDailyLimitUntilTheNextDay()
	{
		NewGuest();
		string err;
		Shop token = Product("FastFightToken1");
		Assert.False(token.PurchaseCheck(out err));
		Assert.Equal(token.gameCost.balanceNoEnoughMsg, err);

		Receive("Account Money 12000");
		for (int i = 0; i < 5; i++)
		{
			Assert.True(token.PurchaseCheck(out err), err);
			token.Purchase();
		}
		Assert.False(token.PurchaseCheck(out err));
		Assert.Equal(ShopText("DailyLimit_Error"), err);

		// the count is kept by day: bought yesterday, today counts from 0
		DataShopRecord record = Record("FastFightToken1");
		string today = CibaDateTime.DateTimeToDateString(CibaNetworkTime.time.Date);
		record.data = CibaDateTime.DateTimeToDateString(CibaNetworkTime.time.Date.AddDays(-1)) + ",5";
		token.OnTimeUpdate(CibaNetworkTime.time);
		Assert.Equal(today + ",0", record.data);
		Assert.True(token.PurchaseCheck(out err), err);
		Assert.Equal("2000", ServerAccount("money"));
		Assert.Equal(5, ServerItem("FastFightToken"));
	}

	[Fact]
	public void FreeChest_CountRecoversOverTimeUpToItsMax_MoreWithTheContract_NoneWithFullParts()
	{
		NewGuest();
		string err;
		Shop free = Product("Chest_Free");
		Assert.False(free.PurchaseCheck(out err));
		Assert.Equal(ShopText("CountRecover_Error"), err);

		// nine hours since the last one: one every four hours, one kept at most (three with the contract)
		DataShopRecord record = Record("Chest_Free");
		string nineHoursAgo = CibaDateTime.DateTimeToString(CibaNetworkTime.time.AddHours(-9)) + ",0";
		record.data = nineHoursAgo;
		free.OnTimeUpdate(CibaNetworkTime.time);
		Assert.Equal("1/1", free.GetCornerMark());
		Assert.True(free.PurchaseCheck(out err), err);
		VSWorldData.topUp.contract1 = true;
		record.data = nineHoursAgo;
		free.OnTimeUpdate(CibaNetworkTime.time);
		Assert.Equal("2/3", free.GetCornerMark());
		VSWorldData.topUp.contract1 = false;

		// no room for parts: no chest
		int capacity = VSWorldData.playerInfo.partCapacity;
		VSWorldData.playerInfo.partCapacity = 0;
		Assert.False(free.PurchaseCheck(out err));
		Assert.Equal(CibaLocalization.GetScene("Msg", "PartCapacityLimit"), err);
		VSWorldData.playerInfo.partCapacity = capacity;
	}

	[Fact]
	public void Items_UseChecks_AndMoneyOverTheLimitTurnsIntoTokens()
	{
		NewGuest();
		int limit = ConfigMisc._.MoneyTokenTurnLimit.value;
		Receive("PlayerItem FuelBox 1", "PlayerItem MoneyToken 1", "Account Money " + (limit + 1500));
		LobbyPageManager.instance.Show("Item");
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Item", 5));
		Func<string, CibaNetButton> use = name => LobbyPageManager.instance.FindPage("Item").GetComponent<VSItemPage>().mainPanel.commonList.nodeList
			.GetComponentsInChildren<ItemInfoPanel>().First(p => p.textName.text == CibaLocalization.Get("PlayerItem", name)).buttonUse;
		CibaNetButton button = use("FuelBox"); // the fuel is full
		Assert.False(button.interactable);
		Assert.Equal(CibaLocalization.FormatSceneType("Msg", "MaxLimitFuel"), button.errorMsg);
		button = use("MoneyToken");
		Assert.False(button.interactable);
		Assert.Equal(CibaLocalization.FormatSceneType("Msg", "TurnMoneyTokenLimit"), button.errorMsg);
		// as the lobby does when it starts: the money over the limit becomes tokens (rounded up)
		PlayerItemUse_MoneyToken.CheckMoneyLimit();
		Assert.True(GameFixture.Until(() => CibaModalDialogManager.IsWindowInShown("MessageBoxOKBig")));
		CibaMessageBox told = CibaModalDialogManager.instance.panelMDShown.GetComponentInChildren<CibaMessageBox>();
		Assert.Equal(CibaLocalization.GetUI("MoneyLimitMsg"), told.textMessage.text);
		UnityPlayerLoop.RunFrame();
		Click(told.GetComponentInChildren<CibaModalDialogButton>()); // its OK
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxOKBig"));
		Assert.Equal(limit - 500, VSWorldData.account.money);
		Assert.Equal(3, VSWorldData.items["MoneyToken"]);
		button.UpdateState();
		Assert.True(button.interactable);
		Assert.Equal((limit - 500).ToString(), ServerAccount("money"));
		Assert.Equal(3, ServerItem("MoneyToken"));
	}
}
