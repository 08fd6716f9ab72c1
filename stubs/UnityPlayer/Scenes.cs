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
// windows, the lobby's label bar and account panel) are added. The additive Chapter scenes hold the
// bridge that hands the world map to the lobby's chapter page. A scene the code names that has no
// root class here loads blank.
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

		/// <summary>Objects found by place: root or page class -> (parent field path, "" for the object itself; child field
		/// or new child "name:Class", optionally followed by " field=value" settings, which stand alone for the object's own
		/// fields; a value "a,b" of an array field names placeholder children).</summary>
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
				new KeyValuePair<string, string>("ui.pageManager", "Chapter1:VSChapterPage isSceneLoad=True chapterId=1"),
				new KeyValuePair<string, string>("ui.pageManager", "Chapter2:VSChapterPage isSceneLoad=True chapterId=2"),
				new KeyValuePair<string, string>("ui.pageManager", "Chapter3:VSChapterPage isSceneLoad=True chapterId=3"),
				new KeyValuePair<string, string>("ui.pageManager", "Chapter4:VSChapterPage isSceneLoad=True chapterId=4"),
				new KeyValuePair<string, string>("ui.pageManager.sideButtonPanel", "Grid:RectTransform") } },
			// the top bar's fuel: amount, recovery time and the description on a tap
			{ "VSAccountStatePanel", new[] { new KeyValuePair<string, string>("panelFuel", "Fuel:VSFuelPanel") } },
			// the cruise page: the fleet panels' five unit slots, the edit panel's five unit slots and its list of units
			{ "VSCruisePage", new[] {
				new KeyValuePair<string, string>("panelFleetEdit", "UnitList:VSCruiseFleetItemListView viewContent=Page0,Page1 itemCountPerPage=10") }
				.Concat(Enumerable.Range(0, 5).SelectMany(i => new[] {
					new KeyValuePair<string, string>("panelMainView.panelFleet1.slotsNode", "Slot" + i + ":RectTransform"),
					new KeyValuePair<string, string>("panelMainView.panelFleet2.slotsNode", "Slot" + i + ":RectTransform"),
					new KeyValuePair<string, string>("panelFleetEdit", "UnitSlot" + i + ":VSCruiseFleetInUseSlot type=Unit slotId=" + i) })).ToArray() },
			// the battle scene's values of the turret shields' locks: open once the battle's first 20 seconds are over, as
			// the quests that ask for the enemy's base destroyed or the player's turrets undamaged need; events lock them
			{ "VS2BattleMain", new[] { new KeyValuePair<string, string>(string.Empty, " eventTurretShieldLock=False eventPlayerTurretShieldLock=False") } },
			// the battle's result windows: the three quests with their stars, shown in a panel that fades in
			{ "VS2BattleWinUI", new[] {
				new KeyValuePair<string, string>(string.Empty, " textQuest=Quest0,Quest1,Quest2 imageQuest=Star0,Star1,Star2"),
				new KeyValuePair<string, string>(string.Empty, "Panel:CanvasGroup") } },
			{ "VS2BattleLoseUI", new[] { new KeyValuePair<string, string>(string.Empty, "Panel:CanvasGroup") } },
			{ "VSBattleCruiseWinUI", new[] { new KeyValuePair<string, string>(string.Empty, "Panel:CanvasGroup") } },
			{ "VSBattleCruiseLoseUI", new[] { new KeyValuePair<string, string>(string.Empty, "Panel:CanvasGroup") } },
			// the settlement page's table: a Record row per settlement (image, name, production and amount, found by name)
			{ "VSSettlementPanel", Enumerable.Range(1, 4).Select(i => new KeyValuePair<string, string>("nodeTable", "Record" + i + ":RectTransform")).ToArray() },
			// the world map's planets, each opening its text in the book on a tap
			{ "VSWorldPage", new[] { new KeyValuePair<string, string>("goWorldObject", "Plant1:PlantManager plantName=Plant1") } },
		};

		/// <summary>Objects of the scene that the code reaches through their class's static instance: root class -> classes.</summary>
		static readonly Dictionary<string, string[]> s_singletons = new Dictionary<string, string[]>
		{
			{ "VSFirstLoading", new[] { "CibaPopupTextWindow", "CibaModalDialogManager" } },
			{ "VSLobbyMain", new[] { "LobbyPageLabelBarAnim", "VSAccountStatePanel", "CibaPopupTextWindow", "CibaPopupFixWidthWindow",
				"CibaPopupFixWindow", "CibaPopupHyperFixWidthWindow", "ScreenLoading" } },
			{ "VS2BattleMain", new[] { "CibaModalDialogManager", "ScreenLoading", "Pathfinding.RVO.RVOSimulator", "CibaMsgScrollManager" } },
			{ "VSBattleCruiseMain", new[] { "CibaModalDialogManager", "ScreenLoading", "Pathfinding.RVO.RVOSimulator" } },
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
			new GameObject("EventSystem").AddComponent<EventSystem>();

			GameObject root = new GameObject(className);
			root.SetActive(false);
			Transform holder = new GameObject("Placeholders", typeof(RectTransform)).transform; // UI objects sit on a canvas
			holder.SetParent(root.transform, false);
			foreach (string name in classNames)
				Fill(root.AddComponent(FindType(name)), holder, true);
			Component component = root.GetComponent(FindType(className));
			Place(component, holder);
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
			foreach (MonoBehaviour page in root.GetComponentsInChildren<MonoBehaviour>(true))
				if (page != component)
					Place(page, holder);
			// a modal dialog manager's panelPrefab holds the dialogs placed in the scene: none are, so each loads from its prefab
			foreach (CibaModalDialogManager manager in root.GetComponentsInChildren<CibaModalDialogManager>(true))
			{
				manager.panelPrefab = new GameObject("panelPrefab");
				manager.panelPrefab.transform.SetParent(manager.transform, false);
			}
			root.SetActive(true);
			return root;
		}

		/// <summary>Puts the objects that c's class finds by place (s_places) there (below the root: placeholders, standing for scene objects).</summary>
		static void Place(Component c, Transform holder)
		{
			if (!s_places.TryGetValue(c.GetType().Name, out KeyValuePair<string, string>[] places))
				return;
			foreach (KeyValuePair<string, string> place in places)
			{
				string[] settings = place.Value.Split(' ');
				string[] child = settings[0].Split(':');
				Component added = c;
				if (settings[0] != string.Empty)
				{
					Transform parent = place.Key == string.Empty ? c.transform : Field(c, place.Key).transform;
					if (child.Length == 1)
					{
						Field(c, child[0]).transform.SetParent(parent, false);
						continue;
					}
					added = Add(child[0], child[1], parent, holder, true, c.transform.parent != null);
				}
				for (int i = 1; i < settings.Length; i++)
				{
					string[] setting = settings[i].Split('=');
					FieldInfo field = added.GetType().GetField(setting[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					field.SetValue(added, Value(field.FieldType, setting[1], added.transform));
				}
			}
		}

		/// <summary>A field's value from its text: placeholder children named by "a,b" for an array of components, else an enum or number.</summary>
		static object Value(Type type, string text, Transform owner)
		{
			if (type.IsArray)
			{
				string[] names = text.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), names.Length);
				for (int i = 0; i < names.Length; i++)
				{
					GameObject go = UnityPlayerLoop.CreatePlaceholder(names[i]);
					go.transform.SetParent(owner, false);
					array.SetValue(go.GetComponent(type.GetElementType()), i);
				}
				return array;
			}
			return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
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

		/// <summary>Adds an object named name with a component of class className under parent, its fields filled
		/// (with keepOwn, its own placeholders stay its children: a lobby page's panels hide with the page).</summary>
		static Component Add(string name, string className, Transform parent, Transform holder, bool keepOwn, bool placeholder = false)
		{
			GameObject go = placeholder ? UnityPlayerLoop.CreatePlaceholder(name) : new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			Component c = go.AddComponent(FindType(className));
			Fill(c, holder, keepOwn);
			return c;
		}

		/// <summary>A component class of the game, of a plug-in (by full name), or of the engine.</summary>
		static Type FindType(string name)
		{
			return Assembly.Load("WelveNo").GetType(name) ?? typeof(Pathfinding.RVO.RVOSimulator).Assembly.GetType(name)
				?? typeof(Component).Assembly.GetType("UnityEngine." + name, true);
		}

		/// <summary>The object that a path of fields ("ui.pageManager") from c leads to.</summary>
		static Component Field(Component c, string path)
		{
			object value = c;
			foreach (string name in path.Split('.'))
				value = value.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(value);
			return value as Component ?? ((GameObject)value).transform;
		}
	}
}
