// Stand-in for Unity's UnityEngine.SceneManagement namespace (SceneManager, Scene, LoadSceneMode).
// Scenes are not files here: loading a scene asks UnityPlayerLoop.sceneLoader to create its root
// objects. Loads are activated at the start of a later frame, one at a time in request order; an
// async load holds at progress 0.9 while allowSceneActivation is false. A Single load first destroys
// every root object that is not under DontDestroyOnLoad.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	internal sealed class SceneData
	{
		internal readonly string name;
		internal bool isLoaded;

		internal SceneData(string name)
		{
			this.name = name;
		}
	}

	public struct Scene
	{
		readonly SceneData m_data;

		internal Scene(SceneData data)
		{
			m_data = data;
		}

		public string name
		{
			get { return m_data == null ? null : m_data.name; }
		}

		public bool isLoaded
		{
			get { return m_data != null && m_data.isLoaded; }
		}

		public bool IsValid()
		{
			return m_data != null;
		}

		public GameObject[] GetRootGameObjects()
		{
			if (m_data == null)
				throw new ArgumentException("The scene is invalid.");
			if (!m_data.isLoaded)
				throw new ArgumentException("The scene is not loaded.");
			return UnityPlayerLoop.Roots(m_data).ToArray();
		}

		public override bool Equals(object other)
		{
			return other is Scene s && s.m_data == m_data;
		}

		public override int GetHashCode()
		{
			return m_data == null ? 0 : m_data.GetHashCode();
		}

		public static bool operator ==(Scene lhs, Scene rhs)
		{
			return lhs.m_data == rhs.m_data;
		}

		public static bool operator !=(Scene lhs, Scene rhs)
		{
			return lhs.m_data != rhs.m_data;
		}
	}

	public static class SceneManager
	{
		static SceneData s_active = new SceneData(string.Empty) { isLoaded = true };
		static SceneData s_loading;
		static readonly List<SceneData> s_loaded = new List<SceneData> { s_active };
		static readonly List<SceneOperation> s_queue = new List<SceneOperation>();
		internal static readonly SceneData dontDestroyScene = new SceneData("DontDestroyOnLoad") { isLoaded = true };

		sealed class SceneOperation : AsyncOperation
		{
			internal string sceneName;
			internal LoadSceneMode mode;
			internal bool unload;
		}

		/// <summary>The scene a new GameObject goes to: the one being loaded, else the active one.</summary>
		internal static SceneData sceneForNewObjects
		{
			get { return s_loading ?? s_active; }
		}

		public static Scene GetActiveScene()
		{
			return new Scene(s_active);
		}

		public static Scene GetSceneByName(string name)
		{
			foreach (SceneData s in s_loaded)
				if (string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase))
					return new Scene(s);
			foreach (SceneOperation op in s_queue)
				if (!op.unload && string.Equals(op.sceneName, name, StringComparison.OrdinalIgnoreCase))
					return new Scene(new SceneData(op.sceneName));
			return new Scene(null);
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(sceneName, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			Queue(sceneName, mode, false);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Queue(sceneName, LoadSceneMode.Single, false);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			return Queue(sceneName, mode, false);
		}

		/// <summary>Unloads a loaded scene on the next frame; null if no such scene is loaded.</summary>
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			foreach (SceneData s in s_loaded)
				if (string.Equals(s.name, sceneName, StringComparison.OrdinalIgnoreCase))
					return Queue(s.name, LoadSceneMode.Additive, true);
			return null;
		}

		static SceneOperation Queue(string sceneName, LoadSceneMode mode, bool unload)
		{
			SceneOperation op = new SceneOperation { sceneName = sceneName, mode = mode, unload = unload };
			s_queue.Add(op);
			return op;
		}

		/// <summary>Called by the loop at the start of each frame: advances and activates the queued loads.</summary>
		internal static void Poll()
		{
			while (s_queue.Count > 0)
			{
				foreach (SceneOperation op in s_queue)
					op.m_progress = 0.9f;
				SceneOperation head = s_queue[0];
				if (!head.unload && !head.allowSceneActivation)
					return;
				s_queue.RemoveAt(0);
				if (head.unload)
					Unload(head.sceneName);
				else
					Activate(head.sceneName, head.mode);
				head.Complete();
			}
		}

		static void Activate(string sceneName, LoadSceneMode mode)
		{
			SceneData scene = new SceneData(sceneName);
			if (mode == LoadSceneMode.Single)
			{
				foreach (SceneData s in s_loaded.ToArray())
					DestroyRoots(s);
				s_loaded.Clear();
				s_active = scene;
			}
			s_loaded.Add(scene);
			s_loading = scene;
			try
			{
				if (UnityPlayerLoop.sceneLoader != null)
					UnityPlayerLoop.sceneLoader(sceneName);
				else
					Debug.LogWarning("Scene '" + sceneName + "' loaded empty: UnityPlayerLoop.sceneLoader is not set.");
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				s_loading = null;
			}
			scene.isLoaded = true;
		}

		static void Unload(string sceneName)
		{
			foreach (SceneData s in s_loaded.ToArray())
				if (s.name == sceneName)
				{
					DestroyRoots(s);
					s.isLoaded = false;
					s_loaded.Remove(s);
					if (s == s_active)
						s_active = s_loaded.Count > 0 ? s_loaded[0] : new SceneData(string.Empty) { isLoaded = true };
					return;
				}
		}

		static void DestroyRoots(SceneData scene)
		{
			foreach (GameObject root in UnityPlayerLoop.Roots(scene))
				UnityPlayerLoop.DestroyNow(root);
		}

		internal static void Reset()
		{
			s_active = new SceneData(string.Empty) { isLoaded = true };
			s_loading = null;
			s_loaded.Clear();
			s_loaded.Add(s_active);
			s_queue.Clear();
		}
	}
}
