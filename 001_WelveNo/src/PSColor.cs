/*
 * Recolours a ParticleSystem's start colour when a model pushes its faction colour through
 * ISetColor, keeping each colour's existing alpha and optionally lightening toward white.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class PSColor : MonoBehaviour ,ISetColor
{
    /// <summary>
    /// 0 uses the faction colour unchanged. 0.25 moves it a quarter of the way to white; Color.Lerp
    /// clamps the factor to 0..1.
    /// </summary>
    public float whiteLerpWhenUseFactionColor = 0;

    [HideInInspector]
    public ParticleSystem ps;

    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public void SetColor(Color color)
    {
        ParticleSystem.MainModule main = ps.main;
        // startColor comes back as a struct copy, so the edits only take effect when it is
        // assigned back at the end.
        ParticleSystem.MinMaxGradient colorModule = main.startColor;

        // Only the single-colour and two-colour modes are edited; gradient modes are written back
        // unchanged.
        if (whiteLerpWhenUseFactionColor > 0)
        {
            if (colorModule.mode == ParticleSystemGradientMode.Color)
            {
                colorModule.color = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor), colorModule.color.a);
            }
            else if (colorModule.mode == ParticleSystemGradientMode.TwoColors)
            {
                colorModule.colorMin = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor),  colorModule.colorMin.a);
                colorModule.colorMax = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor),  colorModule.colorMax.a);
            }
        }
        else
        {
            if (colorModule.mode == ParticleSystemGradientMode.Color)
            {
                colorModule.color = CibaColor.Alpha(color, colorModule.color.a);
            }
            else if (colorModule.mode == ParticleSystemGradientMode.TwoColors)
            {
                colorModule.colorMin = CibaColor.Alpha(color,colorModule.colorMin.a);
                colorModule.colorMax = CibaColor.Alpha(color, colorModule.colorMax.a);
            }
        }
        main.startColor = colorModule;
    }
}
