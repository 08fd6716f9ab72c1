// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of game scripts. Its messages (Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, ...) are found by reflection and run by
// UnityPlayerLoop; it owns coroutines and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		internal override void CallAwake()
		{
			Messages.Call(this, "Awake");
		}

		internal override void CallOnEnable()
		{
			Messages.Call(this, "OnEnable");
		}

		internal override void CallOnDisable()
		{
			Messages.Call(this, "OnDisable");
		}

		internal override void CallOnDestroy()
		{
			Messages.Call(this, "OnDestroy");
		}

		internal override void OnObjectInactive()
		{
			StopAllCoroutines();
		}

		internal void CallStart()
		{
			m_started = true;
			object result = Messages.Call(this, "Start");
			if (result is IEnumerator routine)
				StartCoroutine(routine);
		}

		// ---- coroutines -------------------------------------------------------------------------

		/// <summary>Runs routine at once up to its first yield; the loop resumes it afterwards.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (m_gameObject == null || !m_gameObject.activeInHierarchy || m_destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			m_coroutines.Add(c);
			UnityPlayerLoop.AddCoroutine(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_owner == this)
				routine.Stop();
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in m_coroutines.ToArray())
				if (c.m_root == routine)
					c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_coroutines.ToArray())
				c.Stop();
		}

		// ---- Invoke -----------------------------------------------------------------------------

		public void Invoke(string methodName, float time)
		{
			UnityPlayerLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			UnityPlayerLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public void CancelInvoke()
		{
			UnityPlayerLoop.CancelInvokes(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			UnityPlayerLoop.CancelInvokes(this, methodName);
		}

		public bool IsInvoking()
		{
			return UnityPlayerLoop.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return UnityPlayerLoop.IsInvoking(this, methodName);
		}
	}
}
