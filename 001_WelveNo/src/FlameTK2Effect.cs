/*
 * Animates a flame built from a core and a glow sprite by scaling this object through a Stopped,
 * Starting, Doing and Stoping cycle driven by Update. StartFlame and StopFlame only switch state
 * and reset the timer. Update then grows the scale from zero to minScale over 0.25 s, pulses it
 * between minScale and maxScale while running, and shrinks it before deactivating the GameObject.
 * ExecuteInEditMode makes these callbacks run in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FlameTK2Effect : FlameEffectBase
{
    public SpriteRenderer tkSpriteCore;
    public SpriteRenderer tkSpriteGlow;

    /// <summary>
    /// When false, Init forces minScale to 1 and Update skips the pulse, so the running flame stays
    /// at the original scale.
    /// </summary>
    public bool scaleTrans = true;
    public float minScale = 1f;
    public float maxScale = 1.2f;
    public float minCoreAlpha = 0.3f;
    public float maxCoreAlpha = 0.75f;
    public float minGlowAlpha = 0.2f;
    public float maxGlowAlpha = 0.3f;

    /// <summary>
    /// Share of white mixed into the core colour by Init; 0.6 gives a core that is 60% white.
    /// </summary>
    public float coreWhiteFactor = 0.6f;

    private Vector3 _orignScale;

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
    /// <summary>
    /// Half-period of the running pulse. Awake scales it by a random factor from 0.9 to 1.1, so
    /// separate copies pulse at slightly different rates.
    /// </summary>
    private float durationTime = 0.05f;
    private float m_Timer;
    /// <summary>
    /// Last scale multiplier of the running state; the shrink in Stoping starts from it, so the
    /// flame doesn't jump in size.
    /// </summary>
    private float _curScale;
    /// <summary>
    /// When true, Init sets both sprite alphas to minGlowAlpha and minCoreAlpha instead of keeping
    /// their current alpha.
    /// </summary>
    public bool alphaTrans = false;

    public Color color;

    private void Awake()
    {
        _orignScale = transform.localScale;
        m_State = State.Stopped;
        durationTime *= Random.Range(0.9f, 1.1f);
    }

    private void OnEnable()
    {
    }

    public override void Init(Color color)
    {
        if (!alphaTrans)
        {
            tkSpriteGlow.color = CibaColor.Alpha(color, tkSpriteGlow.color.a);
            tkSpriteCore.color = CibaColor.Alpha(Color.Lerp(color, Color.white, coreWhiteFactor), tkSpriteCore.color.a);
        }
        else
        {
            tkSpriteGlow.color = CibaColor.Alpha(color, minGlowAlpha);
            tkSpriteCore.color = CibaColor.Alpha(Color.Lerp(color, Color.white, coreWhiteFactor), minCoreAlpha);
        }
        if (!scaleTrans)
        {
            minScale = 1f;
        }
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
                transform.localScale = _orignScale * minScale;
                _curScale = minScale;
                m_Timer = 0;
            }
            else
            {
                float scale = Mathf.Lerp(0, minScale, m_Timer / startDurationTime);
                transform.localScale = _orignScale * scale;
            }
        }
        else if (m_State == State.Doing)
        {
            m_Timer += Time.deltaTime;
            if (scaleTrans)
            {
                // Example: with durationTime 0.05 and m_Timer 0.075, PingPong gives 0.025, which
                // normalizes to 0.5, so with the defaults the scale is 1.1.
                float pingpong = Mathf.PingPong(m_Timer, durationTime) / durationTime;
                _curScale = Mathf.Lerp(minScale, maxScale, pingpong);
                transform.localScale = _orignScale * _curScale;
            }
        }
        else if (m_State == State.Stoping)
        {
            m_Timer += Time.deltaTime;
            if (m_Timer > stopDurationTime)
            {
                m_State = State.Stopped;
                gameObject.SetActive(false);
            }
            else
            {
                float scale = Mathf.Lerp(_curScale, 0, m_Timer / startDurationTime);
                transform.localScale = _orignScale * scale;
            }
        }
    }

    /// <summary>
    /// A running flame shrinks out through Stoping. One still growing is hidden at once. A stopped
    /// or stopping flame is left alone.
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
            gameObject.SetActive(false);
            m_Timer = 0;
        }
    }

    public override void StartFlame()
    {
        // From Stopped the object is activated at zero scale so that it grows in. From Stoping it
        // jumps straight back to running at minScale.
        if (m_State == State.Stopped)
        {
            transform.localScale = Vector3.zero;
            gameObject.SetActive(true);
            m_State = State.Starting;
            m_Timer = 0;
        }
        else if (m_State == State.Stoping)
        {
            m_State = State.Doing;
            transform.localScale = _orignScale * minScale;
            m_Timer = 0;
            gameObject.SetActive(true);
        }
    }

    public override void StartSprint(float duration)
    {
    }

    public override void StopSprint()
    {
    }
}
