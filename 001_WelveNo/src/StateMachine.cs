/*
 * Generic finite state machine advanced by calling OnUpdate each frame. Each registered state may
 * have a per-frame function whose returned state becomes the next one, an enter callback,
 * transitions keyed by event and fired by TriggerEvent, and an optional timer that switches to a
 * fixed next state. States must be added with AddState before SetStateAutoNext,
 * SetStateAutoNextOnce, AddEvent or RemoveEvent, which silently ignore unknown states. Transition
 * callbacks run before m_CurState changes, so curState still returns the state being left while
 * they run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateMachine<T, E>
{
    /// <summary>
    /// No disables the timer, Always refills it each time the state is left, and Once lets it fire
    /// a single time before the state drops back to No.
    /// </summary>
    private enum AutoNext
    {
        No = 0,
        Always,
        Once//only once
    }
    public delegate T StateFuncDelegate();
    //state change happens,either auto or by event
    public delegate void StateTriggerDelegate(T stateLeave, T stateEnter, E triggerEvent);

    protected T m_CurState;
    class EventInfo
    {
        public T nextState;
        public StateTriggerDelegate eventTrigger;
    }
    class StateInfo
    {
        public StateFuncDelegate onState;
        public StateTriggerDelegate enterState;

        public Dictionary<E, EventInfo> events;
        public AutoNext autoNextByTime;
        public float duration;
        /// <summary>
        /// Counted down in OnUpdate from duration and refilled whenever this state is left, so the
        /// next visit starts with a full period.
        /// </summary>
        public float timeLeft;
        public T nextState;
    }
    Dictionary<T, StateInfo> m_StateDict = new Dictionary<T, StateInfo>();

    public StateMachine()
	{
	}

    public T curState
    {
        get
        {
            return m_CurState;
        }
    }

    /// <summary>
    /// Reads the current state's entry, so it throws KeyNotFoundException if the current state was
    /// never added.
    /// </summary>
    public float leftTime
    {
        get
        {
            StateInfo rInfo = m_StateDict[m_CurState];
            return rInfo.timeLeft;
        }
    }

    public float duration
    {
        get
        {
            StateInfo rInfo = m_StateDict[m_CurState];
            return rInfo.duration;
        }
    }

    /// <summary>
    /// Sets the starting state directly: no enter callback runs and no timer is refilled.
    /// </summary>
    public T initState
    {
        set
        {
            m_CurState = value;
        }
    }

    //jump to the state without triggering, its timer restarts
    public void ResetCurState(T state)
    {
        StateInfo si;
        // An unregistered state is still made current; only a registered one gets its timer
        // refilled.
        if (m_StateDict.TryGetValue(state, out si))
        {
            si.timeLeft = si.duration;
        }
        m_CurState = state;
    }

    public void AddState(T state, StateFuncDelegate func = null, StateTriggerDelegate enterFunc = null)
    {
        StateInfo si = new StateInfo();
        si.onState = func;
        si.enterState = enterFunc;
        si.events = new Dictionary<E, EventInfo>();
        si.autoNextByTime = AutoNext.No;
        // Dictionary.Add throws ArgumentException if this state was already added.
        m_StateDict.Add(state, si);
    }
    public void SetStateAutoNext(T state, T nextStateAuto, float duration)
    {
        StateInfo si;
        if (!m_StateDict.TryGetValue(state, out si))
        {
            return;
        }
        si.autoNextByTime = AutoNext.Always;
        si.timeLeft = si.duration = duration;
        si.nextState = nextStateAuto;
    }
    public void SetStateAutoNextOnce(T state, T nextStateAuto, float duration)
    {
        StateInfo si;
        if (!m_StateDict.TryGetValue(state, out si))
        {
            return;
        }
        // After firing once, whether by timer, by event or by an onState switch, autoNextByTime
        // becomes No and duration becomes 0, so later visits have no timer.
        si.autoNextByTime = AutoNext.Once;
        si.timeLeft = si.duration = duration;
        si.nextState = nextStateAuto;
    }

    public void AddEvent(T state, E e, T nextState, StateTriggerDelegate trigger = null)
    {
        StateInfo si;
        if (!m_StateDict.TryGetValue(state, out si))
        {
            return;
        }
        EventInfo ei = new EventInfo();
        ei.nextState = nextState;
        ei.eventTrigger = trigger;

        // Throws ArgumentException if this state already has a transition for the event.
        si.events.Add(e, ei);
    }
    public void RemoveEvent(T state, E e)
    {
        StateInfo si;
        if (!m_StateDict.TryGetValue(state, out si))
        {
            return;
        }
        si.events.Remove(e);
    }

    //trig event to next
    public bool TriggerEvent(E e)
    {
        // An event with no entry for the current state is ignored: it returns false and leaves the
        // timer untouched.
        StateInfo siCur = m_StateDict[m_CurState];
        EventInfo ei;
        if (siCur.events.TryGetValue(e, out ei))
        {
            // The leaving state's timer is refilled, or cleared for good when it is Once, before
            // any callback runs.
            siCur.timeLeft = siCur.duration;
            if (siCur.autoNextByTime == AutoNext.Once)
            {
                siCur.timeLeft = siCur.duration = 0;
                siCur.autoNextByTime = AutoNext.No;
            }

            if (ei.eventTrigger != null)
            {
                // The order is the event's own trigger first, then the target state's enter
                // callback, then the switch.
                ei.eventTrigger(m_CurState, ei.nextState, e);
            }
            if (m_StateDict[ei.nextState].enterState != null)
            {
                m_StateDict[ei.nextState].enterState(m_CurState, ei.nextState, e);
            }
            m_CurState = ei.nextState;
            return true;
        }
        else
        {
            return false;
        }
    }


    public void OnUpdate()
    {
        // onState runs first every frame; if the timer expires in the same frame, the timed
        // transition wins and the state onState returned is dropped.
        StateInfo siCur = m_StateDict[m_CurState];
        T retState = m_CurState;
        if (siCur.onState != null)
        {
            retState = siCur.onState();
        }

        if (siCur.autoNextByTime == AutoNext.Always || siCur.autoNextByTime == AutoNext.Once)
        {
            // Example: duration 1 with deltaTime 0.25 reaches 0 on the fourth update, and because
            // the test is <= 0 the switch happens on that update.
            siCur.timeLeft -= Time.deltaTime;
            if (siCur.timeLeft <= 0)
            {
                if (siCur.autoNextByTime == AutoNext.Always)
                {
                    siCur.timeLeft = siCur.duration;
                }
                else if (siCur.autoNextByTime == AutoNext.Once)
                {
                    siCur.timeLeft = siCur.duration = 0;
                    siCur.autoNextByTime = AutoNext.No;
                }

                if (m_StateDict[siCur.nextState].enterState != null)
                {
                    // Timed and onState transitions pass default(E), which is null for the
                    // string-event StateMachine<T>.
                    m_StateDict[siCur.nextState].enterState(m_CurState, siCur.nextState, default(E));
                }
                m_CurState = siCur.nextState;
                return;
            }
        }
        // Returning the current state from onState means stay; any other state is entered like an
        // event transition, but without an event trigger.
        if (!retState.Equals(m_CurState))
        {
            siCur.timeLeft = siCur.duration;
            if (siCur.autoNextByTime == AutoNext.Once)
            {
                siCur.timeLeft = siCur.duration = 0;
                siCur.autoNextByTime = AutoNext.No;
            }

            if (m_StateDict[retState].enterState != null)
            {
                m_StateDict[retState].enterState(m_CurState, retState, default(E));
            }
            m_CurState = retState;
        }
    }
}
//T is state
//E is event trigger
class StateMachine<T> : StateMachine<T, string>
{

}
