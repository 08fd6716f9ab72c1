/*
 * Collects the SpriteGlowOnOff components on this object and its children once in Awake, then
 * passes timing, colour, play and stop calls to each of them. Children that are inactive when
 * Awake runs are not collected.
 */
using UnityEngine;

public class HitImpulseEffect : Effect
{
    private SpriteGlowOnOff[] glows;

    private void Awake()
    {
        glows = GetComponentsInChildren<SpriteGlowOnOff>();
    }

    /// <summary>
    /// Gives every collected glow the same on and off durations.
    /// </summary>
    public void SetTime(float onDuration, float offDuration)
    {
        for (int i = 0; i < glows.Length; i++)
        {
            glows[i].onDuration = onDuration;
            glows[i].offDuration = offDuration;
        }
    }

    public override void Stop()
    {
        for (int i = 0; i < glows.Length; i++)
        {
            glows[i].Stop();
        }
    }

    public override void Play()
    {
        for (int i = 0; i < glows.Length; i++)
        {
            glows[i].Play();
        }
    }

    public override void Init(Color color)
    {
        for (int i = 0; i < glows.Length; i++)
        {
            glows[i].SetColor(color);
        }
    }
}
