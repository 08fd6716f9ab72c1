// Lobby: the first screen's login (guest, register, sign in; a user error from the server deletes
// the local user), the account (register a guest, sign out), lobby navigation, the player base's
// level and fuel, options, localization, sound and error reporting, on the booted game (GameFixture).
using System;
using System.Linq;
using System.Reflection;
using SocketIO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WelveNo;
using Xunit;
using Object = UnityEngine.Object;

[Collection(GameCollection.name)]
public class LobbyTests
{
	readonly GameFixture game;

	/// <summary>
	/// xUnit hands every test class in the collection the same fixture instance, so state left by
	/// one test (the signed-in user, the open page, the sound) carries into the next. Tests that
	/// need a fresh guest sign out and boot first.
	/// </summary>
	public LobbyTests(GameFixture game)
	{
		this.game = game;
	}

	static void Press(Component c)
	{
		// This invokes the onClick listeners directly, so the press happens whether or not the
		// Button is interactable. A component with no Button gives null here, and reading onClick
		// then throws.
		c.GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>The window's Close (its dialog button), until the window has gone.</summary>
	static void Close(Component window)
	{
		// The window's first CibaModalDialogButton in its children is taken as its Close. The
		// assert then waits for the window's own GameObject to go inactive, and the test fails if
		// Until gives false.
		Press(window.GetComponentInChildren<CibaModalDialogButton>());
		Assert.True(GameFixture.Until(() => !window.gameObject.activeSelf));
	}

	/// <summary>A call of the game's internal API class (DataAPI, ...) or the value of an internal class's static field.</summary>
	static object Game(string type, string member, params object[] args)
	{
		// The type is looked up by its full name in the assembly that holds GameClient, so the
		// name must include any namespace. An unknown name gives null, and the next lines then
		// throw.
		Type t = typeof(GameClient).Assembly.GetType(type);
		// GetMethod without binding flags finds public members only, and it throws
		// AmbiguousMatchException when the name is overloaded.
		MethodInfo method = t.GetMethod(member);
		// The target is null, so only static members work. With no such method, the name is read
		// as a public static field; for example, Game("VSOption", "battleShowHpBar") returns that
		// field's object.
		return method != null ? method.Invoke(null, args) : t.GetField(member).GetValue(null);
	}

	/// <summary>A message to the server outside the game's API (a pull, or a test message of the server stand-in).</summary>
	static JSONObject Server(string msg, string field = null, JSONObject value = null)
	{
		// The request starts from the client's standard request JSON, and the one field is added
		// only when a name is given. For example, Server("test.mailAdd", "mail", m) sends m under
		// "mail".
		JSONObject q = GameClient.GenReqJson();
		if (field != null)
			q.AddField(field, value);
		CibaRTRequest r = GameClient.RTRequestManager.Get(immediatelySend: true);
		r.Start(msg, q);
		// The helper returns only after isRsp is set. A request that is never answered fails the
		// assert instead of returning null data.
		Assert.True(GameFixture.Until(() => r.isRsp));
		return r.dataRsp;
	}

	/// <summary>Runs the lobby for a second (VSLobbyMain's VSWorldData.TimeRefresh), then waits for the server's answers.</summary>
	static void Second()
	{
		// After the fixture's second, this waits until the ANRequestManager is no longer busy, so
		// the level and fuel the test reads next include the server's answers.
		GameFixture.Second();
		Assert.True(GameFixture.Until(() => !GameClient.ANRequestManager.inBusy));
	}

	/// <summary>Waits for the first screen's login panel.</summary>
	static VSFirstLoading FirstScreenLoginPanel()
	{
		VSFirstLoading loading = null;
		// The VSFirstLoading is searched for again on every poll, because the scene may still be
		// loading. The helper returns only once the login panel is active in the hierarchy and its
		// CanvasGroup is interactable.
		Assert.True(GameFixture.Until(() => (loading = Object.FindObjectOfType<VSFirstLoading>()) != null
			&& loading.userLoginPanel.activeInHierarchy && loading.userLoginPanel.GetComponent<CanvasGroup>().interactable));
		return loading;
	}

	static void UntilLobby()
	{
		// All four conditions must hold at the same poll. If they never do, GameClient.errorMsg
		// becomes the assert's message, showing why the login stopped.
		Assert.True(GameFixture.Until(() => SceneManager.GetActiveScene().name == "VSLobby" && GameClient.isLoginOK
			&& LobbyPageManager.instance != null && LobbyPageManager.instance.curPage != null), GameClient.errorMsg);
	}

	static void FillRegister(VSMsgBoxRegister box, string nickName, string phone, string email, string password)
	{
		box.inputNickName.text = nickName;
		box.inputPhoneNumber.text = phone;
		box.inputEmail.text = email;
		// The chained assignment always gives the password and its confirmation the same text.
		box.inputPassword.text = box.inputPasswordConfirm.text = password;
	}

	[Fact]
	public void FirstScreen_GuestEntersTheLobbyWithItsPulledData()
	{
		GameClient.SignOut(); // as the account window does
		SceneManager.LoadScene("VSFirstLoading");
		Press(FirstScreenLoginPanel().buttonGuestEnter);
		UntilLobby();

		Assert.Equal("World", LobbyPageManager.instance.curPageName);
		// The new guest's id must also be saved locally, so that DataUser.Load returns the same
		// id.
		Assert.Equal(GameClient.dataUser.id, DataUser.Load().id);
		Assert.StartsWith(CibaLocalization.Get("GuestPrefix"), GameClient.dataUser.nickName);
		Assert.Equal(GameClient.dataUser.nickName, VSWorldData.playerBase.nickName);
		Assert.True(CibaNetworkTime.isStateOK);
		Assert.True(VSWorldData.fleetInUse.init && VSWorldData.parts.init && VSWorldData.cruiseFleets.init);
		Assert.Equal(InfoGenericUnitResearch.researchDict.Count, VSWorldData.units.allUnits.Count);
		Assert.Equal(3, VSWorldData.randomQuests.list.Count);
		Assert.Equal(1, VSWorldData.playerBase.level);
	}

	[Fact]
	public void FirstScreen_UserErrorDeletesTheLocalUser_RegisterRefusesABadWordNickname()
	{
		GameClient.SignOut();
		// Loading the first screen with this saved user must clear it: Load returns an empty id
		// before any button is pressed.
		new DataUser { id = "1" }.Save(); // an account the server does not know
		SceneManager.LoadScene("VSFirstLoading");
		VSFirstLoading loading = FirstScreenLoginPanel();
		Assert.Equal(string.Empty, DataUser.Load().id);

		Press(loading.buttonNewRegister);
		VSMsgBoxRegister box = Object.FindObjectOfType<VSMsgBoxRegister>();
		// "GM Ace" must be refused. The popup carries the bad-word message, and the nickname field
		// is emptied, while the other fields stay filled for the second try.
		FillRegister(box, "GM Ace", "12345678", "ace@example.com", "secret1");
		Press(box.buttonRegister);
		Assert.Equal(CibaLocalization.GetScene("UserErrorMsg", "NickNameContainsBadWord"), Object.FindObjectOfType<CibaPopupTextWindow>().textMsg.text);
		Assert.Equal(string.Empty, box.inputNickName.text);

		// With only the nickname changed, the same box registers and the game enters the lobby as
		// a registered user.
		box.inputNickName.text = "Ace";
		Press(box.buttonRegister);
		UntilLobby();
		Assert.True(GameClient.dataUser.isRegister);
		Assert.Equal("Ace", VSWorldData.playerBase.nickName);
	}

	[Fact]
	public void Account_GuestRegistersInTheLobby_SignsOutAndSignsInAgain()
	{
		GameClient.SignOut();
		// Booting after SignOut gives this test a fresh guest, and that guest's id must survive
		// registration unchanged.
		game.Boot();
		string id = GameClient.dataUser.id;

		CibaModalDialogManager.ShowWindow("MessageBoxMore").Get<VSMsgBoxMore>().OnClickAccount();
		VSMsgBoxRegister register = Object.FindObjectOfType<VSMsgBoxRegister>();
		UnityPlayerLoop.RunFrame();
		// The box is closed and then opened again, and the box found before is filled without a
		// new search. This checks that the reopened register box is the same object.
		Close(register); // the guest need not register
		CibaModalDialogManager.ShowWindow("MessageBoxMore").Get<VSMsgBoxMore>().OnClickAccount();
		FillRegister(register, "Nova", "0912345678", "nova.pilot@example.com", "secret2");
		Press(register.buttonRegister);
		Assert.True(GameFixture.Until(() => GameClient.dataUser.isRegister));
		Assert.Equal(id, GameClient.dataUser.id);

		CibaModalDialogManager.ShowWindow("MessageBoxMore").Get<VSMsgBoxMore>().OnClickAccount();
		VSMsgBoxUserInfo info = Object.FindObjectOfType<VSMsgBoxUserInfo>();
		Assert.Equal("Nova", info.textNickName.text);
		// The phone "0912345678" keeps its first 2 and last 4 digits, with 4 stars between them.
		// The email's local part "nova.pilot" (10 characters) keeps "nov" and "ot", with 5 stars
		// for the 5 characters between.
		Assert.Equal("09****5678", info.textPhoneNumber.text);
		Assert.Equal("nov*****ot@example.com", info.textEmail.text);
		UnityPlayerLoop.RunFrame();
		Close(info);

		CibaModalDialogManager.ShowWindow("MessageBoxMore").Get<VSMsgBoxMore>().OnClickAccount();
		// Signing out from the user info window must lead back to the first screen's login panel
		// with the local user deleted.
		info.OnClickSignOut();
		VSFirstLoading loading = FirstScreenLoginPanel();
		Assert.Equal(string.Empty, DataUser.Load().id);
		// the login panel's windows (over it, hidden) close by their Close back to it, its buttons open again
		Press(loading.buttonNewRegister);
		// Opening the register box hides the login panel. Its Close must bring the panel back with
		// both buttons interactable, and the sign-in box must do the same below.
		Assert.True(GameFixture.Until(() => !loading.userLoginPanel.activeSelf));
		register = Object.FindObjectOfType<VSMsgBoxRegister>();
		Close(register);
		Assert.True(FirstScreenLoginPanel().buttonGuestEnter.GetComponent<Button>().interactable && loading.buttonNewRegister.interactable);
		Press(loading.buttonSignIn);
		Assert.True(GameFixture.Until(() => !loading.userLoginPanel.activeSelf));
		VSMsgBoxSignIn signIn = Object.FindObjectOfType<VSMsgBoxSignIn>();
		Close(signIn);
		Assert.True(FirstScreenLoginPanel().buttonSignIn.interactable);
		// The sign-in box found before is reused after it reopens, just as the register box was.
		Press(loading.buttonSignIn);
		signIn.inputPhoneNumberOrEMail.text = "nova.pilot@example.com";
		signIn.inputPassword.text = "secret3";
		Press(signIn.buttonSignIn);
		// A wrong password empties the password field. Waiting for that means the server has
		// answered before the popup's text is read.
		Assert.True(GameFixture.Until(() => signIn.inputPassword.text == string.Empty));
		Assert.Equal(RspCode.GetMsg(RspCode.UserPasswordError), Object.FindObjectOfType<CibaPopupTextWindow>().textMsg.text);

		signIn.inputPassword.text = "secret2";
		Press(signIn.buttonSignIn);
		// With the right password, the same account id enters the lobby with its registered
		// nickname.
		UntilLobby();
		Assert.Equal(id, GameClient.dataUser.id);
		Assert.Equal("Nova", VSWorldData.playerBase.nickName);
	}

	[Fact]
	public void Navigation_PagesShowAndGoBackThroughTheirLabels_WithTheNewMailRedDot()
	{
		GameClient.SignOut();
		game.Boot();
		LobbyPageManager pages = LobbyPageManager.instance;
		// Showing Book with the argument "Plant1" records one entry in the call history. The first
		// sub label bar's button then reads GoBack.
		pages.Show("Book", "Plant1");
		Assert.True(GameFixture.Until(() => pages.curPageName == "Book"));
		Assert.Equal(1, pages.callHistoryCount);
		LobbyPageLabelButton label = pages.subLabelBarList[0].GetComponentInChildren<LobbyPageLabelButton>();
		Assert.True(GameFixture.Until(() => label.textTitle.text == CibaLocalization.GetUI("PageSubLabel", "GoBack")));

		// The press goes back to World and empties the history. The label then reads More, and its
		// red dot is off because no mail has arrived yet.
		Press(label);
		Assert.True(GameFixture.Until(() => pages.curPageName == "World"));
		Assert.Equal(0, pages.callHistoryCount);
		Assert.True(GameFixture.Until(() => label.textTitle.text == CibaLocalization.GetUI("PageSubLabel", "More")));
		Assert.False(label.todoTipsPoint.goPoint.activeSelf);

		// a mail arrives; back from the background, the game's heart brings the new-mail count
		Server("test.mailAdd", "mail", new JSONObject("{\"title\":\"Hello\",\"text\":\"\"}"));
		// The pause and resume run back to back with no frame between them, and the dot is then
		// awaited.
		UnityPlayerLoop.SetPaused(true);
		UnityPlayerLoop.SetPaused(false);
		Assert.True(GameFixture.Until(() => label.todoTipsPoint.goPoint.activeSelf));
	}

	[Fact]
	public void Menu_ItsButtonsOpenTheirPagesAndTheMoreWindow()
	{
		// There is no sign-out here, so the test runs on whatever lobby the previous test left.
		// Each button in the table must make its page current, and the page name is the assert's
		// failure message.
		VSLobbyMenu menu = Object.FindObjectOfType<VSLobbyMenu>();
		foreach ((Button button, string page) in new[] { (menu.buttonShop, "Shop"), (menu.buttonItem, "Item"), (menu.buttonSettlement, "Settlement"),
			(menu.buttonUnitEditor, "UnitEditor"), (menu.buttonArmory, "PartShop"), (menu.buttonFleet, "Fleet"), (menu.buttonQuest, "Quest"), (menu.buttonWorld, "World") })
		{
			Press(button);
			Assert.True(GameFixture.Until(() => LobbyPageManager.instance.curPageName == page), page);
		}
		Press(menu.buttonMore);
		UnityPlayerLoop.RunFrame();
		Press(Object.FindObjectOfType<VSMsgBoxMore>().GetComponentInChildren<CibaModalDialogButton>()); // its Close
		// The check comes at once, without Until, so the window must already be closed when Press
		// returns.
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxMore"));
	}

	[Fact]
	public void BasePage_OpensAtItsLevel_ItsIconsOpenTheCruiseFleetAndShop_ItsRecordsButtonThePvpRecords()
	{
		GameClient.SignOut();
		game.Boot();
		VSLobbyMenu menu = Object.FindObjectOfType<VSLobbyMenu>();
		// Below this level, the Base button shows a popup with the level requirement instead of
		// opening the page.
		int level = ConfigMisc._.BaseModeOpenLevelCondition;
		Press(menu.buttonBase);
		Assert.Equal(CibaLocalization.FormatSceneType("Msg", "OpenLevelConditionRequire", level), Object.FindObjectOfType<CibaPopupTextWindow>().textMsg.text);
		// Each pass adds exactly the exp the current level needs, then runs a second so the
		// server's answer raises the level. The loop ends once the level reaches the requirement.
		while (VSWorldData.playerBase.level < level)
		{
			Game("DataAPI", "PlayerBase_ExpAdd", VSWorldData.playerBase.GetLevelUpExpRequire());
			Second();
		}
		Press(menu.buttonBase);
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSBasePage));
		VSBasePage page = (VSBasePage)LobbyPageManager.CurPage;
		// The icons are sorted by fleetId, so fleets[0], fleets[1] and fleets[2] are fleets 1, 2
		// and 3, as the next assert checks.
		VSBaseCruiseFleetIcon[] fleets = page.goWorldObject.GetComponentsInChildren<VSBaseCruiseFleetIcon>().OrderBy(f => f.fleetId).ToArray();
		Assert.Equal(new[] { 1, 2, 3 }, fleets.Select(f => f.fleetId));
		Assert.Equal(CibaLocalization.GetUI("Cruise", "StateNoCruise"), fleets[0].textState.text);
		Assert.Equal(CibaLocalization.GetUI("Cruise", "FleetLocked"), fleets[1].textState.text);

		fleets[2].OnPointerClick(new PointerEventData(EventSystem.current)); // fleet 3 refuses below its VIP level
		// The VIP level is read at index 3 of the unlock list, the same number as the clicked
		// fleet's id.
		Assert.Equal(CibaLocalization.FormatSceneType("Msg", "VipLevelRuquire", ConfigMisc._.CruiseFleetUnlockVipLevelRequire[3].value),
			Object.FindObjectOfType<CibaPopupTextWindow>().textMsg.text);
		// The refused click leaves the Base page current.
		Assert.Equal("Base", LobbyPageManager.instance.curPageName);
		fleets[0].OnPointerClick(new PointerEventData(EventSystem.current));
		// int.Equals(object) is true only when the page's data is a boxed int 1, so the cruise
		// page must be opened for fleet 1.
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage is VSCruisePage && 1.Equals(LobbyPageManager.CurPage.data)));
		Press(menu.buttonBase);
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage == page));
		// The shop icon's handler is called with null event data.
		page.goWorldObject.GetComponentInChildren<VSBaseCruiseShopIcon>().OnPointerClick(null);
		Assert.True(GameFixture.Until(() => LobbyPageManager.instance.curPageName == "ShopCruise"));
		Press(menu.buttonBase);
		Assert.True(GameFixture.Until(() => LobbyPageManager.CurPage == page));
		page.OnClickCruisePVPRecord();
		Assert.True(GameFixture.Until(() => VSCruisePVPRecordMainPanel.pvpRecordList.init));
		// The records panel is looked for under the panel the page's modal manager shows.
		Assert.NotNull(VSLobbyMain.pageMDManager.panelMDShown.GetComponentInChildren<VSCruisePVPRecordMainPanel>());
	}

	[Fact]
	public void SideButtons_MailShowsWithNewMail_QuestsShowTheRedDotOfADoneQuest_EachOpensItsPage()
	{
		GameClient.SignOut();
		game.Boot();
		// Passing true includes inactive objects. This is needed because the mail button is hidden
		// while there is no new mail. The quest button is found without it, so it must be active.
		LobbySideButtonMail mail = LobbyPageManager.SideButtonPanel.GetComponentInChildren<LobbySideButtonMail>(true);
		LobbySideButtonQuest quest = LobbyPageManager.SideButtonPanel.GetComponentInChildren<LobbySideButtonQuest>();
		ToDoTipsPoint questDot = quest.GetComponentInChildren<ToDoTipsPoint>();
		ToDoTipsPoint menuQuestDot = Object.FindObjectOfType<VSLobbyMenu>().buttonQuest.GetComponentInChildren<ToDoTipsPoint>();
		UnityPlayerLoop.RunFrames(2);
		// All three must be off before the mail and the quest are added.
		Assert.False(mail.gameObject.activeSelf || questDot.goPoint.activeSelf || menuQuestDot.goPoint.activeSelf);

		Server("test.mailAdd", "mail", new JSONObject("{\"title\":\"Hello\",\"text\":\"\"}"));
		GameFixture.Heart();
		Assert.True(GameFixture.Until(() => mail.gameObject.activeSelf));
		Game("DataAPI", "PlayerInfo_FuelCost", 30); // a daily quest done
		// Both the side button's dot and the menu's quest dot must turn on.
		Assert.True(GameFixture.Until(() => questDot.goPoint.activeSelf && menuQuestDot.goPoint.activeSelf));

		Press(quest);
		Assert.True(GameFixture.Until(() => LobbyPageManager.instance.curPageName == "Quest"));
		Press(mail);
		Assert.True(GameFixture.Until(() => LobbyPageManager.instance.curPageName == "Mail"));
	}

	[Fact]
	public void PlayerBase_ExpLevelsUp_FuelRefillsOverNetworkTime()
	{
		DataPlayerBase playerBase = VSWorldData.playerBase;
		int level = playerBase.level;
		// Adding the level's requirement plus 7 raises the level by one and keeps 7 as the
		// remainder. For example, if the level needs 100, then 107 gives level + 1 with exp 7.
		Game("DataAPI", "PlayerBase_ExpAdd", playerBase.GetLevelUpExpRequire() + 7);
		Second();
		Assert.Equal(level + 1, playerBase.level);
		Assert.Equal(7, playerBase.exp);

		DataPlayerInfo info = VSWorldData.playerInfo;
		// Fuel is spent first so that there is room below the maximum for the refill. The fuel
		// after the cost is the starting count.
		Game("DataAPI", "PlayerInfo_FuelCost", 10);
		int fuel = info.fuel;
		float minutes = ConfigMisc._.FuelIncreaseMinutes;
		info.fuelRefreshTime = info.fuelRefreshTime.AddMinutes(-2 * minutes); // two recovery periods pass
		Second();
		// The assert expects one fuel for each FuelIncreaseMinutes period that has passed.
		Assert.Equal(fuel + 2, info.fuel);
		info.fuelRefreshTime = info.fuelRefreshTime.AddDays(-1);
		Second();
		// A day back covers far more periods than the gap, so the fuel stops at maxFuel instead of
		// going past it.
		Assert.Equal(info.maxFuel, info.fuel);

		// The server's own data must hold the new level and the refilled fuel, not only the
		// client.
		JSONObject pulled = Server("userData.allPull1");
		Assert.Equal(level + 1, (int)pulled["playerBase"]["level"].n);
		Assert.Equal(info.maxFuel, (int)pulled["playerInfo"]["fuel"].n);
	}

	[Fact]
	public void PlayerBase_ExpLevelsUpToTheMaxLevelOnly()
	{
		GameClient.SignOut();
		game.Boot();
		DataPlayerBase playerBase = VSWorldData.playerBase;
		int max = (int)ConfigCommon._.PlayerBaseMaxLevel;
		int exp = 0;
		// The sum runs from the current level through max inclusive, so it is one level more than
		// enough. For example, from level 1 with max 3, it adds the requirements of levels 1, 2
		// and 3, and the level still stops at 3.
		for (int level = playerBase.level; level <= max; level++)
			exp += ConfigCommon._.PlayerBaseLevelExpRequire.GetInt(level); // the exp of the max level and of one more
		Game("DataAPI", "PlayerBase_ExpAdd", exp);
		Second();
		Assert.Equal(max, playerBase.level);
		game.NewGuest(); // a new guest for the next test
	}

	[Fact]
	public void Options_SetByTheirButtonsAreKeptInPlayerPrefs()
	{
		// The option's object is read from VSOption's static field. The bool casts below read its
		// value each time.
		CibaPerfBool showHpBar = (CibaPerfBool)Game("VSOption", "battleShowHpBar");
		// the battle's option, in its pause window
		CibaModalDialog pause = CibaModalDialogManager.ShowWindow("MessageBoxQuitBattle");
		// The button is found by its class name among the window's behaviours.
		Component button = pause.GetComponentsInChildren<MonoBehaviour>().First(c => c.GetType().Name == "VS2BattleShowHpBarButton");
		UnityPlayerLoop.RunFrame();
		bool shown = showHpBar;

		Press(button);
		Assert.Equal(!shown, (bool)showHpBar);
		// The key "VSOption_battleShowHpBar" stores 1 for on and 0 for off.
		Assert.Equal(shown ? 0 : 1, PlayerPrefs.GetInt("VSOption_battleShowHpBar"));
		UnityPlayerLoop.persistentDataPath = UnityPlayerLoop.persistentDataPath; // a restart reads the prefs file again
		// InitOption reads the options from the prefs again. After the key is deleted, it falls
		// back to the default of true.
		Common.InitOption();
		Assert.Equal(!shown, (bool)showHpBar);

		PlayerPrefs.DeleteKey("VSOption_battleShowHpBar");
		Common.InitOption();
		Assert.True(showHpBar); // the default
		Press(pause.GetComponentInChildren<CibaModalDialogButton>()); // its Resume
		Assert.False(CibaModalDialogManager.IsWindowInShown("MessageBoxQuitBattle"));
	}

	[Fact]
	public void Localization_BundleTextsFormatRichTextAndInlineIcons()
	{
		// The expected texts below are in this language, and the equality asserts hold only for
		// it.
		Assert.Equal("ChineseTraditional", CibaLocalization.langName);
		// the lobby's localized texts (the endless page's planet state) take the font of the language's style (GlobalObject/CibaFontLocalizeStyle)
		LobbyPageManager.instance.Show("Endless");
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Endless", 5));
		UnityPlayerLoop.RunFrames(2);
		CibaTextLocalize localized = Object.FindObjectOfType<CibaTextLocalize>();
		// The Text's font must be the very same object as the manager's font at the component's
		// fontIndex.
		Assert.Same(CibaFontLocalizeMgr.fonts[localized.fontIndex], localized.GetComponent<Text>().font);
		VSFuelPanel fuel = Object.FindObjectOfType<VSFuelPanel>();
		Press(fuel);
		// The popup's text keeps the bold tags and the bracketed icon marker as they appear in the
		// localized string.
		Assert.Equal("<b>燃料</b> [#Fuel]：出擊消耗，隨時間恢復", Object.FindObjectOfType<CibaPopupFixWidthWindow>().textMsg.text);

		Game("DataAPI", "PlayerInfo_FuelCost", 1);
		UnityPlayerLoop.RunFrame();
		// After one fuel is spent, the recovery text is a countdown that depends on the time, so
		// only its form is checked: two number groups split by a colon, then the fixed suffix.
		Assert.Matches(@"^\d+:\d+ 後恢復$", fuel.textFuelRecover.text);

		// the item page shows each item's name, text and count
		LobbyPageManager.instance.Show("Item");
		Assert.True(UnityPlayerLoop.RunUntil(() => LobbyPageManager.instance.curPage.name == "Item", 5));
		// The panel is picked by its localized name, and First throws if no panel has that name.
		ItemInfoPanel fuelBox = LobbyPageManager.instance.FindPage("Item").GetComponent<VSItemPage>().mainPanel.commonList.nodeList
			.GetComponentsInChildren<ItemInfoPanel>().First(p => p.textName.text == "燃料箱");
		Assert.Equal("使用後補充燃料", fuelBox.textDesc.text);
		// The count text is the localized prefix followed by the player's FuelBox count.
		Assert.Equal("數量：" + VSWorldData.items["FuelBox"], fuelBox.textCount.text);
	}

	[Fact]
	public void Sound_IsMutedAndUnmutedFromTheMoreWindow()
	{
		VSMsgBoxMore more = CibaModalDialogManager.ShowWindow("MessageBoxMore").Get<VSMsgBoxMore>();
		VSAudioPlayer.PlayBGM(VSAudioPlayer.BGM_MENU);
		Assert.True(VSAudioPlayer.instance.bgmSource.isPlaying);

		// OnClickSound toggles the sound. This first call turns it off, saves 0, mutes both
		// players and turns the highlight off, after which PlayBGM does not start playing.
		more.OnClickSound();
		Assert.False(VSAudioPlayer.IsEnable());
		Assert.Equal(0, PlayerPrefs.GetInt("VSOption_soundEnable"));
		Assert.True(VSAudioPlayer.instance.bgmSource.mute && AlviTecSoundPlayer.instance.mute);
		Assert.False(more.highlight.enabled);
		VSAudioPlayer.PlayBGM(VSAudioPlayer.BGM_MENU);
		Assert.False(VSAudioPlayer.instance.bgmSource.isPlaying);

		// The second call turns the sound back on and unmutes both players.
		more.OnClickSound();
		Assert.True(VSAudioPlayer.IsEnable() && !VSAudioPlayer.instance.bgmSource.mute && !AlviTecSoundPlayer.instance.mute);
		VSAudioPlayer.PlayBGM(VSAudioPlayer.BGM_BATTLE);
		Assert.True(VSAudioPlayer.instance.bgmSource.isPlaying);
		// a reset (the quit to the login, a network stop) keeps the clip: asking for it again plays it
		VSAudioPlayer.ResetBGM();
		VSAudioPlayer.PlayBGM(VSAudioPlayer.BGM_BATTLE);
		Assert.True(VSAudioPlayer.instance.bgmSource.isPlaying);
		// The menu BGM is asked for again before the window is closed.
		VSAudioPlayer.PlayBGM(VSAudioPlayer.BGM_MENU);
		UnityPlayerLoop.RunFrame();
		Press(more.GetComponentInChildren<CibaModalDialogButton>()); // its Close
	}

	[Fact]
	public void ErrorCatch_ShowsTheErrorAndReportsItToTheServer()
	{
		CibaErrorCatch errorCatch = Object.FindObjectOfType<CibaErrorCatch>();
		Debug.LogError("lobby test error");
		// The tips are checked without running a frame, so LogError must reach CibaErrorCatch at
		// once.
		Assert.True(errorCatch.errorTips.activeSelf);
		// The message is the localized BugError, then ":", the log type, ",", and the logged text.
		Assert.Equal(CibaLocalization.GetUI("Default", "BugError") + ":Error,lobby test error", errorCatch.textErrorMsg.text);
		Assert.True(GameFixture.Until(() => game.server.output.Contains("helper.bug [" + GameClient.dataUser.id + "] Error: lobby test error")));
		// The frame count covers 10.1 seconds. For example, a frameTime of 0.02 gives
		// CeilToInt(505) = 505 frames, after which the tips must be hidden.
		UnityPlayerLoop.RunFrames(Mathf.CeilToInt(10.1f / UnityPlayerLoop.frameTime));
		Assert.False(errorCatch.errorTips.activeSelf);
	}

	[Fact]
	public void DebugMsg_LineStaysShownForItsDuration()
	{
		Text text = ((Component)Object.FindObjectOfType(typeof(CibaTextList).Assembly.GetType("CibaDebugMsg"))).GetComponent<Text>();
		Debug.Log("lobby test line");
		// The line must still be shown after 2 seconds and gone after 3.1 seconds in all, so its
		// display time lies between these two.
		UnityPlayerLoop.RunFrames(Mathf.CeilToInt(2f / UnityPlayerLoop.frameTime));
		Assert.Contains("lobby test line", text.text);
		UnityPlayerLoop.RunFrames(Mathf.CeilToInt(1.1f / UnityPlayerLoop.frameTime));
		Assert.DoesNotContain("lobby test line", text.text);
	}

	[Fact]
	public void ErrorLog_ShowsTheNewestErrors()
	{
		Debug.LogError("error for the log");
		SceneManager.LoadScene("ErrorLog"); // as a long press on the error log button does
		UnityPlayerLoop.RunFrame();
		// Carriage returns are removed so the check holds with either line ending.
		Assert.Contains("Error :\nerror for the log", GameObject.Find("CibaErrorLogShow").GetComponent<Text>().text.Replace("\r", string.Empty));
		// Booting again brings back the lobby for the tests that follow.
		game.Boot();
	}

	[Fact]
	public void Disconnect_ShowsTheErrorScreenUntilTheGameLogsInAgain()
	{
		FullScreenBlockController blocks = FullScreenBlockController.instance;
		SocketIOComponent socket = GameClient.IOClient.GetComponent<SocketIOComponent>();
		// The private _socket field is read by reflection to reach the underlying client, so this
		// depends on that field's name. DisconnectAsync is not awaited.
		var io = (SocketIOClient.SocketIO)typeof(SocketIOComponent).GetField("_socket", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(socket);
		io.DisconnectAsync(); // the connection drops

		Assert.True(GameFixture.Until(() => GameClient.loginState == LoginState.Error));
		UnityPlayerLoop.RunFrame();
		Assert.True(blocks.error.shown);
		Assert.Equal(GameClient.errorMsg, blocks.errorMsg.text);
		Assert.False(blocks.buttonQuit.gameObject.activeSelf); // it logs in again by itself
		bool connecting = false;
		// The |= runs on every poll and records whether the connecting screen was shown at any
		// point, since it may be hidden again by the time the login succeeds. Both conditions must
		// hold for the wait to end.
		Assert.True(GameFixture.Until(() => (connecting |= blocks.connecting.shown) && GameClient.isLoginOK));
		UnityPlayerLoop.RunFrame();
		// One frame after the login, all three block screens must be hidden.
		Assert.False(blocks.error.shown || blocks.connecting.shown || blocks.logining.shown);
	}
}
