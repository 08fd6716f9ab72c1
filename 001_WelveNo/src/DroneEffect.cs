/// <summary>
/// Blinks a sprite on a repeating cycle. While playing, Update shows the renderer only in the last
/// ON_TIME seconds of each period of length duration, shifted by delay. Awake caches the renderer
/// and the starting x scale, which Init restores together with the colour at 0.75 alpha. Play and
/// Stop switch the playing flag and the renderer together, and nothing updates while Common.pause
/// is set.
/// </summary>
public class DroneEffect : Effect {

    public DroneEffect() : base() {
    }

    public float delay = 0f;
    public float duration = 0.2f;

    public bool autoPlay = true;
    private bool m_Playing;

    public void SetDurationFast() {
        this.duration = 0.2f;
    }
    public void SetDurationNormal() {
        this.duration = 0.5f;
    }
    public void SetDurationSlow() {
        this.duration = 1.00f;
    }

    private float orginScale = 0f;
    public override void Init(UnityEngine.Color color) {
        color.a = 0.75f;
        m_Renderer.color = color;
        transform.localScale = new UnityEngine.Vector3(orginScale, orginScale, 1f);
    }

    private UnityEngine.SpriteRenderer m_Renderer;
    private const float ON_TIME = 0.05f;
    void Awake() {
        m_Renderer = GetComponent<UnityEngine.SpriteRenderer>();
        if (autoPlay) {
            m_Playing = true;
            m_Renderer.enabled = true;
        } else {
            m_Playing = false;
            m_Renderer.enabled = false;
        }
        orginScale = transform.localScale.x;
    }

    private void Update() {
        if (Common.pause) {
            return;
        }
        if (!m_Playing) {
            return;
        }
        // Example: duration 0.5, delay 0 and Time.time 3.47 give t = 0.47, above 0.45, so the
        // sprite is lit; from 3.50 until 3.95 it is hidden.
        float t = UnityEngine.Mathf.Repeat(UnityEngine.Time.time + delay, this.duration);
        if (t > this.duration - ON_TIME) {
            m_Renderer.enabled = true;
        } else {
            m_Renderer.enabled = false;
        }
    }

    public override void Play() {
        if (m_Playing == false) {
            m_Playing = true;
            m_Renderer.enabled = true;
        }
    }

    public override void Stop() {
        m_Playing = false;
        m_Renderer.enabled = false;
    }
}
