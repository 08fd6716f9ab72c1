// Stand-in for the Unity player's scenes: the game came without scene files, so loading a scene
// creates what the scene would hold: the main camera (orthographic, tag MainCamera), the
// EventSystem and the scene's root object with the scene's root component and, for the game's
// scenes, FullScreenBlockController (VS2BattleMain and VSBattleCruiseMain take it from their own
// object). Their unset serialized fields get blank placeholders, as the scene would have set them
// (UnityPlayerLoop.FillPlaceholders, which fills the placeholders' fields in turn, a few levels deep;
// a couple more rounds go deeper). The deeper placeholders are kept together under one object, since
// a scene's references point anywhere, not to children of the referring object. The objects the
// code finds by place (the login buttons in the login panel, the lobby's first page under the page
// manager) are put there, and those it reaches only through their class's static instance (popup
// windows, the lobby's label bar and account panel) are added; the nodes the code moves objects between
// get their positions. The additive Chapter scenes hold the
// bridge that hands the world map to the lobby's chapter page. A scene the code names that has no
// root class here loads blank.
// The battle's camera is sized to the screen by its own components; its play UI lies under the
// panel that hides it until the battle's init.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static class Scenes
	{
		/// <summary>The scene the player starts with.</summary>
		public const string first = "VSFirstLoading";

		/// <summary>Scene name -> classes of the components on the scene's root object, the root class first.</summary>
		public static readonly Dictionary<string, string[]> roots = new Dictionary<string, string[]>
		{
			{ "VSFirstLoading", new[] { "VSFirstLoading", "FullScreenBlockController" } },
			{ "VSLobby", new[] { "VSLobbyMain", "FullScreenBlockController" } },
			{ "VSBattle", new[] { "VS2BattleMain", "FullScreenBlockController" } },
			{ "VSBattleCruise", new[] { "VSBattleCruiseMain", "FullScreenBlockController" } },
			{ "ErrorLog", new[] { "CibaErrorLogShow" } },
			{ "Chapter1", new[] { "VSChapterSceneBridge" } },
			{ "Chapter2", new[] { "VSChapterSceneBridge" } },
			{ "Chapter3", new[] { "VSChapterSceneBridge" } },
			{ "Chapter4", new[] { "VSChapterSceneBridge" } },
		};

		// the slot layers the unit editor and the unit view have a button for
		static readonly SlotLayer[] s_layers = { SlotLayer.None, SlotLayer.Weapon, SlotLayer.Module, SlotLayer.ModuleSkill, SlotLayer.Defence };

		/// <summary>Objects found by place: root or page class, scene name for one scene of a shared root class, or "ErrorCatch"
		/// for the scenes of s_errorCatchScenes -> (parent field path, "" for the object itself, a child's name where no field is;
		/// child field (path) or new child "name:Class", "name:Class+Class" for more components, optionally followed by " field=value"
		/// settings, which stand alone for the object's own fields; a value names an object below the placing component or a new
		/// placeholder child (of the new child, else of the parent), or a prefab by its path under Resources; "a,b" for an array;
		/// "null" leaves a field unset; a setting that names no field sets a property of the component, its object or its
		/// transform).</summary>
		static readonly Dictionary<string, KeyValuePair<string, string>[]> s_places = new Dictionary<string, KeyValuePair<string, string>[]>
		{
			{ "VSFirstLoading", new[] {
				new KeyValuePair<string, string>("userLoginPanel", "buttonGuestEnter"),
				new KeyValuePair<string, string>("userLoginPanel", "buttonSignIn"),
				new KeyValuePair<string, string>("userLoginPanel", "buttonNewRegister") } },
			{ "VSLobbyMain", new[] {
				new KeyValuePair<string, string>("ui.pageManager", "World:VSWorldPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Mail:VSMailPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Settlement:VSSettlementPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Book:VSBookPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Cruise:VSCruisePage"),
				new KeyValuePair<string, string>("ui.pageManager", "Shop:VSShopPage"),
				new KeyValuePair<string, string>("ui.pageManager", "ShopCruise:VSShopCriusesPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Item:VSItemPage"),
				new KeyValuePair<string, string>("ui.pageManager", "UnitEditor:VSUnitEditorPage"),
				new KeyValuePair<string, string>("ui.pageManager", "UnitView:VSUnitViewPage"),
				new KeyValuePair<string, string>("ui.pageManager", "PartShop:VSPartShopPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Endless:VSEndlessPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Quest:VSQuestPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Fleet:VS2FleetPage"),
				new KeyValuePair<string, string>("ui.pageManager", "Chapter1:VSChapterPage isSceneLoad=True chapterId=1"),
				new KeyValuePair<string, string>("ui.pageManager", "Chapter2:VSChapterPage isSceneLoad=True chapterId=2"),
				new KeyValuePair<string, string>("ui.pageManager", "Chapter3:VSChapterPage isSceneLoad=True chapterId=3"),
				new KeyValuePair<string, string>("ui.pageManager", "Chapter4:VSChapterPage isSceneLoad=True chapterId=4"),
				new KeyValuePair<string, string>("ui.pageManager.sideButtonPanel", "Grid:RectTransform"),
				new KeyValuePair<string, string>("ui.pageManager", "Base:VSBasePage"),
				new KeyValuePair<string, string>("ui.rootUI", "Menu:VSLobbyMenu+MenuResizer"),
				// the menu's settlement button with its to-do mark lies on the world page, whose showing renews the mark
				new KeyValuePair<string, string>("ui.pageManager.World", "SettlementButton:UI.Button+VSSettlementButton"),
				new KeyValuePair<string, string>("ui.rootUI", "ui.rootUI.Menu.VSLobbyMenu buttonSettlement=null buttonSettlement=SettlementButton"),
				new KeyValuePair<string, string>("ui.pageManager.sideButtonPanel.Grid", "Buttons:LobbySideButtonGroupPanel") } },
			// the error catch (its popup, the reports to the server) and the debug log that writes error.log for the ErrorLog scene
			{ "ErrorCatch", new[] {
				new KeyValuePair<string, string>(string.Empty, "ErrorCatch:CibaErrorCatch"),
				new KeyValuePair<string, string>(string.Empty, "DebugMsg:CibaDebugMsg+UI.Text logFile=True") } },
			// the lobby menu's quest button shows the quests' red dot
			{ "VSLobbyMenu", new[] { new KeyValuePair<string, string>("buttonQuest", "TipsPoint:ToDoTipsPoint") } },
			// the side buttons: new mail (shown while there is some), quests with their red dot
			{ "LobbySideButtonGroupPanel", new[] {
				new KeyValuePair<string, string>(string.Empty, "Mail:LobbySideButtonMail panelButtonGroup=null"),
				new KeyValuePair<string, string>(string.Empty, "Quest:LobbySideButtonQuest") } },
			{ "LobbySideButtonQuest", new[] { new KeyValuePair<string, string>(string.Empty, "TipsPoint:ToDoTipsPoint") } },
			// the cruise base: the three cruise fleets' icons and the cruise shop's
			{ "VSBasePage", new[] {
				new KeyValuePair<string, string>("goWorldObject", "Fleet1:VSBaseCruiseFleetIcon fleetId=1"),
				new KeyValuePair<string, string>("goWorldObject", "Fleet2:VSBaseCruiseFleetIcon fleetId=2"),
				new KeyValuePair<string, string>("goWorldObject", "Fleet3:VSBaseCruiseFleetIcon fleetId=3"),
				new KeyValuePair<string, string>("goWorldObject", "CruiseShop:VSBaseCruiseShopIcon") } },
			// the world page: the world map's controller with its UI, the chapters on the map, the planets, each opening its
			// text in the book on a tap, the pirates (their plain encounter) and the endless mode's entry, tapped on their colliders
			{ "VSWorldPage", new[] {
				new KeyValuePair<string, string>(string.Empty, "WorldMap:VSWorldMapMain"),
				// the world map UI's settlement button is the menu's, which lies on this page
				new KeyValuePair<string, string>("WorldMap", "WorldMap.VSWorldMapMain.ui buttonSettlement=null buttonSettlement=SettlementButton"),
				new KeyValuePair<string, string>("goWorldObject", "Plant1:PlantManager plantName=Plant1"),
				new KeyValuePair<string, string>("goWorldObject", "Chapter1:VSWorldMapChapter chapterNum=1"),
				new KeyValuePair<string, string>("goWorldObject", "Chapter2:VSWorldMapChapter chapterNum=2"),
				new KeyValuePair<string, string>("goWorldObject", "Chapter3:VSWorldMapChapter chapterNum=3"),
				new KeyValuePair<string, string>("goWorldObject", "Chapter4:VSWorldMapChapter chapterNum=4"),
				new KeyValuePair<string, string>("goWorldObject", "Pirate:VSWorldMapPirate+BoxCollider2D pirateMode=None"),
				new KeyValuePair<string, string>("goWorldObject", "Endless:VSWorldMapEndless+BoxCollider2D") } },
			// the world map UI's settlement button: the icon of its to-do mark, turning while there is money to collect
			{ "VSSettlementButton", new[] { new KeyValuePair<string, string>("goTodo", "Icon:UI.Image") } },
			// chapter 1's map: a mission icon per group of three missions (named by its last mission) and the hard mode's flag
			{ "Chapter1", new[] {
				new KeyValuePair<string, string>("goWorldObject", "3:Transform"),
				new KeyValuePair<string, string>("goWorldObject.3", "Icon:VSMissionIcon"),
				new KeyValuePair<string, string>("goWorldObject", "6:Transform"),
				new KeyValuePair<string, string>("goWorldObject.6", "Icon:VSMissionIcon"),
				new KeyValuePair<string, string>("goWorldObject", "HardModeFlag:Transform"),
				new KeyValuePair<string, string>("goWorldObject.HardModeFlag", "Icon:VSMissionIcon") } },
			// the top bar's fuel: amount, recovery time and the description on a tap
			{ "VSAccountStatePanel", new[] { new KeyValuePair<string, string>("panelFuel", "Fuel:VSFuelPanel") } },
			// the cruise page: the fleet panels' five unit slots, the edit panel's slots of the fleet's five places (a unit slot and
			// a custom-unit slot each), its list (which a unit dragged from a slot drops on, to leave the fleet) and the item-type
			// buttons that switch the list between units and custom units
			{ "VSCruisePage", new[] {
				new KeyValuePair<string, string>("panelFleetEdit", "UnitList:VSCruiseFleetItemListView+VSCruiseFleetItemListDrop viewContent=Page0,Page1 itemCountPerPage=10"),
				new KeyValuePair<string, string>("panelFleetEdit", "panelFleetEdit.UnitList.VSCruiseFleetItemListDrop view=null view=UnitList"),
				new KeyValuePair<string, string>("panelFleetEdit", "ItemTypeUnit:VSCruiseFleetItemTypeButton itemType=Unit"),
				new KeyValuePair<string, string>("panelFleetEdit", "ItemTypeCustomUnit:VSCruiseFleetItemTypeButton itemType=CustomUnit") }
				.Concat(Enumerable.Range(0, 5).SelectMany(i => new[] {
					new KeyValuePair<string, string>("panelMainView.panelFleet1.slotsNode", "Slot" + i + ":RectTransform"),
					new KeyValuePair<string, string>("panelMainView.panelFleet2.slotsNode", "Slot" + i + ":RectTransform"),
					new KeyValuePair<string, string>("panelFleetEdit", "UnitSlot" + i + ":VSCruiseFleetInUseSlot type=Unit slotId=" + i),
					new KeyValuePair<string, string>("panelFleetEdit", "CustomUnitSlot" + i + ":VSCruiseFleetInUseSlot type=CustomUnit slotId=" + i) }))
				// the unit show: the fleet's units enter from below (middle, left and right), the middle ones stop halfway and
				// leave at the top
				.Concat(new[] { "nodeStartMiddle 0,-1100", "nodeStartLeft -400,-1100", "nodeStartRight 400,-1100", "nodeStopMiddle 0,-300", "nodeEnd 0,1400" }
					.Select(n => new KeyValuePair<string, string>("goWorldObject", "goWorldObject.VSCruiseUnitShow." + n.Replace(" ", " localPosition=")))).ToArray() },
			// the fleet page: the slots of the fleet in use (base skill, turret, four units, three custom units) and the list of the
			// units to pick (which a custom unit dragged from a slot drops on, to leave the fleet)
			{ "VS2FleetPage", new[] {
				new KeyValuePair<string, string>("panelMain", "ItemList:VS2FleetItemListView+VS2FleetItemListDrop viewContent=Page0,Page1 itemCountPerPage=10"),
				new KeyValuePair<string, string>("panelMain", "panelMain.ItemList.VS2FleetItemListDrop view=null view=ItemList"),
				new KeyValuePair<string, string>("panelMain", "SlotBaseSkill:VS2FleetInUseSlot type=BaseSkill"),
				new KeyValuePair<string, string>("panelMain", "SlotTurret:VS2FleetInUseSlot type=Turret") }
				.Concat(Enumerable.Range(0, 4).Select(i => new KeyValuePair<string, string>("panelMain", "SlotUnit" + i + ":VS2FleetInUseSlot type=Unit slotId=" + i)))
				.Concat(Enumerable.Range(0, 3).Select(i => new KeyValuePair<string, string>("panelMain", "SlotCustomUnit" + i + ":VS2FleetInUseSlot type=CustomUnit slotId=" + i))).ToArray() },
			// the shop pages: a column page per product column (showColumn), each with the scroll content that its items fill
			{ "VSShopMainPanel", ShopColumns("Crystal", "Resource", "Item", "Chest") },
			{ "VSShopCruiseMainPanel", ShopColumns("Resource") },
			// the unit editor: the slots of the layer shown, the part warehouse (which a part dragged from a slot drops on, to come off
			// the unit) and its capacity (a text localized by its key), the layer buttons, the unit's info, which shows on the panels
			// the layer shows (the stat points with their buttons, add ten at once and reset, hidden with the layer's warehouse): its
			// name, which a tap renames, its characteristics, or its power
			{ "VSUnitEditorPage", new[] {
				new KeyValuePair<string, string>(string.Empty, "PartSlotList:VSUnitEditorUnitPartList showPosition=Inside prefabPartSlotFrame=Prefab/UI/UnitEditor/UnitSlot"),
				new KeyValuePair<string, string>("panelPartWarehouse", "Capacity:CibaTextLocalize sourceFrom=Key key=Capacity"),
				new KeyValuePair<string, string>("panelPartWarehouse", "PartWarehouse:VSUnitEditorPartWarehouseView+VSUnitEditorPartWarehouseDrop viewContent=Page0,Page1 itemCountPerPage=10 itemButtonType=Prefab/UI/UnitEditor/WarehouseSlot textCapacity=Capacity"),
				new KeyValuePair<string, string>("panelPartWarehouse", "panelPartWarehouse.PartWarehouse.VSUnitEditorPartWarehouseDrop view=null view=PartWarehouse"),
				new KeyValuePair<string, string>(string.Empty, "UnitInfo:VSUnitEditorUnitInfoPanel"),
				new KeyValuePair<string, string>("UnitInfo", "panelUnitInfo"),
				new KeyValuePair<string, string>("panelUnitInfo", "SPAdd10:VSUnitEditorSPAdd10"),
				new KeyValuePair<string, string>("panelUnitInfo", "SPReset:VSUnitEditorUnitMainSPResetButton") }
				.Concat(UnitInfo("UnitInfo"))
				.Append(new KeyValuePair<string, string>("panelUnitName", "Rename:VSUnitEditorUnitRenameButton infoName=null infoName=NickName"))
				.Append(new KeyValuePair<string, string>(string.Empty, "UnitSelect:VSUnitEditorUnitSelect"))
				.Concat(Enumerable.Range(0, StatPoint.statCount).Select(i => new KeyValuePair<string, string>("panelUnitInfo", i + ":AssembleUnitInfo_StatPoint")))
				.Concat(s_layers.Select(l =>
					new KeyValuePair<string, string>(string.Empty, "Layer" + l + ":VSUnitEditorSlotLayerButton slotLayer=" + l))).ToArray() },
			// the unit view (a unit of another player or the user's, shown as it is): the slots of the layer shown, whose part a
			// tap shows, the layer buttons and the unit's info, which shows on the panels the layer shows: its name and hull,
			// its characteristics, or its power
			{ "VSUnitViewPage", new[] {
				new KeyValuePair<string, string>(string.Empty, "PartSlotList:VSUnitViewUnitPartList showPosition=Inside prefabPartSlotFrame=Prefab/UI/UnitView/UnitViewSlot"),
				new KeyValuePair<string, string>("panelUnitInfo", "UnitInfo:VSUnitViewUnitInfoPanel") }
				.Concat(UnitInfo("panelUnitInfo.UnitInfo"))
				.Concat(s_layers.Select(l =>
					new KeyValuePair<string, string>(string.Empty, "Layer" + l + ":VSUnitViewSlotLayerButton slotLayer=" + l))).ToArray() },
			// the battle scene's values of the turret shields' locks: open once the battle's first 20 seconds are over, as
			// the quests that ask for the enemy's base destroyed or the player's turrets undamaged need; events lock them
			{ "VS2BattleMain", new[] { new KeyValuePair<string, string>(string.Empty, " eventTurretShieldLock=False eventPlayerTurretShieldLock=False"),
				// the lanes' captures and the base skills' lane indicators, with the play UI (hidden until the battle's init)
				new KeyValuePair<string, string>("uiPlay", " channelCaptures=Capture0,Capture1,Capture2 channelIndictor=Indictor0,Indictor1,Indictor2") } },
			// the battle's play UI: its skill and custom-unit buttons, the four unit buttons and the three lane areas that a
			// drag drops on (layer 28, the lanes' width, at the lanes' x: VSConst.battleVSmoveChannelPosX)
			{ "VS2BattlePlayUI", new[] {
				new KeyValuePair<string, string>(string.Empty, "buttonSkill"),
				new KeyValuePair<string, string>(string.Empty, "buttonCustomUnit") }
				.Concat(Enumerable.Range(0, 3).Select(i => new KeyValuePair<string, string>(string.Empty,
					"Lane" + i + ":BoxCollider2D size=600,4400 layer=28 localPosition=" + (i - 1) * 800 + ",0")))
				.Append(new KeyValuePair<string, string>(string.Empty, " buttonUnits=Unit0,Unit1,Unit2,Unit3 channelAreas=Lane0,Lane1,Lane2")).ToArray() },
			// the battle's result windows: the three quests with their stars, shown in a panel that fades in
			{ "VS2BattleWinUI", new[] {
				new KeyValuePair<string, string>(string.Empty, " textQuest=Quest0,Quest1,Quest2 imageQuest=Star0,Star1,Star2"),
				new KeyValuePair<string, string>(string.Empty, "Panel:CanvasGroup") } },
			{ "VS2BattleLoseUI", new[] { new KeyValuePair<string, string>(string.Empty, "Panel:CanvasGroup") } },
			{ "VSBattleCruiseWinUI", new[] { new KeyValuePair<string, string>(string.Empty, "Panel:CanvasGroup") } },
			{ "VSBattleCruiseLoseUI", new[] { new KeyValuePair<string, string>(string.Empty, "Panel:CanvasGroup") } },
			// the endless page's planet state: the planet's name and level texts, keyed in the language file
			{ "VSEndlessPlanetState", new[] {
				new KeyValuePair<string, string>(string.Empty, "textPlanetAgentName sourceFrom=Key type=Endless key=PlanetAgentName"),
				new KeyValuePair<string, string>(string.Empty, "textPlanetId sourceFrom=Key type=Endless key=PlanetId") } },
			// the settlement page's table: a Record row per settlement (image, name, production and amount, found by name)
			{ "VSSettlementPanel", Enumerable.Range(1, 4).Select(i => new KeyValuePair<string, string>("nodeTable", "Record" + i + ":RectTransform")).ToArray() },
		};

		/// <summary>Root classes of the scenes that hold the error catch (they set CibaErrorCatch.logSendAPI).</summary>
		static readonly string[] s_errorCatchScenes = { "VSFirstLoading", "VSLobbyMain", "VS2BattleMain", "VSBattleCruiseMain" };

		/// <summary>Objects of the scene that the code reaches through their class's static instance: root class -> classes.</summary>
		static readonly Dictionary<string, string[]> s_singletons = new Dictionary<string, string[]>
		{
			{ "VSFirstLoading", new[] { "CibaPopupTextWindow", "CibaModalDialogManager" } },
			{ "VSLobbyMain", new[] { "LobbyPageLabelBarAnim", "VSAccountStatePanel", "CibaPopupTextWindow", "CibaPopupFixWidthWindow",
				"CibaPopupFixWindow", "CibaPopupHyperFixWidthWindow", "ScreenLoading" } },
			{ "VS2BattleMain", new[] { "CibaModalDialogManager", "ScreenLoading", "Pathfinding.RVO.RVOSimulator", "CibaMsgScrollManager",
				"CibaPopupFixWidthWindow" } },
			{ "VSBattleCruiseMain", new[] { "CibaModalDialogManager", "ScreenLoading", "Pathfinding.RVO.RVOSimulator" } },
		};

		/// <summary>Components of the scene's main camera besides the Camera: root class -> classes.</summary>
		static readonly Dictionary<string, string[]> s_cameras = new Dictionary<string, string[]>
		{
			// the battle's camera, sized and placed to the screen over the lanes and shaken by explosions
			{ "VS2BattleMain", new[] { "BattleCamera", "VSBattleCameraAdjust" } },
		};

		/// <summary>Label bars of the lobby's page manager.</summary>
		const int labelBars = 3;

		/// <summary>Rounds of filling the placeholders' own unset fields once more (each goes a few levels deeper).</summary>
		const int deeperRounds = 2;

		/// <summary>UnityPlayerLoop.sceneLoader: creates the scene's objects; returns its root (null for a blank scene).</summary>
		public static GameObject Load(string sceneName)
		{
			if (!roots.TryGetValue(sceneName, out string[] classNames))
			{
				Console.WriteLine("[Player] scene " + sceneName + " (blank)");
				return null;
			}
			string className = classNames[0];
			Console.WriteLine("[Player] scene " + sceneName + " (" + className + ")");

			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>().orthographic = true;
			if (s_cameras.TryGetValue(className, out string[] cameraClasses))
				foreach (string name in cameraClasses)
					camera.AddComponent(FindType(name));
			new GameObject("EventSystem").AddComponent<EventSystem>();

			GameObject root = new GameObject(className);
			root.SetActive(false);
			Transform holder = new GameObject("Placeholders", typeof(RectTransform)).transform; // UI objects sit on a canvas
			holder.SetParent(root.transform, false);
			foreach (string name in classNames)
				Fill(root.AddComponent(FindType(name)), holder, true);
			Component component = root.GetComponent(FindType(className));
			Place(component, holder);
			if (sceneName != className)
				Place(component, holder, sceneName);
			if (Array.IndexOf(s_errorCatchScenes, className) >= 0)
				Place(component, holder, "ErrorCatch");
			if (s_singletons.TryGetValue(className, out string[] singletons))
				foreach (string singleton in singletons)
					Add(singleton, singleton, holder, holder, false);
			// the lobby's page label bars: bar i holds i + 1 label buttons (a page shows up to two labels and "go back")
			foreach (LobbyPageManager pages in root.GetComponentsInChildren<LobbyPageManager>(true))
			{
				pages.subLabelBarList = new LobbyPageLabelBar[labelBars];
				for (int i = 0; i < labelBars; i++)
				{
					Transform bar = new GameObject("LabelBar" + (i + 1), typeof(RectTransform)).transform;
					bar.SetParent(holder, false);
					for (int j = 0; j <= i; j++)
						Add("Label" + j, "LobbyPageLabelButton", bar, holder, true).gameObject.AddComponent<Button>();
					pages.subLabelBarList[i] = bar.gameObject.AddComponent<LobbyPageLabelBar>();
				}
			}
			for (int round = 0; round < deeperRounds; round++)
				foreach (MonoBehaviour placeholder in holder.GetComponentsInChildren<MonoBehaviour>(true))
					Fill(placeholder, holder, false);
			// the objects placed bring their own places in turn
			HashSet<Component> placed = new HashSet<Component> { component };
			for (int count = 0; count != placed.Count; )
			{
				count = placed.Count;
				foreach (MonoBehaviour page in root.GetComponentsInChildren<MonoBehaviour>(true))
					if (placed.Add(page))
						Place(page, holder);
			}
			// a modal dialog manager's panelPrefab holds the dialogs placed in the scene: none are, so each loads from its prefab;
			// a UI object, as the dialogs it takes back are (a popup's fade places it within its parent's rect)
			foreach (CibaModalDialogManager manager in root.GetComponentsInChildren<CibaModalDialogManager>(true))
			{
				manager.panelPrefab = new GameObject("panelPrefab", typeof(RectTransform));
				manager.panelPrefab.transform.SetParent(manager.transform, false);
			}
			root.SetActive(true);
			return root;
		}

		/// <summary>Puts the objects that c's class (or the entry named key) finds by place (s_places) there (below the root, and
		/// those of a named entry: placeholders, standing for scene objects).</summary>
		static void Place(Component c, Transform holder, string key = null)
		{
			if (!s_places.TryGetValue(key ?? c.GetType().Name, out KeyValuePair<string, string>[] places))
				return;
			foreach (KeyValuePair<string, string> place in places)
			{
				string[] settings = place.Value.Split(' ');
				string[] child = settings[0].Split(':');
				Component added = c;
				Transform parent = place.Key == string.Empty ? c.transform : Field(c, place.Key).transform;
				if (settings[0] != string.Empty)
				{
					if (child.Length == 1)
					{
						added = Field(c, child[0]);
						added.transform.SetParent(parent, false);
					}
					else
						added = Add(child[0], child[1], parent, holder, true, key != null || c.transform.parent != null);
				}
				for (int i = 1; i < settings.Length; i++)
				{
					string[] setting = settings[i].Split('=');
					Transform owner = added == c ? parent : added.transform;
					FieldInfo field = added.GetType().GetField(setting[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (field != null)
					{
						if (setting[1] == "null") // the placeholder that the fill set goes
							UnityEngine.Object.DestroyImmediate(((Component)field.GetValue(added)).gameObject);
						field.SetValue(added, Value(field.FieldType, setting[1], owner, c.transform));
						continue;
					}
					object target = new object[] { added, added.gameObject, added.transform }.First(o => o.GetType().GetProperty(setting[0]) != null);
					PropertyInfo property = target.GetType().GetProperty(setting[0]);
					property.SetValue(target, Value(property.PropertyType, setting[1], owner, c.transform));
				}
			}
		}

		/// <summary>A value from its text: null for "null"; for an object, the prefab of that path under Resources (a name with a
		/// '/'), else the object of that name below the placing component (or a new placeholder child of owner); "a,b" for an
		/// array; a vector "x,y[,z]"; else an enum or number.</summary>
		static object Value(Type type, string text, Transform owner, Transform below)
		{
			if (text == "null")
				return null;
			if (type.IsArray)
			{
				string[] names = text.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), names.Length);
				for (int i = 0; i < names.Length; i++)
					array.SetValue(Value(type.GetElementType(), names[i], owner, below), i);
				return array;
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				if (text.Contains('/'))
					return Resources.Load(text, type);
				Transform t = below.GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == text);
				if (t == null)
				{
					t = UnityPlayerLoop.CreatePlaceholder(text).transform;
					t.SetParent(owner, false);
				}
				return type == typeof(GameObject) ? (object)t.gameObject : t.GetComponent(type);
			}
			if (type == typeof(Vector2) || type == typeof(Vector3))
			{
				float[] v = text.Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).Append(0f).ToArray();
				return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
			}
			return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>The places of a shop page's main panel: a column page per column with its scroll content, a toggle per column
		/// and the item prefab of each column; the first column shown.</summary>
		static KeyValuePair<string, string>[] ShopColumns(params string[] columns)
		{
			return new[] { new KeyValuePair<string, string>(string.Empty, " toggleGroup=Tabs") }.Concat(columns.SelectMany(c => new[] {
				new KeyValuePair<string, string>(string.Empty, c + ":CibaMultiPageSub"),
				new KeyValuePair<string, string>(c, "Content:UI.VerticalLayoutGroup"),
				new KeyValuePair<string, string>(string.Empty, "Toggle" + c + ":UI.Toggle m_Group=Tabs") }))
				.Append(new KeyValuePair<string, string>(string.Empty, " autoInitPageOnEnable=True panelSub=" + string.Join(",", columns)
					+ " toggle=" + string.Join(",", columns.Select(c => "Toggle" + c)) + " prefabShopItem=" + string.Join(",", columns.Select(c => "Prefab/UI/Shop/ShopItem"))))
				.ToArray();
		}

		/// <summary>The places of a unit page's panels that show its unit's info, under the info panel (its path): the name and
		/// hull, the characteristics and the power.</summary>
		static IEnumerable<KeyValuePair<string, string>> UnitInfo(string infoPanel)
		{
			return new[] {
				new KeyValuePair<string, string>(infoPanel, "panelUnitName"),
				new KeyValuePair<string, string>(infoPanel, "panelUnitCharAll"),
				new KeyValuePair<string, string>(infoPanel, "panelUnitCharPower"),
				new KeyValuePair<string, string>("panelUnitName", "NickName:AssembleUnitInfo_NickName"),
				new KeyValuePair<string, string>("panelUnitName", "UnitName:AssembleUnitInfo_UnitName"),
				new KeyValuePair<string, string>("panelUnitCharPower", "Power:AssembleUnitInfo_Power") }
				.Concat(new[] { "HP", "MoveSpeed", "ShieldHP", "Attack", "Power", "Armor", "Score" }.Select(n =>
					new KeyValuePair<string, string>("panelUnitCharAll", n + ":AssembleUnitInfo_CharItem")));
		}

		/// <summary>Fills c's unset fields, then moves the placeholders this made below c (but c's own, with keepOwn) to the holder.</summary>
		static void Fill(Component c, Transform holder, bool keepOwn)
		{
			List<Transform> before = new List<Transform>(c.transform.GetComponentsInChildren<Transform>(true));
			UnityPlayerLoop.FillPlaceholders(c);
			foreach (Transform t in c.transform.GetComponentsInChildren<Transform>(true))
				if (!before.Contains(t) && !(keepOwn && t.parent == c.transform))
					t.SetParent(holder, false);
		}

		/// <summary>Adds an object named name with a component of class className ("A+B": of each) under parent, its fields filled
		/// (with keepOwn, its own placeholders stay its children: a lobby page's panels hide with the page); returns the first.</summary>
		static Component Add(string name, string className, Transform parent, Transform holder, bool keepOwn, bool placeholder = false)
		{
			GameObject go = placeholder ? UnityPlayerLoop.CreatePlaceholder(name) : new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			Component first = null;
			foreach (string type in className.Split('+'))
			{
				Component c = go.AddComponent(FindType(type));
				Fill(c, holder, keepOwn);
				first = first ?? c;
			}
			return first;
		}

		/// <summary>A component class of the game, of a plug-in (by full name), or of the engine.</summary>
		static Type FindType(string name, bool throwOnError = true)
		{
			return Assembly.Load("WelveNo").GetType(name) ?? typeof(Pathfinding.RVO.RVOSimulator).Assembly.GetType(name)
				?? typeof(Component).Assembly.GetType("UnityEngine." + name, throwOnError);
		}

		/// <summary>The object that a path of fields ("ui.pageManager") from c leads to (a name that is no field: the child of
		/// that name, else the component of that class, else a new child).</summary>
		static Component Field(Component c, string path)
		{
			object value = c;
			foreach (string name in path.Split('.'))
			{
				FieldInfo field = value.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				Transform t = (value as Component)?.transform ?? ((GameObject)value).transform;
				Type type = field == null && t.Cast<Transform>().All(child => child.name != name) ? FindType(name, false) : null;
				value = field != null ? field.GetValue(value) : type != null ? t.GetComponent(type) : t.Find(name);
			}
			return value as Component ?? ((GameObject)value).transform;
		}
	}
}
