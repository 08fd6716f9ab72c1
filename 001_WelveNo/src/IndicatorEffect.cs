/*
 * Blinking status sprite. Update keeps its alpha at 0.2 and raises it to 0.7 during the last
 * ON_TIME of each period of Time.time that lasts duration. The SetState methods choose the colour
 * and the blink period. Awake shows or hides the sprite according to autoPlay and starts it in the
 * good state.
 */
using UnityEngine;

public class IndicatorEffect : Effect
{
    private bool m_Playing = false;
    private SpriteRenderer m_Renderer;

    public Color colorGood = Color.white;
    public Color colorNormal = Color.white;
    public Color colorWarning = Color.white;
    public Color colorDangerous = Color.white;

    public float duration = 0.2f;

    public bool autoPlay = true;

    const float ON_TIME = 0.05f;

    public void SetStateGood()
    {
        duration = 0.5f;
        m_Renderer.color = colorGood;
    }

    public void SetStateNormal()
    {
        duration = 0.5f;
        m_Renderer.color = colorNormal;
    }

    public void SetStateWarning()
    {
        duration = 0.1f;
        m_Renderer.color = colorWarning;
    }

    public void SetStateDangerous()
    {
        duration = 0.2f;
        m_Renderer.color = colorDangerous;
    }

    public override void Init(Color color)
    {

    }

    private void Awake()
    {
        m_Renderer = GetComponent<SpriteRenderer>();
        if (autoPlay)
        {
            m_Playing = true;
            m_Renderer.enabled = true;
        }
        else
        {
            m_Playing = false;
            m_Renderer.enabled = false;
        }
        SetStateGood();
    }

    void Update()
    {
        if (Common.pause) return;
        if (!m_Playing)
            return;
        // Example: the warning state's 0.1 s period is bright for 0.05 s of every 0.1 s, while the
        // good state is bright for 0.05 s of every 0.5 s.
        float r = Mathf.Repeat(Time.time, duration);
        if (r > duration - ON_TIME)
        {
            Color color = m_Renderer.color;
            color.a = 0.7f;
            m_Renderer.color = color;
        }
        else
        {
            Color color = m_Renderer.color;
            color.a = 0.2f;
            m_Renderer.color = color;
        }
    }

    public override void Play()
    {
        if (!m_Playing)
            m_Playing = true;
        m_Renderer.enabled = true;
    }

    /// <summary>
    /// Halts the blink updates but leaves the renderer enabled at its last alpha.
    /// </summary>
    public override void Stop()
    {
        m_Playing = false;
    }
}
