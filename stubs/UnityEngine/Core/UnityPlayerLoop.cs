// Stand-in only (no Unity counterpart): the player loop that Unity's engine runs. It holds the live
// objects, runs the frame (messages, coroutines, Invoke timers, deferred Destroy, time), the settings
// the stand-in reads (data paths, frame time, scene loader) and the placeholders for missing assets.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class UnityPlayerLoop
	{
		// ---- settings ---------------------------------------------------------------------------

		static string s_dataPath;
		static string s_persistentDataPath;

		/// <summary>Application.dataPath: the folder holding Resources/ and StreamingAssets/.</summary>
		public static string dataPath
		{
			get
			{
				if (s_dataPath == null)
					s_dataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "001_WelveNo", "Assets");
				return s_dataPath;
			}
			set { s_dataPath = value; }
		}

		/// <summary>Application.persistentDataPath: where PlayerPrefs, saves and the device id are kept.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (s_persistentDataPath == null)
					s_persistentDataPath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
				return s_persistentDataPath;
			}
			set
			{
				s_persistentDataPath = value;
				PlayerPrefs.Unload();
			}
		}

		/// <summary>Game time that one frame advances (unscaled), in seconds.</summary>
		public static float frameTime = 1f / 30f;

		/// <summary>Pace frames to the wall clock; false runs them as fast as possible.</summary>
		public static bool realTime = true;

		/// <summary>Set by Application.Quit.</summary>
		public static bool quitRequested;

		/// <summary>Debug.Log* also print to the console.</summary>
		public static bool logToConsole = true;

		/// <summary>Application.version and Application.productName.</summary>
		public static string version = "1.0.0";
		public static string productName = "WelveNo";

		/// <summary>Creates a scene's root objects; SceneManager calls it with the scene name.</summary>
		public static Func<string, GameObject> sceneLoader;

		/// <summary>Raised every frame after Update and coroutines, before LateUpdate.</summary>
		public static event Action onUpdate;

		// ---- live objects -----------------------------------------------------------------------

		static readonly List<GameObject> s_roots = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> s_async = new List<AsyncOperation>();
		static readonly ConcurrentQueue<Action> s_posted = new ConcurrentQueue<Action>();

		sealed class InvokeEntry
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		internal static void Register(GameObject go)
		{
			go.m_scene = SceneManager.sceneForNewObjects;
			s_roots.Add(go);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour mb)
				s_behaviours.Add(mb);
		}

		/// <summary>Keeps the root list in step after a parent change (roots go to the end).</summary>
		internal static void MoveToRootEnd(GameObject go)
		{
			s_roots.Remove(go);
			if (go.m_transform.m_parent == null && !go.m_destroyed && !go.m_isAsset)
				s_roots.Add(go);
		}

		internal static void RemoveRoot(GameObject go)
		{
			s_roots.Remove(go);
		}

		internal static int RootIndex(GameObject go)
		{
			return s_roots.IndexOf(go);
		}

		internal static List<GameObject> Roots(SceneData scene)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in s_roots)
				if (go.m_scene == scene && !go.m_destroyed)
					list.Add(go);
			return list;
		}

		/// <summary>Every live scene object, in hierarchy order.</summary>
		internal static List<GameObject> AllGameObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in s_roots.ToArray())
				AddTree(root, list);
			return list;
		}

		static void AddTree(GameObject go, List<GameObject> list)
		{
			if (go.m_destroyed)
				return;
			list.Add(go);
			foreach (Transform child in go.m_transform.m_children)
				AddTree(child.m_gameObject, list);
		}

		/// <summary>Active objects (or components on active objects) of the given type.</summary>
		internal static IEnumerable<Object> LiveObjects(Type type)
		{
			foreach (GameObject go in AllGameObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_components.ToArray())
					if (type.IsInstanceOfType(c) && !c.m_destroyed)
						yield return c;
			}
		}

		/// <summary>Runs Awake/OnEnable/OnDisable down go's hierarchy after an activity change.</summary>
		internal static void RefreshHierarchy(GameObject go)
		{
			if (go.m_destroyed)
				return;
			foreach (Component c in go.m_components.ToArray())
				c.Refresh();
			foreach (Transform child in go.m_transform.m_children.ToArray())
				if (child.m_parent == go.m_transform)
					RefreshHierarchy(child.m_gameObject);
		}

		// ---- destroy ----------------------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, float time)
		{
			s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, time));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go)
				DestroyGameObject(go);
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
			else if (obj is Component c)
				DestroyComponent(c);
			else
				obj.m_destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			AddTree(go, all);
			foreach (GameObject g in all)
				foreach (Component c in g.m_components.ToArray())
					if (c.m_live && !c.m_destroyed)
					{
						c.m_live = false;
						c.CallOnDisable();
					}
			foreach (GameObject g in all)
				foreach (Component c in g.m_components.ToArray())
					if (c.m_awake && !c.m_destroyed)
						c.CallOnDestroy();
			if (go.m_destroyed)
				return;
			Transform parent = go.m_transform.m_parent;
			if (parent != null)
				parent.m_children.Remove(go.m_transform);
			s_roots.Remove(go);
			foreach (GameObject g in all)
			{
				g.m_destroyed = true;
				foreach (Component c in g.m_components)
					Release(c);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed)
				return;
			if (c.m_live)
			{
				c.m_live = false;
				c.CallOnDisable();
			}
			if (c.m_awake)
				c.CallOnDestroy();
			c.m_gameObject.m_components.Remove(c);
			Release(c);
		}

		static void Release(Component c)
		{
			c.m_destroyed = true;
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				CancelInvokes(mb, null);
				s_behaviours.Remove(mb);
			}
		}

		// ---- coroutines, invokes, async operations ----------------------------------------------

		internal static void AddCoroutine(Coroutine c)
		{
			s_coroutines.Add(c);
		}

		internal static void AddAsync(AsyncOperation op)
		{
			s_async.Add(op);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			if (!Messages.Has(target.GetType(), method))
			{
				Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			s_invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + Math.Max(0f, time), repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return s_invokes.Exists(e => e.target == (object)target && (method == null || e.method == method));
		}

		// ---- the frame --------------------------------------------------------------------------

		static readonly LoopSynchronizationContext s_context = new LoopSynchronizationContext();
		static int s_loopThread = -1;
		static readonly Stopwatch s_clock = Stopwatch.StartNew();
		static double s_nextFrameWall = -1;

		/// <summary>Runs action on the loop thread at the start of the next frame (any thread may call).</summary>
		public static void Post(Action action)
		{
			if (action != null)
				s_posted.Enqueue(action);
		}

		static bool s_inFrame;

		/// <summary>The frame being run; between frames, the one that just ended.</summary>
		internal static int currentFrame
		{
			get { return s_inFrame ? Time.frameCount : Time.frameCount - 1; }
		}

		internal static bool onLoopThread
		{
			get { return s_loopThread == Thread.CurrentThread.ManagedThreadId; }
		}

		public static void RunFrame()
		{
			s_loopThread = Thread.CurrentThread.ManagedThreadId;
			s_inFrame = true;
			if (SynchronizationContext.Current != s_context)
				SynchronizationContext.SetSynchronizationContext(s_context);

			// posted callbacks
			for (int n = s_posted.Count; n > 0 && s_posted.TryDequeue(out Action action); n--)
				Guard(action);

			// scene activation and other pending async operations
			SceneManager.Poll();
			foreach (AsyncOperation op in s_async.ToArray())
			{
				if (!op.completedFlag)
					op.Poll();
				if (op.completedFlag)
					s_async.Remove(op);
			}

			// Start of behaviours that are live and not started yet
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour b in s_behaviours.ToArray())
					if (b.m_live && !b.m_started && !b.m_destroyed)
					{
						b.CallStart();
						again = true;
					}
			}

			// Update
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_live && b.m_started && !b.m_destroyed && Messages.Has(b.GetType(), "Update"))
					Messages.Call(b, "Update");

			// coroutines, then Invoke timers
			foreach (Coroutine c in s_coroutines.ToArray())
				if (c.IsReady(false))
					c.Step();
			s_coroutines.RemoveAll(c => c.m_done);
			RunInvokes();

			Guard(onUpdate);

			// LateUpdate
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (b.m_live && b.m_started && !b.m_destroyed && Messages.Has(b.GetType(), "LateUpdate"))
					Messages.Call(b, "LateUpdate");

			// WaitForEndOfFrame
			foreach (Coroutine c in s_coroutines.ToArray())
				if (c.IsReady(true))
					c.Step();
			s_coroutines.RemoveAll(c => c.m_done);

			// deferred Destroy
			float now = Time.time;
			List<KeyValuePair<Object, float>> due = s_destroyQueue.FindAll(e => e.Value <= now);
			s_destroyQueue.RemoveAll(e => e.Value <= now);
			foreach (KeyValuePair<Object, float> e in due)
				DestroyNow(e.Key);

			Time.Advance(frameTime);
			Input.s_touches = new Touch[0];
			s_inFrame = false;
			Pace();
		}

		/// <summary>The player's tap at a screen position: Input has the touch, begun, during the next frame.</summary>
		public static void Touch(Vector2 position)
		{
			Input.s_touches = new[] { new Touch { position = position, phase = TouchPhase.Began } };
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(e))
					continue;
				if (e.target.m_destroyed)
				{
					s_invokes.Remove(e);
					continue;
				}
				if (e.time > Time.time)
					continue;
				if (e.repeat > 0f)
					e.time += e.repeat;
				else
					s_invokes.Remove(e);
				Messages.Call(e.target, e.method);
			}
		}

		static void Pace()
		{
			double now = s_clock.Elapsed.TotalSeconds;
			if (!realTime)
			{
				s_nextFrameWall = -1;
				// let background work (web requests) make progress while frames run flat out
				if (s_async.Exists(op => !op.completedFlag))
					Thread.Sleep(1);
				return;
			}
			if (s_nextFrameWall < 0 || now - s_nextFrameWall > 0.25)
				s_nextFrameWall = now;
			s_nextFrameWall += frameTime;
			double wait = s_nextFrameWall - now;
			if (wait > 0)
				Thread.Sleep(TimeSpan.FromSeconds(wait));
		}

		static void Guard(Action action)
		{
			if (action == null)
				return;
			try
			{
				action();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
				RunFrame();
		}

		/// <summary>Runs frames until done() or timeoutSeconds of unscaled game time; returns done().</summary>
		public static bool RunUntil(Func<bool> done, float timeoutSeconds)
		{
			float start = Time.unscaledTime;
			while (!done())
			{
				if (Time.unscaledTime - start >= timeoutSeconds)
					return done();
				RunFrame();
			}
			return true;
		}

		/// <summary>Sends OnApplicationFocus(!paused) and OnApplicationPause(paused) to the live scripts.</summary>
		public static void SetPaused(bool paused)
		{
			SendToAll("OnApplicationFocus", !paused);
			SendToAll("OnApplicationPause", paused);
		}

		internal static void SendToAll(string message, object arg)
		{
			foreach (MonoBehaviour b in s_behaviours.ToArray())
				if (!b.m_destroyed && b.m_gameObject.activeInHierarchy)
				{
					if (arg == null)
						Messages.Call(b, message);
					else
						Messages.Call(b, message, arg);
				}
		}

		/// <summary>Destroys every object and clears scenes, timers and time (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject root in s_roots.ToArray())
				DestroyNow(root);
			s_roots.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroyQueue.Clear();
			s_async.Clear();
			while (s_posted.TryDequeue(out _))
			{
			}
			quitRequested = false;
			s_nextFrameWall = -1;
			SceneManager.Reset();
			Resources.Reset();
			AssetBundle.Reset();
			PlayerPrefs.Unload();
			Time.Reset();
		}

		// ---- placeholders -----------------------------------------------------------------------

		/// <summary>A blank scene object standing for one that was never written (a RectTransform object).</summary>
		public static GameObject CreatePlaceholder(string name)
		{
			GameObject go = new GameObject(name, true);
			go.m_isPlaceholder = true;
			return go;
		}

		/// <summary>A placeholder prefab: like CreatePlaceholder, but an asset outside every scene.</summary>
		internal static GameObject CreatePlaceholderAsset(string name)
		{
			GameObject go = CreatePlaceholder(name);
			go.m_isAsset = true;
			s_roots.Remove(go);
			return go;
		}

		/// <summary>
		/// Sets each null serialized field of c that holds a UnityEngine.Object to a blank placeholder:
		/// a child placeholder object (with a blank component of the field's type) or a blank asset.
		/// Data (TextAsset) stays null. Null serialized arrays and lists of such objects become empty.
		/// A null serialized string becomes empty, as Unity's serializer leaves none null.
		/// An object field hidden from the inspector ([HideInInspector]) could not be set in a scene or
		/// prefab: it stays null.
		/// </summary>
		public static void FillPlaceholders(Component c)
		{
			FillPlaceholders(c, null);
		}

		/// <summary>As FillPlaceholders(c), leaving the fields in unset (a prefab's "field = null") null.</summary>
		internal static void FillPlaceholders(Component c, ICollection<FieldInfo> unset)
		{
			// components that name each other would fill without end: placeholders of placeholders
			// are filled a few levels deep only
			if (s_fillDepth >= 3)
				return;
			s_fillDepth++;
			try { FillFields(c, unset); }
			finally { s_fillDepth--; }
		}

		static int s_fillDepth;

		static void FillFields(Component c, ICollection<FieldInfo> unset)
		{
			foreach (FieldInfo f in Cloner.SerializedFields(c.GetType()))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null || (unset != null && unset.Contains(f)))
					continue;
				if (t == typeof(string))
					f.SetValue(c, string.Empty);
				else if (typeof(Object).IsAssignableFrom(t) && !f.IsDefined(typeof(HideInInspector), true))
					f.SetValue(c, Placeholder(t, f.Name, c));
				else if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
					f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]))
					f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		static Object Placeholder(Type t, string name, Component owner)
		{
			if (t == typeof(TextAsset) || t.IsAbstract || t == typeof(Object) || t == typeof(Component))
				return null;
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				// a field that holds a prefab (prefabX, xProto, a GameObject xType) gets an asset, as a prefab is:
				// a list that instantiates it may clear its own children
				GameObject go;
				if (IsPrefabField(name, t))
					go = CreatePlaceholderAsset(name);
				else
				{
					go = CreatePlaceholder(name);
					go.m_transform.SetParent(owner.transform, false);
				}
				if (t == typeof(GameObject))
					return go;
				return go.GetComponent(t);
			}
			return CreateBlank(t, name);
		}

		internal static bool IsPrefabField(string name, Type t)
		{
			string lower = name.ToLowerInvariant();
			return lower.Contains("prefab") || lower.Contains("proto") || (name.EndsWith("Type") && t == typeof(GameObject));
		}

		/// <summary>A blank asset of type t (Sprite, Texture, AudioClip, Material, Font, ...).</summary>
		internal static Object CreateBlank(Type t, string name)
		{
			Object o = null;
			try
			{
				if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					o = (Object)Activator.CreateInstance(t, true);
				else
				{
					ConstructorInfo best = null;
					foreach (ConstructorInfo ci in t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (best == null || ci.GetParameters().Length < best.GetParameters().Length)
							best = ci;
					if (best != null)
					{
						ParameterInfo[] ps = best.GetParameters();
						object[] args = new object[ps.Length];
						for (int i = 0; i < ps.Length; i++)
							args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
						o = (Object)best.Invoke(args);
					}
				}
			}
			catch (Exception)
			{
				o = null;
			}
			if (o == null)
				o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			o.name = name;
			return o;
		}
	}

	/// <summary>Posts continuations to the loop (installed on the loop thread, as Unity does).</summary>
	sealed class LoopSynchronizationContext : SynchronizationContext
	{
		public override void Post(SendOrPostCallback d, object state)
		{
			UnityPlayerLoop.Post(() => d(state));
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			if (UnityPlayerLoop.onLoopThread)
			{
				d(state);
				return;
			}
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				UnityPlayerLoop.Post(() =>
				{
					try
					{
						d(state);
					}
					finally
					{
						done.Set();
					}
				});
				done.Wait();
			}
		}

		public override SynchronizationContext CreateCopy()
		{
			return this;
		}
	}
}
