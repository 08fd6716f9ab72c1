/*
 * Tints both ends of a TrailRenderer, and turns it on, whenever SetColor is called, keeping each
 * end's alpha.
 */
using UnityEngine;

public class TrailColor : MonoBehaviour,ISetColor
{
    private TrailRenderer _renderer;

    public float whiteLerpWhenUseFactionColor = 0.3f;

    void Awake()
    {
        _renderer = GetComponent<TrailRenderer>();
    }

    public void SetColor(Color color)
    {
        _renderer.enabled = true;
        // Example: pure blue with the default 0.3 gives (0.3, 0.3, 1).
        _renderer.startColor = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor), _renderer.startColor.a);
        _renderer.endColor = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor), _renderer.endColor.a);
    }

    void OnEnable()
    {
        // Clears old points so re-enabling draws no streak from the previous position.
        GetComponent<TrailRenderer>().Clear();
    }
}
