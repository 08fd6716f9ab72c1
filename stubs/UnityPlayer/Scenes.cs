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
// windows, the lobby's label bar and account panel) are added. A scene the code names that has no
// root class here (the additive Chapter scenes) loads blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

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
		};

		/// <summary>Objects found by place: root class -> (parent field path, child field or new child "name:Class").</summary>
		static readonly Dictionary<string, KeyValuePair<string, string>[]> s_places = new Dictionary<string, KeyValuePair<string, string>[]>
		{
			{ "VSFirstLoading", new[] {
				new KeyValuePair<string, string>("userLoginPanel", "buttonGuestEnter"),
				new KeyValuePair<string, string>("userLoginPanel", "buttonSignIn"),
				new KeyValuePair<string, string>("userLoginPanel", "buttonNewRegister") } },
			{ "VSLobbyMain", new[] {
				new KeyValuePair<string, string>("ui.pageManager", "World:VSWorldPage"),
				new KeyValuePair<string, string>("ui.pageManager.sideButtonPanel", "Grid:RectTransform") } },
		};

		/// <summary>Objects of the scene that the code reaches through their class's static instance: root class -> classes.</summary>
		static readonly Dictionary<string, string[]> s_singletons = new Dictionary<string, string[]>
		{
			{ "VSFirstLoading", new[] { "CibaPopupTextWindow" } },
			{ "VSLobbyMain", new[] { "LobbyPageLabelBarAnim", "VSAccountStatePanel", "CibaPopupTextWindow", "CibaPopupFixWidthWindow",
				"CibaPopupFixWindow", "CibaPopupHyperFixWidthWindow" } },
		};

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
			Transform holder = new GameObject("Placeholders").transform;
			holder.SetParent(root.transform, false);
			foreach (string name in classNames)
				Fill(root.AddComponent(FindType(name)), holder, true);
			Component component = root.GetComponent(FindType(className));
			if (s_places.TryGetValue(className, out KeyValuePair<string, string>[] places))
				foreach (KeyValuePair<string, string> place in places)
				{
					Transform parent = Field(component, place.Key).transform;
					string[] child = place.Value.Split(':');
					if (child.Length == 1)
						Field(component, child[0]).transform.SetParent(parent, false);
					else
						Add(child[0], child[1], parent, holder);
				}
			if (s_singletons.TryGetValue(className, out string[] singletons))
				foreach (string singleton in singletons)
					Add(singleton, singleton, holder, holder);
			for (int round = 0; round < deeperRounds; round++)
				foreach (MonoBehaviour placeholder in holder.GetComponentsInChildren<MonoBehaviour>(true))
					Fill(placeholder, holder, false);
			root.SetActive(true);
			return root;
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

		/// <summary>Adds an object named name with a component of class className under parent, its fields filled.</summary>
		static void Add(string name, string className, Transform parent, Transform holder)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			go.transform.SetParent(parent, false);
			Fill(go.AddComponent(FindType(className)), holder, false);
		}

		/// <summary>A component class of the game, or of the engine.</summary>
		static Type FindType(string name)
		{
			return Assembly.Load("WelveNo").GetType(name) ?? typeof(Component).Assembly.GetType("UnityEngine." + name, true);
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
