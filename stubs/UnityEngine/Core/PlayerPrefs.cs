// Stand-in for Unity's UnityEngine.PlayerPrefs: typed key/value settings kept in the file
// PlayerPrefs.json in the persistent data folder, read on first use and written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// key -> [type ("i", "f" or "s"), value]
		static Dictionary<string, string[]> s_prefs;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (s_prefs == null)
				{
					string path = FilePath;
					s_prefs = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? new Dictionary<string, string[]>()
						: new Dictionary<string, string[]>();
				}
				return s_prefs;
			}
		}

		/// <summary>Forgets the cached values so that the next use reads the file again.</summary>
		internal static void Unload()
		{
			s_prefs = null;
		}

		static void Set(string key, string type, string value)
		{
			Prefs[key] = new[] { type, value };
			Save();
		}

		static string Get(string key, string type)
		{
			return Prefs.TryGetValue(key, out string[] entry) && entry.Length == 2 && entry[0] == type ? entry[1] : null;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "i");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, "f");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value)
		{
			Set(key, "s", value ?? string.Empty);
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, "s") ?? defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Prefs.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Prefs.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
		}
	}
}
