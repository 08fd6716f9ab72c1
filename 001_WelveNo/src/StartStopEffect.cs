/*
 * Plays a three-phase sprite effect: a start clip once, then a looping doing clip, then a stop
 * clip once. Each phase is tracked in m_State. Update moves Starting to Doing when the start clip
 * ends, and Stoping to Stopped when the stop clip ends. It then has the AnimPlayer draw into the
 * renderer. Start and stop requests are accepted only from the states where they make sense.
 */
using UnityEngine;

public class StartStopEffect : MonoBehaviour, IStartStopEffect
{
	private enum State
	{
		Starting,
		Stoping,
		Doing,
		Stopped
	}

	public bool autoPlay;

	public Sprite[] startSprites;

	public Sprite[] sprites;

	public Sprite[] stopSprites;

	public float startDurationTime = 0.5f;

	public float durationTime = 0.5f;

	public float stopDurationTime = 0.5f;

	private SpriteRenderer m_Renderer;

	private AnimPlayer m_Player = new AnimPlayer();

	private State m_State = State.Stopped;

	private void Awake()
	{
		// The clips must be registered before autoPlay calls StartEffect, which plays "start" by
		// name.
		m_Player.Add("start", startSprites, startDurationTime, TransparentRamp.None);
		m_Player.Add("doing", sprites, durationTime, TransparentRamp.None);
		m_Player.Add("stop", stopSprites, stopDurationTime, TransparentRamp.None);
		m_Renderer = GetComponent<SpriteRenderer>();
		if (autoPlay)
		{
			StartEffect();
		}
	}

	private void Update()
	{
		if (m_State == State.Starting)
		{
			if (!m_Player.isPlaying("start"))
			{
				// The doing clip gets -1 where the start and stop clips pass 1.
				m_Player.Play("doing", -1, false, 0f);
				m_State = State.Doing;
			}
		}
		else if (m_State == State.Stoping && !m_Player.isPlaying("stop"))
		{
			m_State = State.Stopped;
		}
		m_Player.OnUpdate(m_Renderer);
	}

	public void StopEffect()
	{
		if (m_State == State.Doing)
		{
			m_Player.Play("stop", 1, false, 0f);
			m_State = State.Stoping;
		}
		else if (m_State == State.Starting)
		{
			// Stopping during the start phase cancels at once without playing the stop clip.
			m_Player.StopAll();
			m_State = State.Stopped;
		}
	}

	public void StartEffect()
	{
		if (m_State != State.Doing && m_State != State.Starting)
		{
			if (m_State == State.Stopped)
			{
				m_State = State.Starting;
				m_Player.Play("start", 1, false, 0f);
			}
			else if (m_State == State.Stoping)
			{
				// Restarting during the stop phase goes straight back to the doing loop instead of
				// replaying the start clip.
				m_Player.Play("doing", -1, false, 0f);
				m_State = State.Doing;
			}
		}
	}
}
