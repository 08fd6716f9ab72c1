// Stand-in for Unity's UnityEngine.Component: something attached to a GameObject, forwarding the
// component queries and messages to it. Also carries the stand-in's lifecycle bookkeeping shared by
// every component (Awake once the object is first active, OnEnable/OnDisable as it goes live).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		/// <summary>Awake has run (the object was active at least once).</summary>
		internal bool m_awake;
		/// <summary>OnEnable has run and OnDisable not since: active in hierarchy and enabled.</summary>
		internal bool m_live;

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject == null ? null : m_gameObject.m_transform; }
		}

		public override string name
		{
			get { return m_gameObject == null ? base.name : m_gameObject.name; }
			set
			{
				if (m_gameObject != null)
					m_gameObject.name = value;
				else
					base.name = value;
			}
		}

		public string tag
		{
			get { return m_gameObject.tag; }
			set { m_gameObject.tag = value; }
		}

		public bool CompareTag(string tag)
		{
			return m_gameObject.CompareTag(tag);
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return m_gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>()
		{
			return m_gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_gameObject.GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_gameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName)
		{
			m_gameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			m_gameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_gameObject.SendMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName)
		{
			m_gameObject.BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, object parameter)
		{
			m_gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			m_gameObject.BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			m_gameObject.BroadcastMessage(methodName, parameter, options);
		}

		// ---- lifecycle (stand-in) ---------------------------------------------------------------

		/// <summary>Whether the component itself is switched on (Behaviour.enabled; always for others).</summary>
		internal virtual bool enabledSelf
		{
			get { return true; }
		}

		/// <summary>
		/// Brings the component in line with its object's state: Awake the first time the object is
		/// active, then OnEnable/OnDisable when "active and enabled" changes.
		/// </summary>
		internal void Refresh()
		{
			if (m_destroyed || m_gameObject == null)
				return;
			bool active = m_gameObject.activeInHierarchy;
			if (active && !m_awake)
			{
				m_awake = true;
				CallAwake();
				if (m_destroyed)
					return;
				active = m_gameObject.activeInHierarchy;
			}
			bool want = active && enabledSelf;
			if (want != m_live)
			{
				m_live = want;
				if (want)
					CallOnEnable();
				else
					CallOnDisable();
			}
			if (!m_gameObject.activeInHierarchy)
				OnObjectInactive();
		}

		/// <summary>Engine components override these to hook the lifecycle (e.g. register with a system).</summary>
		internal virtual void CallAwake()
		{
		}

		internal virtual void CallOnEnable()
		{
		}

		internal virtual void CallOnDisable()
		{
		}

		internal virtual void CallOnDestroy()
		{
		}

		internal virtual void OnObjectInactive()
		{
		}
	}
}
