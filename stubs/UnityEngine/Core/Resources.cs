// Stand-in for Unity's UnityEngine.Resources: loads from the files under
// <dataPath>/Resources/<path>.<any extension> (names matched case-insensitively when there is no
// exact match). Data files become TextAssets; a .prefab file the prefab it describes (PrefabText);
// other art and prefabs, with or without a file, are blank placeholders; a missing TextAsset is null.
// Repeated loads give the same object.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		internal static void Reset()
		{
			s_cache.Clear();
		}

		static string Root
		{
			get { return Path.Combine(UnityPlayerLoop.dataPath, "Resources"); }
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = FindFile(path, systemTypeInstance);
			string key = (file ?? "missing:" + path.ToLowerInvariant()) + "|" + systemTypeInstance.FullName;
			if (s_cache.TryGetValue(key, out Object cached) && cached)
				return cached;
			Object asset = file != null
				? Assets.Make(systemTypeInstance, Assets.NameOf(file), Path.GetExtension(file), () => File.ReadAllBytes(file))
				: Assets.Missing(systemTypeInstance, Assets.NameOf(path));
			if (asset != null)
				s_cache[key] = asset;
			return asset;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			string dir = ResolveDir(path);
			if (dir != null)
			{
				List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
				files.Sort(StringComparer.Ordinal);
				foreach (string file in files)
				{
					if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) || !Assets.Fits(typeof(T), Path.GetExtension(file)))
						continue;
					string key = file + "|" + typeof(T).FullName;
					if (!s_cache.TryGetValue(key, out Object asset) || !asset)
					{
						asset = Assets.Make(typeof(T), Assets.NameOf(file), Path.GetExtension(file), () => File.ReadAllBytes(file));
						s_cache[key] = asset;
					}
					if (asset is T t)
						list.Add(t);
				}
			}
			else if (FindFile(path, typeof(T)) != null)
				list.Add(Load<T>(path));
			return list.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}

		/// <summary>The file standing for path that a T can be loaded from, or null.</summary>
		static string FindFile(string path, Type type)
		{
			string p = path.Replace('\\', '/').Trim('/');
			int slash = p.LastIndexOf('/');
			string dir = ResolveDir(slash < 0 ? string.Empty : p.Substring(0, slash));
			if (dir == null)
				return null;
			string name = p.Substring(slash + 1);
			string loose = null;
			foreach (string file in Directory.GetFiles(dir))
			{
				if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) || !Assets.Fits(type, Path.GetExtension(file)))
					continue;
				string n = Path.GetFileNameWithoutExtension(file);
				if (n == name)
					return file;
				if (loose == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase))
					loose = file;
			}
			return loose;
		}

		/// <summary>The folder Resources/relative, following each part case-insensitively if needed.</summary>
		static string ResolveDir(string relative)
		{
			string dir = Root;
			if (!Directory.Exists(dir))
				return null;
			foreach (string part in relative.Replace('\\', '/').Split('/'))
			{
				if (part.Length == 0)
					continue;
				string next = Path.Combine(dir, part);
				if (!Directory.Exists(next))
				{
					next = null;
					foreach (string d in Directory.GetDirectories(dir))
						if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase))
						{
							next = d;
							break;
						}
					if (next == null)
						return null;
				}
				dir = next;
			}
			return dir;
		}
	}
}
