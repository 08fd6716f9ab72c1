/*
 * One-shot hit effect that can tint a core and a glow SpriteGlowOneTime, plays both along with a
 * sound, and frees itself once both have finished.
 */
using UnityEngine;

public class Hit2Effect : Effect
{
    public SpriteGlowOneTime core;
    public SpriteGlowOneTime glow;

    public bool useFactionColor = false;

    public VSAudio audioType;
    /// <summary>
    /// Minimum lifetime of 0.1 s before Update checks whether both glows are done; every Init
    /// resets it.
    /// </summary>
    private float m_Timer = 0.1f;

    public void Awake()
    {
    }

    public override void Init(Color color)
    {
        if (useFactionColor)
        {
            core.SetColor(color);
            glow.SetColor(color);
        }
        core.Play();
        glow.Play();
        VSAudioPlayer.Play(audioType);
        m_Timer = 0.1f;
    }

    void Update()
    {
        if (Common.pause) return;
        m_Timer -= Time.deltaTime;
        if (m_Timer <= 0f)
        {
            if (core.inPlay == false && glow.inPlay == false)
            {
                Free();
            }
        }
    }
}
