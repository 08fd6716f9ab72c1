// Stand-in for Unity's UnityEngine.Application (and the RuntimePlatform and SystemLanguage enums):
// paths and settings come from UnityPlayerLoop; Quit only flags the request and sends
// OnApplicationQuit; the platform is a Linux player.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Faroese = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Hungarian = 18,
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handlers = logMessageReceived;
			if (handlers != null)
				handlers(condition, stackTrace, type);
		}

		public static string dataPath
		{
			get { return UnityPlayerLoop.dataPath; }
		}

		public static string streamingAssetsPath
		{
			get { return UnityPlayerLoop.dataPath + "/StreamingAssets"; }
		}

		public static string persistentDataPath
		{
			get
			{
				string path = UnityPlayerLoop.persistentDataPath;
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static RuntimePlatform platform
		{
			// Always LinuxPlayer, whatever the host; Unity reports the platform the player
			// actually runs on.
			get { return RuntimePlatform.LinuxPlayer; }
		}

		/// <summary>From the environment variable UNITY_SYSTEM_LANGUAGE (an enum name); English by default.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
				if (!string.IsNullOrEmpty(env) && Enum.TryParse(env, true, out SystemLanguage lang))
					return lang;
				return SystemLanguage.English;
			}
		}

		public static string version
		{
			get { return UnityPlayerLoop.version; }
		}

		public static string productName
		{
			get { return UnityPlayerLoop.productName; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static bool isPlaying
		{
			// Always true here; in Unity this is false in the Editor outside Play mode.
			get { return true; }
		}

		public static void Quit()
		{
			if (UnityPlayerLoop.quitRequested)
				return;
			UnityPlayerLoop.quitRequested = true;
			UnityPlayerLoop.SendToAll("OnApplicationQuit", null);
		}

		public static void OpenURL(string url)
		{
			// Only logs the URL; Unity would open it with the system's default handler.
			Debug.Log("Application.OpenURL: " + url);
		}
	}
}
