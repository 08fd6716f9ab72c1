// Stand-in for Unity's coroutine types: YieldInstruction, Coroutine, WaitForSeconds,
// WaitForSecondsRealtime, WaitUntil, WaitWhile, WaitForEndOfFrame and CustomYieldInstruction.
// A Coroutine runs its IEnumerator at once up to the first yield; UnityPlayerLoop resumes it when
// what it yielded is satisfied (never in the frame it yielded, except WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Coroutine keeps a stack of enumerators: a yielded IEnumerator is pushed and run in place,
	/// and one that ends is popped so its caller goes on. Step advances the top until MustWait
	/// records an unsatisfied wait and the frame it was made in, and IsReady lets the loop test
	/// that wait later. When a coroutine ends or throws, Finish stops it, drops it from its owner's
	/// list and at once steps each coroutine that yielded it.
	/// </summary>
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	/// <summary>Waits in unscaled time, counted from when it is created (as in Unity 2018).</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_until;

		public WaitForSecondsRealtime(float time)
		{
			m_until = Time.realtimeSinceStartup + time;
		}

		public override bool keepWaiting
		{
			get { return Time.realtimeSinceStartup < m_until; }
		}
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitUntil(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return !m_Predicate(); }
		}
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;

		public WaitWhile(Func<bool> predicate)
		{
			m_Predicate = predicate;
		}

		public override bool keepWaiting
		{
			get { return m_Predicate(); }
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		enum Wait
		{
			None,
			NextFrame,
			ScaledTime,
			Custom,
			Async,
			Nested,
			EndOfFrame
		}

		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_root;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		readonly List<Coroutine> m_waiters = new List<Coroutine>();
		internal bool m_done;
		Wait m_wait;
		float m_until;
		object m_waitOn;
		int m_yieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_root = routine;
			m_stack.Push(routine);
		}

		internal bool waitsForEndOfFrame
		{
			get { return m_wait == Wait.EndOfFrame; }
		}

		/// <summary>Runs the routine on until it yields something that is not yet satisfied.</summary>
		internal void Step()
		{
			m_wait = Wait.None;
			while (!m_done)
			{
				IEnumerator top = m_stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e, m_owner);
					Finish();
					return;
				}
				if (m_done)
					return;
				if (!moved)
				{
					m_stack.Pop();
					if (m_stack.Count == 0)
					{
						Finish();
						return;
					}
					continue;
				}
				if (MustWait(top.Current))
				{
					m_yieldFrame = UnityPlayerLoop.currentFrame;
					return;
				}
			}
		}

		bool MustWait(object yielded)
		{
			switch (yielded)
			{
				case null:
					m_wait = Wait.NextFrame;
					return true;
				case WaitForSeconds w:
					m_wait = Wait.ScaledTime;
					m_until = Time.time + w.m_Seconds;
					return true;
				case WaitForEndOfFrame _:
					m_wait = Wait.EndOfFrame;
					return true;
				case Coroutine c:
					if (c.m_done)
						return false;
					c.m_waiters.Add(this);
					m_wait = Wait.Nested;
					return true;
				case CustomYieldInstruction ci:
					if (!ci.keepWaiting)
						return false;
					m_wait = Wait.Custom;
					m_waitOn = ci;
					return true;
				case AsyncOperation op:
					if (op.isDone)
						return false;
					m_wait = Wait.Async;
					m_waitOn = op;
					return true;
				case IEnumerator nested:
					m_stack.Push(nested);
					return false;
				default:
					m_wait = Wait.NextFrame;
					return true;
			}
		}

		/// <summary>Whether the loop may resume it now (endOfFrame: the WaitForEndOfFrame pass).</summary>
		internal bool IsReady(bool endOfFrame)
		{
			if (m_done)
				return false;
			if (endOfFrame)
				return m_wait == Wait.EndOfFrame;
			if (m_yieldFrame >= UnityPlayerLoop.currentFrame)
				return false;
			switch (m_wait)
			{
				case Wait.NextFrame:
					return true;
				case Wait.ScaledTime:
					return Time.time >= m_until;
				case Wait.Custom:
					try
					{
						return !((CustomYieldInstruction)m_waitOn).keepWaiting;
					}
					catch (Exception e)
					{
						Debug.LogException(e, m_owner);
						Finish();
						return false;
					}
				case Wait.Async:
					return ((AsyncOperation)m_waitOn).isDone;
				default:
					return false;
			}
		}

		void Finish()
		{
			if (m_done)
				return;
			Stop();
			foreach (Coroutine waiter in m_waiters.ToArray())
				if (!waiter.m_done)
					waiter.Step();
			m_waiters.Clear();
		}

		internal void Stop()
		{
			m_done = true;
			m_waitOn = null;
			m_owner.m_coroutines.Remove(this);
		}
	}
}
