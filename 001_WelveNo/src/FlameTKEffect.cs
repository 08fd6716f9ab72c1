/*
 * Animates a single flame sprite on this object through a Stopped, Starting, Doing and Stoping
 * cycle. Update grows it from 0.1 to 0.9 of _scaleFactor over 0.25 s, pulses it between 0.9 and
 * 1.1 while running, then shrinks it and hides the renderer. StartFlame and StopFlame only switch
 * state. A sprint enlarges _scaleFactor and turns the colour yellow until StopSprint restores the
 * saved colour.
 */
using UnityEngine;

public class FlameTKEffect : FlameEffectBase
{
    private enum State
    {
        Starting,
        Stoping,
        Doing,
        Stopped
    }

    private State m_State = State.Stopped;

    private const float startDurationTime = 0.25f;
    private const float stopDurationTime = 0.25f;
    private float m_Timer;

    /// <summary>
    /// Half-period of the running pulse, multiplied in Awake by a random factor from 0.9 to 1.1.
    /// </summary>
    private float durationTime = 0.05f;

    private const float startAlpha = 0;
    private const float startScale = 0.1f;
    private const float doingScaleA = 0.9f;
    private const float doingAlphaA = 0.6f;
    private const float doingScaleB = 1.1f;
    private const float doingAlphaB = 0.9f;

    private Color color = Color.white;
    private Color colorBackup;

    private SpriteRenderer m_Renderer;
    /// <summary>
    /// Base scale that every animated scale multiplies. It is Vector3.one normally and larger
    /// during a sprint.
    /// </summary>
    private Vector3 _scaleFactor = Vector3.one;

    /// <summary>
    /// Blocks a second StartSprint, which would otherwise overwrite colorBackup with yellow.
    /// </summary>
    private bool inSprint = false;

    private void Awake()
    {
        m_Renderer = GetComponent<SpriteRenderer>();
        m_Renderer.enabled = false;
        m_State = State.Stopped;
        durationTime *= Random.Range(0.9f, doingScaleB);
    }

    public override void Init(Color color)
    {
        this.color = color;
    }

    private void Update()
    {
        if (Common.pause) return;

        if (m_State == State.Stopped)
        {
            return;
        }

        if (m_State == State.Starting)
        {
            m_Timer += Time.deltaTime;
            if (m_Timer > startDurationTime)
            {
                m_State = State.Doing;
                transform.localScale = _scaleFactor * doingScaleA;
                m_Renderer.color = color;
                m_Timer = 0;
                m_Renderer.enabled = true;
            }
            else
            {
                float scale = Mathf.Lerp(startScale, doingScaleA, m_Timer / startDurationTime);
                transform.localScale = _scaleFactor * scale;
            }
        }
        else if (m_State == State.Doing)
        {
            // Uses Time.time instead of m_Timer, so the pulse phase follows the global clock
            // rather than the moment the flame started.
            float pingpong = Mathf.PingPong(Time.time, durationTime) / durationTime;
            float scale = Mathf.Lerp(doingScaleA, doingScaleB, pingpong);
            transform.localScale = _scaleFactor * scale;
        }
        else if (m_State == State.Stoping)
        {
            m_Timer += Time.deltaTime;
            if (m_Timer > stopDurationTime)
            {
                m_State = State.Stopped;
                m_Renderer.enabled = false;
                transform.localScale = _scaleFactor;
            }
            else
            {
                float scale = Mathf.Lerp(doingScaleA, startScale, m_Timer / startDurationTime);
                transform.localScale = _scaleFactor * scale;
            }
        }
    }

    /// <summary>
    /// A running flame shrinks out through Stoping. One still starting is hidden at once, and its
    /// scale is reset to _scaleFactor.
    /// </summary>
    public override void StopFlame()
    {
        if (m_State == State.Doing)
        {
            m_State = State.Stoping;
            m_Timer = 0;
        }
        else if (m_State == State.Starting)
        {
            m_State = State.Stopped;
            m_Renderer.enabled = false;
            transform.localScale = _scaleFactor;
            m_Timer = 0;
        }
    }

    public override void StartFlame()
    {
        // From Stopped the sprite is shown at 0.1 of _scaleFactor in the current colour and grows
        // in. From Stoping it returns to running at full _scaleFactor.
        if (m_State == State.Stopped)
        {
            transform.localScale = _scaleFactor * startScale;
            Color tempColor = color;
            tempColor.a = startAlpha;
            m_Renderer.color = color;
            m_State = State.Starting;
            m_Timer = 0;
            m_Renderer.enabled = true;
        }
        else if (m_State == State.Stoping)
        {
            m_State = State.Doing;
            transform.localScale = _scaleFactor;
            m_Renderer.color = color;
            m_Renderer.enabled = true;
            m_Timer = 0;
        }
    }

    /// <summary>
    /// duration is unused. Yellow is written to the field as well as the renderer, so later
    /// StartFlame calls keep the sprint colour.
    /// </summary>
    public override void StartSprint(float duration)
    {
        if (inSprint) return;
        inSprint = true;
        _scaleFactor = new Vector3(1.6f, 1.5f, 1);
        colorBackup = color;
        m_Renderer.color = color = Color.yellow;
    }

    public override void StopSprint()
    {
        inSprint = false;
        _scaleFactor = Vector3.one;
        m_Renderer.color = color = colorBackup;
    }
}
