/// <summary>
/// 发射点火焰效果
/// </summary>
public class FirePointEffect : UnityEngine.MonoBehaviour {

    /// <summary>
    /// The effect breathes between these bounds: scale 1.1 to 1.2 and alpha 0.2 to 0.4 of the
    /// public colour.
    /// </summary>
    private const float startAlpha = 0.2f;
    private const float startScale = 1.1f;
    private const float endScale = 1.2f;
    private const float endAlpha = 0.4f;

    public float duration = 0f;
    public UnityEngine.Color color;

    public bool autoPlay = true;
    private bool m_Playing;

    private UnityEngine.SpriteRenderer m_Renderer;

    private float m_Timer = 0f;
    /// <summary>
    /// Sign of the timer's direction, flipped at either end so the timer ping-pongs between 0 and
    /// duration.
    /// </summary>
    private float m_TimerDir = 1f;

    void Awake() {
        m_Renderer = GetComponent<UnityEngine.SpriteRenderer>();
        if (autoPlay) {
            m_Playing = true;
            m_Renderer.enabled = true;
        } else {
            m_Playing = false;
            m_Renderer.enabled = false;
        }
    }

    void Update() {
        if (Common.pause) {
            return;
        }
        if (!m_Playing) {
            return;
        }
        if (duration <= 0f) {
            return;
        }

        m_Timer += UnityEngine.Time.deltaTime * m_TimerDir;
        // Example: duration 1, timer 0.98 and a 0.05 step give 1.03, which flips the direction;
        // the clamp then pins the timer to 1, so the next frame moves it down.
        if (m_Timer > duration || m_Timer < -0.001f) {
            m_TimerDir = -m_TimerDir;
        }
        m_Timer = UnityEngine.Mathf.Clamp(m_Timer, 0f, duration);
        // Example: timer 0.5 of duration 1 gives scale 1.15 and alpha 0.3.
        float s = UnityEngine.Mathf.Lerp(startScale, endScale, m_Timer / duration);
        transform.localScale = UnityEngine.Vector3.one * s;
        UnityEngine.Color c = color;
        c.a = UnityEngine.Mathf.Lerp(startAlpha, endAlpha, m_Timer / duration);
        m_Renderer.color = c;
    }

    /// <summary>
    /// 播放
    /// </summary>
    public void Play() {
        // Only a stopped effect is reset to its start pose; calling Play while it is playing
        // changes nothing.
        if (m_Playing == false) {
            m_Playing = true;
            m_Renderer.enabled = true;
            transform.localScale = UnityEngine.Vector3.one * startScale;
            UnityEngine.Color c = color;
            c.a = startAlpha;
            m_Renderer.color = c;
            m_Timer = 0f;
            m_TimerDir = 1f;
            // With no positive duration, Update never animates, so the effect jumps straight to
            // the end scale and alpha and stays there.
            if (duration <= 0f) {
                transform.localScale = UnityEngine.Vector3.one * endScale;
                c = color;
                c.a = endAlpha;
                m_Renderer.color = c;
            }
        }
    }
}
