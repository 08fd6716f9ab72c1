/*
 * One-shot hit flash that, over durationTime, shrinks the object from startScale to endScale and
 * fades the renderer from startAlpha to endAlpha. It may also run a sprite animation, and then it
 * frees itself.
 */
using UnityEngine;

public class HitEffect : Effect
{
    public Sprite[] sprites;
    public TransparentRamp transparentRamp;
    public float startAlpha = 1.0f;
    public float startScale = 1.0f;
    public float endScale = 0.2f;
    public float endAlpha = 0.2f;
    public float durationTime = 0.5f;

    private float m_Timer;
    private SpriteRenderer m_Renderer;
    private Vector3 m_OrignScale;

    Anim anim = new Anim();

    public void Awake()
    {
        if (sprites != null && sprites.Length > 0)
        {
            anim.Init(sprites, durationTime, transparentRamp);
            anim.Play();
        }
        m_OrignScale = transform.localScale;
        m_Renderer = GetComponent<SpriteRenderer>();
    }

    public override void Init(Color color)
    {
        m_Timer = 0;
        m_Renderer.color = color;
    }

    void Update()
    {
        if (Common.pause) return;
        m_Timer += Time.deltaTime;

        // Example: with the defaults, m_Timer 0.25 of a 0.5 s duration gives a scale of 0.6 and an
        // alpha of 0.6.
        if (m_Timer < durationTime)
        {
            float scale = Mathf.Lerp(startScale, endScale, m_Timer / durationTime);
            transform.localScale = m_OrignScale * scale;
            Color color = m_Renderer.color;
            color.a = Mathf.Lerp(startAlpha, endAlpha, m_Timer / durationTime);
            m_Renderer.color = color;
        }

        anim.OnUpdate(m_Renderer);

        // Free runs on the first frame where m_Timer passes durationTime, after that frame's
        // animation update.
        if (m_Timer > durationTime)
        {
            Free();
        }
    }
}
