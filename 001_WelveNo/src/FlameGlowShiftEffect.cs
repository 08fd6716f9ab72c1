/*
 * Animates a flame made of one required FlameGlowShift and optional glow and halo FlameGlow parts.
 * Each FlameEffectBase call (start, stop, sprint, back, shutdown) is passed to all three parts,
 * and glow and halo are null-checked so either can be left unassigned. Starting the flame or going
 * back plays the glows once. Stopping, ending back and shutting down stop them.
 */
using UnityEngine;

public class FlameGlowShiftEffect : FlameEffectBase
{
    public FlameGlowShift flame;
    public FlameGlow glow;
    public FlameGlow halo;
    public bool useFactionColor = false;

    private void Awake()
    {
    }

    /// <summary>
    /// Recolours the parts only when useFactionColor is set; otherwise color is ignored and the
    /// parts keep the colours they already have.
    /// </summary>
    public override void Init(Color color)
    {
        if (useFactionColor)
        {
            flame.SetColor(color);
            if (glow != null)
            {
                glow.SetColor(color);
            }
            if (halo != null)
            {
                halo.SetColor(color);
            }
        }
    }

    public override void StopFlame()
    {
        flame.Idle();
        if (glow != null)
        {
            glow.Stop();
        }
        if (halo != null)
            halo.Stop();
    }

    public override void StartFlame()
    {
        flame.Thrust();
        if (glow != null)
        {
            glow.PlayOneTime();
        }
        if (halo != null)
            halo.PlayOneTime();
    }


    /// <summary>
    /// duration is not passed on to any part.
    /// </summary>
    public override void StartSprint(float duration)
    {
        flame.StartSprint();
        if (glow != null)
        {
            glow.StartSprint();
        }
        if (halo != null)
            halo.StartSprint();
    }

    public override void StopSprint()
    {
        flame.StopSprint();
        if (glow != null)
        {
            glow.StopSprint();
        }
        if (halo != null)
            halo.StopSprint();
    }

    public override void StartBack()
    {
        // Uses the same one-shot glow as StartFlame, so only the flame part tells going back apart
        // from thrusting.
        flame.Back();
        if (glow != null)
        {
            glow.PlayOneTime();
        }
        if (halo != null)
            halo.PlayOneTime();
    }

    public override void StopBack()
    {
        flame.Idle();
        if (glow != null)
        {
            glow.Stop();
        }
        if (halo != null)
            halo.Stop();
    }

    public override void Shutdown()
    {
        flame.Shutdown();
        if (glow != null)
        {
            glow.Stop();
        }
        if (halo != null)
            halo.Stop();
    }
}
