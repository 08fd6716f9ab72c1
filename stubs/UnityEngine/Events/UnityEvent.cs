// Stand-in for Unity's UnityEngine.Events.UnityEventBase, UnityEvent, UnityEvent<T0> and
// UnityEvent<T0, T1, T2>: runtime listeners, called in the order they were added. Invoke calls the
// listeners present when it starts. Listeners are not serialized, so a cloned object's events start
// without them (as in Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized]
		readonly List<Delegate> m_Listeners = new List<Delegate>();

		internal void Add(Delegate listener)
		{
			m_Listeners.Add(listener);
		}

		internal Delegate[] Listeners()
		{
			return m_Listeners.ToArray();
		}

		public void RemoveAllListeners()
		{
			m_Listeners.Clear();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			Add(call);
		}

		public void Invoke()
		{
			foreach (Delegate d in Listeners())
				((UnityAction)d)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			Add(call);
		}

		public void Invoke(T0 arg0)
		{
			foreach (Delegate d in Listeners())
				((UnityAction<T0>)d)(arg0);
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call)
		{
			Add(call);
		}

		public void Invoke(T0 arg0, T1 arg1, T2 arg2)
		{
			foreach (Delegate d in Listeners())
				((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
		}
	}
}
