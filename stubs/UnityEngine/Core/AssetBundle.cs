// Stand-in for Unity's UnityEngine.AssetBundle: an AssetBundle file is a zip of its assets. An asset
// is found by its entry's full path or file name, with or without extension, ignoring case; data
// entries load as TextAssets, art and prefabs as blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		static readonly HashSet<string> s_openFiles = new HashSet<string>();

		readonly string m_file;
		readonly List<string> m_entries = new List<string>();
		readonly Dictionary<string, byte[]> m_data = new Dictionary<string, byte[]>();
		readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

		AssetBundle(string file, byte[] zip)
		{
			m_file = file;
			using (ZipArchive archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
				foreach (ZipArchiveEntry e in archive.Entries)
				{
					if (e.FullName.EndsWith("/"))
						continue;
					using (Stream s = e.Open())
					using (MemoryStream ms = new MemoryStream())
					{
						s.CopyTo(ms);
						m_data[e.FullName] = ms.ToArray();
					}
					m_entries.Add(e.FullName);
				}
		}

		internal static void Reset()
		{
			s_openFiles.Clear();
		}

		public static AssetBundle LoadFromFile(string path)
		{
			string full = Path.GetFullPath(path);
			if (!File.Exists(full))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			if (s_openFiles.Contains(full))
			{
				Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
				return null;
			}
			AssetBundle bundle = Open(full, File.ReadAllBytes(full));
			if (bundle != null)
			{
				bundle.name = Path.GetFileName(full);
				s_openFiles.Add(full);
			}
			return bundle;
		}

		public static AssetBundle LoadFromMemory(byte[] binary)
		{
			return Open(null, binary);
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			// Loads the whole bundle at once before returning, so the request is already finished;
			// Unity reads the file in the background.
			return new AssetBundleCreateRequest(LoadFromFile(path));
		}

		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary)
		{
			// Also finished on return; Unity decodes the bytes in the background.
			return new AssetBundleCreateRequest(LoadFromMemory(binary));
		}

		static AssetBundle Open(string file, byte[] zip)
		{
			try
			{
				return new AssetBundle(file, zip);
			}
			catch (InvalidDataException)
			{
				Debug.LogError("Failed to decompress data for the AssetBundle '" + file + "'.");
				return null;
			}
		}

		/// <summary>Entries matching name (full path or file name, with or without extension, any case).</summary>
		IEnumerable<string> Matches(string name)
		{
			string n = name.Replace('\\', '/').ToLowerInvariant();
			foreach (string entry in m_entries)
			{
				string e = entry.ToLowerInvariant();
				string file = Path.GetFileName(e);
				if (e == n || StripExtension(e) == n || file == n || StripExtension(file) == n)
					yield return entry;
			}
		}

		static string StripExtension(string path)
		{
			string ext = Path.GetExtension(path);
			return ext.Length == 0 ? path : path.Substring(0, path.Length - ext.Length);
		}

		Object Asset(string entry, Type type)
		{
			string key = entry + "|" + type.FullName;
			if (m_loaded.TryGetValue(key, out Object cached) && cached)
				return cached;
			Object asset;
			if (type == typeof(AssetBundleManifest))
				asset = new AssetBundleManifest(new TextAsset(string.Empty, m_data[entry]).text);
			else
				asset = Assets.Make(type, Assets.NameOf(entry), Path.GetExtension(entry), () => m_data[entry]);
			if (asset != null)
			{
				asset.name = Assets.NameOf(entry);
				m_loaded[key] = asset;
			}
			return asset;
		}

		static bool Fits(Type type, string entry)
		{
			return type == typeof(AssetBundleManifest) || Assets.Fits(type, Path.GetExtension(entry));
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return (T)LoadAsset(name, typeof(T));
		}

		public Object LoadAsset(string name, Type type)
		{
			CheckLoaded();
			foreach (string entry in Matches(name))
				if (Fits(type, entry))
					return Asset(entry, type);
			return null;
		}

		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
		{
			// Gives at most the main asset, with no sub-assets such as a texture's sprites, which
			// Unity would also return.
			T asset = LoadAsset<T>(name);
			return asset == null ? new T[0] : new[] { asset };
		}

		public T[] LoadAllAssets<T>() where T : Object
		{
			CheckLoaded();
			List<T> list = new List<T>();
			foreach (string entry in m_entries)
				if (Fits(typeof(T), entry) && Asset(entry, typeof(T)) is T t)
					list.Add(t);
			return list.ToArray();
		}

		public bool Contains(string name)
		{
			foreach (string entry in Matches(name))
				return true;
			return false;
		}

		/// <summary>The entries' full paths, lower-cased as Unity reports asset names.</summary>
		public string[] GetAllAssetNames()
		{
			return m_entries.ConvertAll(e => e.ToLowerInvariant()).ToArray();
		}

		/// <summary>Frees the bundle; with unloadAllLoadedObjects its loaded assets are destroyed too.</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (m_file != null)
				s_openFiles.Remove(m_file);
			if (unloadAllLoadedObjects)
				foreach (Object asset in m_loaded.Values)
					UnityPlayerLoop.DestroyNow(asset);
			m_loaded.Clear();
			m_destroyed = true;
		}

		void CheckLoaded()
		{
			if (m_destroyed)
				throw new InvalidOperationException("The AssetBundle has been unloaded.");
		}
	}
}
