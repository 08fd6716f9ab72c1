// Stand-in for the Unity player: the program that starts the game. It does the player's part and
// no more: points the engine stand-in at the game's data folder, sets the invariant culture, loads
// the first scene (VSFirstLoading) and runs frames in real time, printing the log and what the
// screen's texts show, until Application.Quit or a limit given on the command line. It also plays
// the user's taps (--press). Scenes are created by Scenes.Load.
//
// usage: UnityPlayer [--data DIR] [--persistent DIR] [--frames N] [--seconds S]
//                    [--scene NAME [--scene-seconds S]] [--press OBJECT]...
//   --data DIR          the folder holding Resources/ and StreamingAssets/ (default: env
//                       UNITY_DATA_PATH, else 001_WelveNo/Assets of the checkout)
//   --persistent DIR    Application.persistentDataPath (default: env UNITY_PERSISTENT_DATA_PATH,
//                       else PersistentData/ of the checkout)
//   --frames N, --seconds S   stop after N frames or S seconds (exit code 0, or 1 with --scene)
//   --scene NAME        stop once scene NAME is loaded and has run --scene-seconds (default 5)
//   --press OBJECT      tap the button on the object named OBJECT once it can be tapped
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityPlayer
{
	public static class Program
	{
		static readonly Dictionary<Text, string> s_shown = new Dictionary<Text, string>();

		public static int Main(string[] args)
		{
			string data = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
			string persistent = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
			int maxFrames = 0;
			float maxSeconds = 0f;
			string untilScene = null;
			float sceneSeconds = 5f;
			List<string> presses = new List<string>();
			for (int i = 0; i < args.Length; i++)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i])
				{
					case "--data": data = value; i++; break;
					case "--persistent": persistent = value; i++; break;
					case "--frames": maxFrames = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
					case "--seconds": maxSeconds = float.Parse(value, CultureInfo.InvariantCulture); i++; break;
					case "--scene": untilScene = value; i++; break;
					case "--scene-seconds": sceneSeconds = float.Parse(value, CultureInfo.InvariantCulture); i++; break;
					case "--press": presses.Add(value); i++; break;
					default:
						Console.Error.WriteLine("unknown argument: " + args[i]);
						return 2;
				}
			}

			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;

			string checkout = FindCheckout();
			if (data == null && checkout != null)
				data = Path.Combine(checkout, "001_WelveNo", "Assets");
			if (persistent == null && checkout != null)
				persistent = Path.Combine(checkout, "PersistentData");
			if (data != null)
				UnityPlayerLoop.dataPath = Path.GetFullPath(data);
			if (persistent != null)
				UnityPlayerLoop.persistentDataPath = Path.GetFullPath(persistent);
			Console.WriteLine("[Player] data " + UnityPlayerLoop.dataPath);
			Console.WriteLine("[Player] persistent data " + UnityPlayerLoop.persistentDataPath);

			UnityPlayerLoop.sceneLoader = Scenes.Load;
			SceneManager.LoadScene(Scenes.first);

			float sceneSince = -1f;
			while (true)
			{
				UnityPlayerLoop.RunFrame();
				ShowScreen();
				for (int i = presses.Count - 1; i >= 0; i--)
					if (Press(presses[i]))
						presses.RemoveAt(i);

				if (UnityPlayerLoop.quitRequested)
				{
					Console.WriteLine("[Player] Application.Quit");
					return Exit(0);
				}
				if (untilScene != null && sceneSince < 0f && SceneManager.GetActiveScene().name == untilScene)
				{
					sceneSince = Time.unscaledTime;
					Console.WriteLine("[Player] reached scene " + untilScene);
				}
				if (sceneSince >= 0f && Time.unscaledTime - sceneSince >= sceneSeconds)
				{
					Console.WriteLine("[Player] scene " + untilScene + " ran " + sceneSeconds.ToString(CultureInfo.InvariantCulture) + " s");
					return Quit(0);
				}
				if ((maxFrames > 0 && Time.frameCount >= maxFrames) || (maxSeconds > 0f && Time.unscaledTime >= maxSeconds))
				{
					Console.WriteLine("[Player] limit reached in scene " + SceneManager.GetActiveScene().name);
					return Quit(untilScene == null ? 0 : 1);
				}
			}
		}

		/// <summary>The checkout holding 001_WelveNo/Assets, searched upward from here and from the program.</summary>
		static string FindCheckout()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					if (Directory.Exists(Path.Combine(dir.FullName, "001_WelveNo", "Assets")))
						return dir.FullName;
			return null;
		}

		/// <summary>Closing the player: the scripts get OnApplicationQuit, posted work runs once more.</summary>
		static int Quit(int code)
		{
			Application.Quit();
			UnityPlayerLoop.RunFrame();
			return Exit(code);
		}

		static int Exit(int code)
		{
			Console.Out.Flush();
			Environment.Exit(code);
			return code;
		}

		/// <summary>Prints a text of the active scene when what it says changes (not counting numbers and dots).</summary>
		static void ShowScreen()
		{
			foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
				foreach (Text text in root.GetComponentsInChildren<Text>())
				{
					string plain = Regex.Replace(text.text ?? string.Empty, "<[^>]*>", string.Empty).Trim();
					string stem = Regex.Replace(plain, @"[\d.]+", string.Empty).Trim();
					if (!Regex.IsMatch(stem, @"\p{L}"))
						continue;
					if (s_shown.TryGetValue(text, out string shown) && shown == stem)
						continue;
					s_shown[text] = stem;
					Console.WriteLine("[Screen] " + text.name + ": " + plain);
				}
		}

		/// <summary>Taps the button on the active object named name if it can be tapped now.</summary>
		public static bool Press(string name)
		{
			foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
				foreach (Button button in root.GetComponentsInChildren<Button>())
				{
					if (button.gameObject.name != name || !button.interactable)
						continue;
					bool blocked = false;
					for (Transform t = button.transform; t != null; t = t.parent)
						foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
							blocked |= !group.interactable;
					if (blocked)
						continue;
					Console.WriteLine("[Player] press " + name);
					button.onClick.Invoke();
					return true;
				}
			return false;
		}
	}
}
