// Stand-in for Unity's UnityEngine.Object (and the HideFlags enum): the base of every engine object,
// with Unity's null semantics (a destroyed object compares equal to null), Instantiate as a deep
// clone, deferred Destroy and the object finders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideInInspector = 2,
		DontSaveInEditor = 4,
		NotEditable = 8,
		DontSaveInBuild = 16,
		DontUnloadUnusedAsset = 32,
		DontSave = 52,
		HideAndDontSave = 61
	}

	public class Object
	{
		static int s_nextId;

		string m_name = string.Empty;
		internal bool m_destroyed;
		internal int m_instanceId = System.Threading.Interlocked.Increment(ref s_nextId);

		public HideFlags hideFlags { get; set; }

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			if (other is Object o)
				return this == o;
			return other == null && m_destroyed;
		}

		public override int GetHashCode()
		{
			return m_instanceId;
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn)
				return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original);
		}

		/// <summary>Destroys obj at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>Destroys obj t seconds (scaled time) from now, at the end of that frame.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			UnityPlayerLoop.ScheduleDestroy(obj, Time.time + Math.Max(0f, t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj))
				return;
			UnityPlayerLoop.DestroyNow(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component c)
				go = c.gameObject;
			if (go == null)
				return;
			Transform root = go.transform.root;
			root.gameObject.SetSceneRecursive(SceneManagement.SceneManager.dontDestroyScene);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in UnityPlayerLoop.LiveObjects(type))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		/// <summary>Called by Instantiate for objects other than GameObjects and Components.</summary>
		internal Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_instanceId = System.Threading.Interlocked.Increment(ref s_nextId);
			return copy;
		}
	}
}
