/*
 * Collects the SpriteGlowOnOffLoop components on this object and its children once in Awake, then
 * passes timing, colour, play and stop calls to each of them.
 */
using UnityEngine;

public class HitLance2Effect : Effect
{
    private SpriteGlowOnOffLoop[] glows;

    private void Awake()
    {
        glows = GetComponentsInChildren<SpriteGlowOnOffLoop>();
    }

    /// <summary>
    /// Glows that were inactive when Awake ran are not in the array, so they keep their own
    /// durations.
    /// </summary>
    public void SetTime(float onDuration, float offDuration, float loopDuration)
    {
        for (int i = 0; i < glows.Length; i++)
        {
            glows[i].onDuration = onDuration;
            glows[i].offDuration = offDuration;
            glows[i].loopDuration = loopDuration;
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
