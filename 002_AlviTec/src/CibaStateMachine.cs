/*
 * Runs a finite state machine over state values of type T. It moves between states on events of
 * type E, on a state's own tick result, or after a timed delay. Each state keeps either the plain
 * callbacks or the extended ones, which also receive the states, the event and the enter data, and
 * it also keeps its event table and timer settings. States must be added before Reset or initState
 * picks the start, because ticks and events look up the current state and throw if it was never
 * added. A transition runs the old state's leave callback before the new state's enter callback
 * and resets the timers and run counts of both states.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Shortcut for machines whose events are named by strings.
/// </summary>
internal class CibaStateMachine<T> : CibaStateMachine<T, string>
{	
}

public class CibaStateMachine<T, E>
{
	/// <summary>
	/// Target state of one event, with at most one of the two trigger kinds set by AddEvent.
	/// </summary>
	private class EventInfo
	{
		public T nextState;

		public StateTriggerDelegate eventTrigger;
		public StateTriggerDelegate2 eventTrigger2;
	}

	/// <summary>
	/// Timer modes: No turns the timer off, Always restarts it after each timed move, and Once
	/// lasts only until the state is next left or the machine is reset.
	/// </summary>
	private enum AutoNext
	{
		No,
		Always,
		Once,
	}

	private class StateInfo
	{
		// 当状态 OnTick 时回调
		public StateFuncDelegate onState;

		// 当状态 Enter 时回调
		public StateTriggerDelegate enterState;

		// 当状态 Leave 时回调
		public StateTriggerDelegate leaveState;

		// New interface using 2
		public StateFuncDelegate2 onState2;
		public StateTriggerDelegate2 enterState2;
		public StateTriggerDelegate2 leaveState2;

		// 状态触发的事件集合
		public Dictionary<E, EventInfo> events;
		public AutoNext autoNextByTime;
		/// <summary>
		/// duration is the configured delay, and timeLeft counts down from it while the state is
		/// current.
		/// </summary>
		public float duration;
		public float timeLeft;
		public T nextState;
		/// <summary>
		/// Given by the extended AddState and passed by ref to every extended tick, so the tick
		/// callback can replace it.
		/// </summary>
		public object envData;
		/// <summary>
		/// Counts extended ticks since the state was entered, starting at 0.
		/// </summary>
		public int runCount;
		/// <summary>
		/// Data carried by the transition into this state; Reset sets it to null on every other
		/// state.
		/// </summary>
		public object enterData;
	}	

	public delegate T StateFuncDelegate (float deltaTime); // 当状态onTick是回调的函数指针
	/// <summary>
	/// Whatever the callback writes to newEnterData becomes the next state's enter data if this
	/// Update ends in a transition.
	/// </summary>
	public delegate T StateFuncDelegate2 (float deltaTime, int runCount, object enterData, ref object envData, ref object newEnterData);

	public delegate void StateTriggerDelegate (); // 触发事件时要执行的回调函数
	public delegate void StateTriggerDelegate2 (T stateLeave, T stateEnter, E triggerEvent, object enterData);

	protected T m_CurState = default(T);	// 当前状态
	private Dictionary<T, StateInfo> m_StateDict = new Dictionary<T, StateInfo>();  // 状态集合

	public T curState{
		get { return m_CurState; }
	}

	public float leftTime{
		get {
			// Throws if the current state was never added.
			var sinfo = this.m_StateDict [this.m_CurState];
			return sinfo.timeLeft;
		}
	}

    public float duration
    {
        get
        {
            var sinfo = this.m_StateDict[this.m_CurState];
            return sinfo.duration;
        }
    }

	
	/// <summary>
	/// Setting initState is the same as calling Reset with no enter data.
	/// </summary>
	public T initState {
		set{
			Reset (value);
		}
	}

	// 设置开始状态
	public void Reset (T s, object enterData = null)
	{
		// Every state's timer and run count are reset, not only the starting state's, and Once
		// timers are cancelled on all states.
		foreach (var kv in m_StateDict) {
			kv.Value.timeLeft = kv.Value.duration;
			kv.Value.runCount = 0;
			kv.Value.enterData = null;
			if (kv.Key.Equals (s)) {
				kv.Value.enterData = enterData;
			}
			if (kv.Value.autoNextByTime == AutoNext.Once) {
				kv.Value.autoNextByTime = AutoNext.No;
				kv.Value.timeLeft = kv.Value.duration = 0f;
			}
		}
		// Reset only sets the starting state; it runs no enter callback.
		m_CurState = s;
	}
	
	/// <summary>
	/// Adds the state.
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="func">Func. - OnTick的回调</param>
	/// <param name="enterFunc">Enter func.</param>
	/// <param name="leaveFunc">Leave func.</param>
	public void AddState (T state, StateFuncDelegate func = null, StateTriggerDelegate enterFunc = null, StateTriggerDelegate leaveFunc = null)
	{
		StateInfo si = new StateInfo ();
		si.onState = func;
		si.enterState = enterFunc;
		si.leaveState = leaveFunc;
		si.onState2 = null;
		si.enterState2 = null;
		si.leaveState2 = null;
		si.events = new Dictionary<E, EventInfo>();
		si.autoNextByTime = AutoNext.No;
		si.envData = null;
		
		// Adding the same state twice makes Dictionary.Add throw, with either overload.
		m_StateDict.Add(state, si);
	}

	public void AddState (T state, object envData = null, StateFuncDelegate2 func = null, StateTriggerDelegate2 enterFunc = null, StateTriggerDelegate2 leaveFunc = null)
	{
		StateInfo si = new StateInfo ();
		si.onState2 = func;
		si.enterState2 = enterFunc;
		si.leaveState2 = leaveFunc;
		si.onState = null;
		si.enterState = null;
		si.leaveState = null;
		si.events = new Dictionary<E, EventInfo>();
		si.autoNextByTime = AutoNext.No;
		si.envData = envData;
		
		m_StateDict.Add(state, si);
	}

	/// <summary>
	/// Unknown states are ignored. With duration 2 and ticks of 0.5, the fourth Update moves to
	/// nextStateAuto, and the timer starts again at 2 on the next visit.
	/// </summary>
	public void SetStateAutoNext(T state, T nextStateAuto, float duration)
	{
		StateInfo si;
		if (this.m_StateDict.TryGetValue (state, out si)) {
			si.autoNextByTime = AutoNext.Always;
			si.timeLeft = si.duration = duration;
			si.nextState = nextStateAuto;
		}
	}

	public void SetStateAutoNextDisable(T state)
	{
		StateInfo si;
		if (this.m_StateDict.TryGetValue (state, out si)) {
			si.autoNextByTime = AutoNext.No;
			si.timeLeft = si.duration = 0f;
		}
	}

	/// <summary>
	/// Works like SetStateAutoNext, but after one timed move, or any other exit, the timer goes to
	/// 0 and turns off.
	/// </summary>
	public void SetStateAutoNextOnce(T state, T nextStateAuto, float duration)
	{
		StateInfo si;
		if (this.m_StateDict.TryGetValue (state, out si)) {
			si.autoNextByTime = AutoNext.Once;
			si.timeLeft = si.duration = duration;
			si.nextState = nextStateAuto;
		}
	}

	/// <summary>
	/// 向状态中添加事件
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="trigger">Trigger.</param>
	public void AddEvent (T state, E e, T nextState, StateTriggerDelegate trigger = null)
	{
		StateInfo si;
		if (this.m_StateDict.TryGetValue(state, out si)) {
			var  ei = new EventInfo();
			ei.nextState = nextState;
			ei.eventTrigger = trigger;
			ei.eventTrigger2 = null;

			// Events on unknown states are ignored, and a second event with the same key on one
			// state makes Dictionary.Add throw.
			si.events.Add(e, ei);
		}
	}

	public void AddEvent(T state, E e, T nextState, StateTriggerDelegate2 trigger)
	{
		StateInfo si;
		if (this.m_StateDict.TryGetValue(state, out si)) {
			EventInfo ei = new EventInfo();
			ei.nextState = nextState;
			ei.eventTrigger2 = trigger;
			ei.eventTrigger = null; 

			si.events.Add(e, ei);
		}
	}
	
	/// <summary>
	/// 去掉状态中的事件
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="e">E.</param>
	public void RemoveEvent(T state, E e)
	{
		StateInfo si;
		if (this.m_StateDict.TryGetValue(state, out si)) {
			si.events.Remove(e);
		}
	}
	
	/// <summary>
	/// 触发状态事件
	/// 失败返回 false, 成功返回 true
	/// </summary>
	/// <param name="e">E.</param>
	public bool TriggerEvent(E e, object enterData = null)
	{
		// Only events registered on the current state count, and this lookup throws if the current
		// state was never added.
		StateInfo si = this.m_StateDict[this.m_CurState];
		EventInfo ei;
		if (si.events.TryGetValue(e, out ei)) {

			// The state being left has its timer and run count reset now, so a later return starts
			// fresh.
			si.timeLeft = si.duration;
			si.runCount = 0;
			si.enterData = null;
			if (si.autoNextByTime == AutoNext.Once) {
				si.timeLeft = si.duration = 0f;
				si.autoNextByTime = AutoNext.No;
			}

			// 先离开当前状态
			if (si.leaveState != null) {
				si.leaveState ();
			}
			else if (si.leaveState2 != null) {
				si.leaveState2 (this.m_CurState, ei.nextState, e, enterData);
			}

			// The event's own callback runs after the leave callback and before the enter
			// callback; for leave, trigger and enter alike, the plain form wins over the extended
			// one.
			if (ei.eventTrigger != null)
				ei.eventTrigger ();
			else if (ei.eventTrigger2 != null)
				ei.eventTrigger2 (this.m_CurState, ei.nextState, e, enterData);

			// 进入下一个状态
			StateInfo nextsi = this.m_StateDict[ei.nextState];
			// If ei.nextState was never added, the lookup just before this throws after the leave
			// and trigger callbacks have already run.
			if (nextsi.enterState != null) {
				nextsi.enterState ();
			}
			else if (nextsi.enterState2 != null) {
				nextsi.enterState2 (this.m_CurState, ei.nextState, e, enterData);
			}
			nextsi.runCount = 0;
			nextsi.enterData = enterData;
			nextsi.timeLeft = nextsi.duration;

			// All callbacks see curState still set to the old state; it changes only after the
			// enter callback.
			this.m_CurState = ei.nextState;
			return true;
		} 
		return false; // 未定义的状态
	}

	[Obsolete ("Use Update instead")]
	public void OnUpdate (float deltaTime)
	{
		this.Update (deltaTime);
	}
	// 调用当前状态的OnTick函数
	/// <summary>
	/// 更新状态
	/// </summary>
	public void Update (float deltaTime)
	{
		// The tick callback runs first, then the timer, then any state change the tick returned.
		StateInfo si = this.m_StateDict [this.m_CurState];

		object dummyObj = null;
		T newState = this.m_CurState;

		// A tick returns the state to move to, and returning the current state means stay; the
		// extended form is passed runCount before it is incremented.
		if (si.onState != null) { // 执行状态的OnState回调函数,并将下一个状态返回
			newState = si.onState (deltaTime);
		}
		else if (si.onState2 != null) {
			newState = si.onState2 (deltaTime, si.runCount++, si.enterData, ref si.envData, ref dummyObj);
		}

		// A timed move takes priority: the method returns after it, so any different state
		// returned by the same tick is dropped.
		if (si.autoNextByTime == AutoNext.Always || si.autoNextByTime == AutoNext.Once) {
			si.timeLeft -= deltaTime;
			if (si.timeLeft <= 0) {
				// 自动下一个状态
				si.runCount = 0;
				si.enterData = null;
				if (si.autoNextByTime == AutoNext.Always)
					si.timeLeft = si.duration;
				else if (si.autoNextByTime == AutoNext.Once) {
					si.timeLeft = si.duration = 0f;
					si.autoNextByTime = AutoNext.No;
				}

				// 先离开当前状态
				if (si.leaveState != null) {
					si.leaveState ();
				}
				else if (si.leaveState2 != null) {
					// Timed moves pass default(E) as the event, together with any newEnterData the
					// tick wrote.
					si.leaveState2 (this.m_CurState, si.nextState, default(E), dummyObj);
				}
				
				// 进入下一个状态
				StateInfo nextsi = this.m_StateDict[si.nextState];
				if (nextsi.enterState != null) {
					nextsi.enterState ();
				}
				if (nextsi.enterState2 != null) {
					nextsi.enterState2 (this.m_CurState, si.nextState, default(E), dummyObj);
				}
				nextsi.runCount = 0;
				nextsi.enterData = dummyObj;
				nextsi.timeLeft = nextsi.duration;
				
				this.m_CurState = si.nextState;
				return;

			}
		}

		// A different returned state causes the same leave-then-enter sequence as an event, with
		// default(E) as the event; the lookup of the new state throws if it was never added.
		if (!newState.Equals (this.m_CurState)) {
			si.runCount = 0;
			si.enterData = null;
			si.timeLeft = si.duration;
			if (si.autoNextByTime == AutoNext.Once) {
				si.timeLeft = si.duration = 0f;
				si.autoNextByTime = AutoNext.No;
			}

			// 先离开当前状态
			if (si.leaveState != null) {
				si.leaveState ();
			}
			else if (si.leaveState2 != null) {
				si.leaveState2 (this.m_CurState, newState, default(E), dummyObj);
			}
			
			// 进入下一个状态
			StateInfo nextsi = this.m_StateDict[newState];
			if (nextsi.enterState != null) {
				nextsi.enterState ();
			}
			else if (nextsi.enterState2 != null) {
				nextsi.enterState2 (this.m_CurState, newState, default(E), dummyObj);
			}
			nextsi.runCount = 0;
			nextsi.enterData = dummyObj;
			nextsi.timeLeft = nextsi.duration;
			
			this.m_CurState = newState;
		}
	}
}
