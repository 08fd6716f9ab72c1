// Stand-in for the Unity player's scenes: the game came without scene files, so loading a scene
// creates what the scene would hold: its root object with the scene's root component and, for the
// game's scenes, FullScreenBlockController (VS2BattleMain and VSBattleCruiseMain take it from their
// own object), their unset serialized fields filled with blank placeholders as the scene would have
// set them, the main
// camera (orthographic, tag MainCamera) and the EventSystem. A scene the code names that has no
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

		/// <summary>How many levels of placeholders get their own fields filled.</summary>
		const int fillDepth = 3;

		/// <summary>Placeholders that the scene keeps inside another one: root class -> (parent field, child fields).</summary>
		static readonly Dictionary<string, KeyValuePair<string, string[]>> s_inside = new Dictionary<string, KeyValuePair<string, string[]>>
		{
			{ "VSFirstLoading", new KeyValuePair<string, string[]>("userLoginPanel", new[] { "buttonGuestEnter", "buttonSignIn", "buttonNewRegister" }) },
		};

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
			Assembly game = Assembly.Load("WelveNo");
			foreach (string name in classNames)
				Fill(root.AddComponent(game.GetType(name, true)), 0);
			Component component = root.GetComponent(game.GetType(className, true));
			if (s_inside.TryGetValue(className, out KeyValuePair<string, string[]> inside))
			{
				Transform parent = Field(component, inside.Key).transform;
				foreach (string child in inside.Value)
					Field(component, child).transform.SetParent(parent, false);
			}
			root.SetActive(true);
			return root;
		}

		/// <summary>Fills c's unset fields and, a few levels down, those of the placeholders made for them.</summary>
		static void Fill(Component c, int depth)
		{
			List<Transform> before = new List<Transform>(c.transform.GetComponentsInChildren<Transform>(true));
			UnityPlayerLoop.FillPlaceholders(c);
			if (depth >= fillDepth)
				return;
			foreach (Transform t in c.transform.GetComponentsInChildren<Transform>(true))
				if (!before.Contains(t))
					foreach (MonoBehaviour child in t.GetComponents<MonoBehaviour>())
						Fill(child, depth + 1);
		}

		static Component Field(Component component, string name)
		{
			object value = component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(component);
			return value as Component ?? ((GameObject)value).transform;
		}
	}
}
