/*
 * One-shot hit effect with a core and a glow sprite. Init tints the glow at glowAlpha and the core
 * 80% toward white at coreAlpha, then plays a sound. Update then shrinks this object, fades both
 * sprites, and frees the effect after durationTime.
 */
using UnityEngine;

public class HitEffectNE : Effect
{
    public SpriteRenderer core;
    public SpriteRenderer glow;
    public VSAudio audioType;

    private const float coreAlpha = 0.9f;
    private const float glowAlpha = 0.2f;

    private float startAlpha = 1.0f;
    private float startScale = 1.0f;
    private float endScale = 0.001f;
    private float endAlpha = 0.2f;
    public float durationTime = 0.5f;

    private float m_Timer;
    private Vector3 m_OrignScale;
    Anim anim = new Anim();

    public void Awake()
    {
        m_OrignScale = core.transform.localScale;
    }

    public override void Init(Color color)
    {
        m_Timer = 0;
        glow.color = CibaColor.Alpha(color, glowAlpha);
        core.color = CibaColor.Alpha(Color.Lerp(color, Color.white, 0.8f), coreAlpha);
        VSAudioPlayer.Play(audioType);
    }

    void Update()
    {
        if (Common.pause) return;
        m_Timer += Time.deltaTime;

        if (m_Timer < durationTime)
        {
            // Core shrink and fade end at three quarters of durationTime, and Lerp holds them
            // there, while the glow fades to zero over the full duration. With durationTime 0.5
            // the core reaches endScale at 0.375 s.
            float decayTime = durationTime * 0.75f;
            float scale = Mathf.Lerp(startScale, endScale, m_Timer / decayTime);
            transform.localScale = m_OrignScale * scale;

            Color color = core.color;
            color.a = Mathf.Lerp(startAlpha, endAlpha, m_Timer / decayTime);
            core.color = color;

            color = glow.color;
            color.a = Mathf.Lerp(0.15f, 0, m_Timer / durationTime);
            glow.color = color;
        }

        if (m_Timer > durationTime)
        {
            Free();
        }
    }
}
