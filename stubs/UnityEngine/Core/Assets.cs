// Stand-in machinery for Unity's asset loading (used by Resources and AssetBundle): decides from a
// file's extension what kind of asset it is and makes the asset: data files become TextAssets, a
// .prefab file the prefab it describes (PrefabText), other art (images, audio, materials, fonts, ...)
// a blank placeholder of the asked type.
using System;
using System.IO;

namespace UnityEngine
{
	internal static class Assets
	{
		enum Kind
		{
			Text,
			Prefab,
			Image,
			Audio,
			Material,
			Font,
			OtherArt
		}

		static Kind KindOf(string ext)
		{
			switch ((ext ?? string.Empty).ToLowerInvariant())
			{
				case ".prefab":
					return Kind.Prefab;
				case ".png":
				case ".jpg":
				case ".jpeg":
				case ".tga":
				case ".psd":
				case ".bmp":
				case ".gif":
				case ".exr":
				case ".tif":
				case ".tiff":
					return Kind.Image;
				case ".wav":
				case ".mp3":
				case ".ogg":
				case ".aif":
				case ".aiff":
					return Kind.Audio;
				case ".mat":
					return Kind.Material;
				case ".ttf":
				case ".otf":
				case ".fontsettings":
					return Kind.Font;
				case ".anim":
				case ".controller":
				case ".overridecontroller":
				case ".shader":
				case ".asset":
				case ".mesh":
				case ".fbx":
				case ".obj":
				case ".spriteatlas":
				case ".unity":
				case ".mask":
				case ".physicsmaterial2d":
				case ".rendertexture":
				case ".cubemap":
				case ".guiskin":
					return Kind.OtherArt;
				default:
					return Kind.Text;
			}
		}

		static bool IsPrefabType(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
		}

		/// <summary>Whether a file with extension ext can be loaded as a T.</summary>
		internal static bool Fits(Type t, string ext)
		{
			Kind k = KindOf(ext);
			if (t == typeof(Object))
				return true;
			if (t == typeof(TextAsset))
				return k == Kind.Text;
			if (IsPrefabType(t))
				return k == Kind.Prefab;
			switch (t.Name)
			{
				case "Sprite":
				case "Texture":
				case "Texture2D":
					return k == Kind.Image;
				case "AudioClip":
					return k == Kind.Audio;
				case "Material":
					return k == Kind.Material;
				case "Font":
					return k == Kind.Font;
				default:
					return k != Kind.Text;
			}
		}

		/// <summary>Makes the asset named name of type t from a file with extension ext.</summary>
		internal static Object Make(Type t, string name, string ext, Func<byte[]> bytes)
		{
			Kind k = KindOf(ext);
			if (k == Kind.Text && (t == typeof(TextAsset) || t == typeof(Object)))
				return new TextAsset(name, bytes());
			if (k == Kind.Prefab && (t == typeof(Object) || IsPrefabType(t)))
			{
				GameObject prefab = PrefabText.Load(name, new TextAsset(name, bytes()).text);
				return t == typeof(Object) || t == typeof(GameObject) ? prefab : prefab.GetComponent(t);
			}
			if (t == typeof(Object))
			{
				if (k == Kind.Prefab)
					return UnityPlayerLoop.CreatePlaceholderAsset(name);
				string engineType = k == Kind.Image ? "UnityEngine.Texture2D" : k == Kind.Audio ? "UnityEngine.AudioClip"
					: k == Kind.Material ? "UnityEngine.Material" : k == Kind.Font ? "UnityEngine.Font" : null;
				Type blank = engineType == null ? null : typeof(Object).Assembly.GetType(engineType);
				if (blank == null && k == Kind.Image)
					blank = typeof(Object).Assembly.GetType("UnityEngine.Texture");
				return UnityPlayerLoop.CreateBlank(blank ?? typeof(Object), name);
			}
			return Missing(t, name);
		}

		/// <summary>What loading a T that has no file gives: a placeholder for art, null for data.</summary>
		internal static Object Missing(Type t, string name)
		{
			if (t == typeof(TextAsset) || t.IsAbstract || t.IsInterface)
				return null;
			if (t == typeof(Object) || IsPrefabType(t))
			{
				GameObject go = UnityPlayerLoop.CreatePlaceholderAsset(name);
				return t == typeof(Object) || t == typeof(GameObject) ? go : go.GetComponent(t);
			}
			return UnityPlayerLoop.CreateBlank(t, name);
		}

		internal static string NameOf(string path)
		{
			return Path.GetFileNameWithoutExtension(path.TrimEnd('/'));
		}
	}
}
