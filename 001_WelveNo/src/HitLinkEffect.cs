/*
 * Link marker that grows from startScale and startAlpha to the A values, then pulses between the A
 * and B values for as long as it exists, optionally running a sprite animation. A negative m_Timer
 * marks the grow-in and zero or above marks the pulse. Init resets scale, colour and timer and
 * hides the renderer, while Play and Stop only toggle visibility.
 */
using UnityEngine;

public class HitLinkEffect : Effect
{
    public Sprite[] sprites;
    public TransparentRamp transparentRamp;

    public float startAlpha = 0.3f;
    public float startScale = 0.3f;
    public float scaleA = 0.8f;
    public float alphaA = 0.8f;
    public float scaleB = 1.0f;
    public float alphaB = 1.0f;

    public float durationTime = 0.3f;
    public float startTime = 0.3f;

    private float m_Timer;
    private SpriteRenderer m_Renderer;
    private Vector3 m_OrignScale;
    Anim anim = new Anim();

    public override void Init(Color color)
    {
        transform.localScale = m_OrignScale;
        if (sprites != null && sprites.Length > 0)
        {
            anim.Init(sprites, durationTime, transparentRamp);
            anim.Play();
        }
        m_Renderer = GetComponent<SpriteRenderer>();
        // Grow-in progress is (startTime + m_Timer) / startTime, so it starts at 0 when
        // durationTime equals startTime. If durationTime is larger, Lerp clamps the early frames
        // at startScale and startAlpha.
        m_Timer = -durationTime;
        m_Renderer.enabled = false;
        m_Renderer.color = color;
    }

    private void Awake()
    {
        m_OrignScale = transform.localScale;
        if (sprites != null && sprites.Length > 0)
        {
            anim.Init(sprites, durationTime, transparentRamp);
            anim.Play();
        }
        m_Renderer = GetComponent<SpriteRenderer>();
        m_Timer = -durationTime;
        m_Renderer.enabled = false;
    }

    void Update()
    {
        if (Common.pause) return;
        if (m_Timer < 0)
        {
            m_Timer += Time.deltaTime;
            float scale = Mathf.Lerp(startScale, scaleA, (startTime + m_Timer) / startTime);
            transform.localScale = m_OrignScale * scale;
            Color color = m_Renderer.color;
            color.a = Mathf.Lerp(startAlpha, alphaA, (startTime + m_Timer) / startTime);
            m_Renderer.color = color;
        }
        else
        {
            m_Timer += Time.deltaTime;
            // Example: m_Timer 0.1 with durationTime 0.3 gives a pulse fraction of one third, so
            // scale and alpha are both about 0.867.
            float pingpong = Mathf.PingPong(m_Timer, durationTime);
            float scale = Mathf.Lerp(scaleA, scaleB, pingpong / durationTime);
            transform.localScale = m_OrignScale * scale;
            Color color = m_Renderer.color;
            color.a = Mathf.Lerp(alphaA, alphaB, pingpong / durationTime);
            m_Renderer.color = color;
        }

        anim.OnUpdate(m_Renderer);
    }

    public override void Stop()
    {
        m_Renderer.enabled = false;
    }

    public override void Play()
    {
        m_Renderer.enabled = true;
    }
}
