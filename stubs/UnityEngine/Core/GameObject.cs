// Stand-in for Unity's UnityEngine.GameObject (and the SendMessageOptions enum): a named, layered,
// tagged holder of components, always with a Transform first; SetActive runs OnEnable/OnDisable down
// the hierarchy.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal SceneData m_scene;
		/// <summary>Made by the stand-in for missing art or scene objects (see UnityPlayerLoop.CreatePlaceholder).</summary>
		internal bool m_isPlaceholder;
		/// <summary>A prefab text's root: its components are the ones the text names, none is added on a GetComponent.</summary>
		internal bool m_componentsDeclared;
		/// <summary>A loaded prefab: outside every scene, never active in the hierarchy.</summary>
		internal bool m_isAsset;
		string m_tag = "Untagged";

		/// <summary>
		/// Any int is stored here; Unity's setter rejects layers outside 0 to 31 with an error.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
				if (t != typeof(RectTransform) && t != typeof(Transform))
					AddComponent(t);
		}

		internal GameObject(string name, bool rectTransform)
		{
			this.name = name;
			m_transform = rectTransform ? new RectTransform() : new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			UnityPlayerLoop.Register(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform t = m_transform;
				for (; t.m_parent != null; t = t.m_parent)
					if (!t.m_gameObject.m_activeSelf)
						return false;
				return t.m_gameObject.m_activeSelf && !t.m_gameObject.m_isAsset && !m_destroyed;
			}
		}

		public string tag
		{
			get { return m_tag; }
			// Any name is kept here; Unity rejects a tag that is not defined in the project's tag
			// list.
			set { m_tag = value ?? "Untagged"; }
		}

		public bool CompareTag(string tag)
		{
			// A plain string comparison; Unity also logs an error when the tag asked for is not
			// defined.
			return m_tag == tag;
		}

		public Scene scene
		{
			get { return new Scene(m_scene); }
		}

		public void SetActive(bool value)
		{
			// A destroyed object is silently skipped here; in Unity, calling SetActive on a
			// destroyed object throws a MissingReferenceException.
			if (m_activeSelf == value || m_destroyed)
				return;
			m_activeSelf = value;
			UnityPlayerLoop.RefreshHierarchy(this);
		}

		internal void SetSceneRecursive(SceneData scene)
		{
			m_scene = scene;
			foreach (Transform child in m_transform.m_children)
				child.m_gameObject.SetSceneRecursive(scene);
		}

		// ---- components -------------------------------------------------------------------------

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return AddComponent(componentType, null);
		}

		/// <summary>AddComponent; beforeAwake sets the new component's fields first, as a prefab or scene has them before Awake.</summary>
		internal Component AddComponent(Type componentType, Action<Component> beforeAwake)
		{
			if (componentType == null)
				throw new ArgumentNullException(nameof(componentType));
			if (!IsAddable(componentType))
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType.FullName);
				return null;
			}
			if (componentType == typeof(Transform))
				return m_transform;
			if (componentType == typeof(RectTransform))
				return ReplaceWithRectTransform();

			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && FindComponent(t) == null && IsAddable(t))
						AddComponent(t);

			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_gameObject = this;
			m_components.Add(c);
			UnityPlayerLoop.Register(c);
			if (beforeAwake != null)
				beforeAwake(c);
			c.Refresh();
			return c;
		}

		static bool IsAddable(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
		}

		RectTransform ReplaceWithRectTransform()
		{
			if (m_transform is RectTransform rt)
				return rt;
			Transform old = m_transform;
			rt = new RectTransform();
			rt.m_gameObject = this;
			rt.m_parent = old.m_parent;
			rt.m_children.AddRange(old.m_children);
			foreach (Transform child in rt.m_children)
				child.m_parent = rt;
			if (old.m_parent != null)
				old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rt;
			rt.m_localRotation = old.m_localRotation;
			rt.m_localScale = old.m_localScale;
			rt.localPosition = old.localPosition;
			old.m_destroyed = true;
			m_components[0] = rt;
			m_transform = rt;
			return rt;
		}

		/// <summary>On a placeholder, a missing concrete component is added blank and its fields filled.</summary>
		internal Component FindOrPlaceholder(Type type)
		{
			Component found = FindComponent(type);
			if (found == null && m_isPlaceholder && !m_componentsDeclared && !m_destroyed && IsAddable(type))
			{
				found = AddComponent(type, UnityPlayerLoop.FillPlaceholders);
			}
			return found;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					return c;
			return null;
		}

		/// <summary>
		/// Unlike Unity's GetComponent, which only looks, this can add a component to a placeholder
		/// object instead of returning null.
		/// </summary>
		public T GetComponent<T>()
		{
			return (T)(object)FindOrPlaceholder(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return FindOrPlaceholder(type);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			CollectOwn(list);
			return list.ToArray();
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
					list.Add(c);
			return list.ToArray();
		}

		internal void CollectOwn<T>(List<T> list)
		{
			foreach (Component c in m_components)
				if (c is T t && !c.m_destroyed)
					list.Add(t);
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return default(T);
			foreach (Component c in m_components)
				if (c is T t && !c.m_destroyed)
					return t;
			foreach (Transform child in m_transform.m_children)
			{
				T found = child.m_gameObject.GetComponentInChildren<T>(includeInactive);
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		internal void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !m_activeSelf)
				return;
			if (!includeInactive && !activeInHierarchy)
				return;
			CollectOwn(list);
			foreach (Transform child in m_transform.m_children)
				child.m_gameObject.CollectInChildren(list, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				GameObject go = t.m_gameObject;
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.m_components)
					if (c is T found && !c.m_destroyed)
						return found;
			}
			return default(T);
		}

		// ---- messages ---------------------------------------------------------------------------

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Messages.SendToObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			List<GameObject> targets = new List<GameObject>();
			CollectActive(targets);
			bool received = false;
			foreach (GameObject go in targets)
				if (go.activeInHierarchy && Messages.SendToObject(go, methodName, parameter))
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		void CollectActive(List<GameObject> list)
		{
			if (!activeInHierarchy)
				return;
			list.Add(this);
			foreach (Transform child in m_transform.m_children)
				child.m_gameObject.CollectActive(list);
		}

		// ---- finding ----------------------------------------------------------------------------

		/// <summary>
		/// Finds an active GameObject by name, or by path: "/A/B" starts at a root named A,
		/// "A/B" at any active object named A.
		/// </summary>
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in UnityPlayerLoop.AllGameObjects())
					if (go.name == name && go.activeInHierarchy)
						return go;
				return null;
			}
			bool fromRoot = name[0] == '/';
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in UnityPlayerLoop.AllGameObjects())
			{
				if (go.name != first || !go.activeInHierarchy || (fromRoot && go.m_transform.m_parent != null))
					continue;
				if (string.IsNullOrEmpty(rest))
					return go;
				Transform t = go.m_transform.FindPath(rest, false);
				if (t != null && t.m_gameObject.activeInHierarchy)
					return t.m_gameObject;
			}
			return null;
		}
	}
}
