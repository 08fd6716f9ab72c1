/// <summary>
/// 爆炸特效
/// </summary>
public class ExplodeEffect : Effect {

    public ExplodeEffect() : base() {
    }

    public float effectDuration = 1f;
    public string spriteName;
    public bool shake = false;
    public int shakeDuration = 4;
    public float shakeDis = 20f;

    private float m_EffectTimer = 0f;
    private UnityEngine.Sprite[] m_Sprites;

    void Awake() {
        // 获取资源
        string[] names = spriteName.Split(new char[] { '/' });
        // spriteName must contain a slash: the part before it names the asset under Sprite/ and
        // the part after it the sub-assets used as frames, so a name without '/' makes names[1]
        // throw.
        m_Sprites = CibaResourceManager.instance.LoadSubAssets<UnityEngine.Sprite>("Sprite/" + names[0], names[1]);
    }

    public override void Init(UnityEngine.Color color) {
        GetComponent<UnityEngine.SpriteRenderer>().enabled = true;
        GetComponent<UnityEngine.SpriteRenderer>().sprite = m_Sprites[0];
        m_EffectTimer = effectDuration;
        if (shake) {
            BattleCamera.Shake();
        }
        VSAudioPlayer.Play(VSAudio.EffectExplode, 1f);
    }

    void Update() {
        // Maps elapsed time to a frame. Example: 8 frames, effectDuration 1 and 0.5 s left give
        // Lerp(0, 8, 0.49) = 3.92, so frame 3; the clamp below keeps the index inside the array.
        int index = UnityEngine.Mathf.FloorToInt(UnityEngine.Mathf.Lerp(0, m_Sprites.Length, (effectDuration - m_EffectTimer) / effectDuration - 0.01f));
        if (index > m_Sprites.Length - 1) {
            index = m_Sprites.Length - 1;
        }
        GetComponent<UnityEngine.SpriteRenderer>().sprite = m_Sprites[index];
        m_EffectTimer -= UnityEngine.Time.deltaTime;
        if (m_EffectTimer < 0f) {
            Free();
        }
    }
}
