/// <summary>
/// 火焰2效果： 播放顺序：伸长――>运动――>缩短
/// </summary>
[UnityEngine.ExecuteInEditMode]
public class Flame2Effect : FlameEffectBase {

    public UnityEngine.SpriteRenderer spriteCore;
    public UnityEngine.SpriteRenderer spriteGlow;

    /// <summary>
    /// Lifecycle: Stopped, then Starting (grows from zero), then Doing (pulses), then Stoping
    /// (shrinks to zero), then Stopped again, driven by StartFlame, StopFlame and Update.
    /// </summary>
    private enum State {
        Starting,
        Stoping,
        Doing,
        Stopped
    }

    private State m_State = State.Stopped;

    // ――――――――Sprite是否作自身伸缩变化――――――――
    public bool scaleTrans = true;
    // 火焰是否随时间作透明度的生灭变化  -- 废弃不用
    public bool alphaTrans = false;
    // 火焰的最小伸缩量
    public UnityEngine.Vector2 minScale = new UnityEngine.Vector2(1f, 1f);
    // 火焰的最大伸缩量
    public UnityEngine.Vector2 maxScale = new UnityEngine.Vector2(1.2f, 1.2f);
    // 火焰核心Sprite的最小透明度
    public float minCoreAlpha = 0.3f;
    // 火焰核心Sprite的最大透明度
    public float maxCoreAlpha = 0.75f;
    // 火焰辉光Sprite的最小透明度
    public float minGlowAlpha = 0.2f;
    // 火焰辉光Sprite的最大透明度
    public float maxGlowAlpha = 0.3f;
    // 火焰重心
    public float coreWhiteFactor = 0.6f;
    // 火焰核心发光系数
    public float coreLightFactor = 1.0f;

    // ――――――――――――――――――――――――――――――
    // 火焰基础缩放 （火焰初始缩放 *风格初始缩放）
    private UnityEngine.Vector2 _orignScale;
    // 火焰辉光基础缩放
    private float _orignGlowScale;
    // 开火过程持续时间
    private const float startDurationTime = 0.5f;
    // 火焰不停闪烁的持续时间
    private float durationTime = 0f;
    // 停火过程持续时间
    private const float stopDurationTime = 0.5f;
    // 内部计时器
    private float m_Timer = 0f;
    // 火焰Sprite当前缩放
    private UnityEngine.Vector2 _curScale;

    // 火焰颜色？
    public UnityEngine.Color color;

    private UnityEngine.Material coreMaterial;
    private UnityEngine.Material glowMaterial;

    // 初始化
    void Awake() {
        // Each instance builds its own pair of materials from the SpaceFx/Fx shader, so setting
        // _Alpha and _Glow affects only this flame; OnDestroy frees them.
        this.coreMaterial = new UnityEngine.Material(UnityEngine.Shader.Find("SpaceFx/Fx"));
        this.glowMaterial = new UnityEngine.Material(UnityEngine.Shader.Find("SpaceFx/Fx"));
        this.spriteCore.material = this.coreMaterial;
        this.spriteGlow.material = this.glowMaterial;
        // The core's starting scale becomes the base that every state multiplies by a Vector2
        // factor.
        this._orignScale = this.spriteCore.transform.localScale;
        this._orignGlowScale = this.spriteGlow.transform.localScale.x;
        this.m_State = State.Stopped;
        // Each flame gets its own pulse half-period between 0.4 and 0.6 seconds, so several flames
        // do not pulse in step.
        this.durationTime = UnityEngine.Random.Range(0.4f, 0.6f);
    }

    void OnDestroy() {
        // Destroy is meant for play mode; because of ExecuteInEditMode this also runs in the
        // editor, where DestroyImmediate is used instead.
        if (UnityEngine.Application.isPlaying) {
            UnityEngine.Object.Destroy(this.coreMaterial);
            UnityEngine.Object.Destroy(this.glowMaterial);
        } else {
            UnityEngine.Object.DestroyImmediate(this.coreMaterial);
            UnityEngine.Object.DestroyImmediate(this.glowMaterial);
        }
    }

    /// <summary>
    /// The glow takes the given colour, the core takes it blended toward white (60% by default),
    /// and both start at their minimum alpha; with scaleTrans off, minScale becomes (1, 1), so the
    /// settled size equals the base scale.
    /// </summary>
    public override void Init(UnityEngine.Color color) {
        this.spriteGlow.color = color;
        this.spriteCore.color = UnityEngine.Color.Lerp(color, UnityEngine.Color.white, coreWhiteFactor);
        this.coreMaterial.SetFloat("_Alpha", minCoreAlpha);
        this.glowMaterial.SetFloat("_Alpha", minGlowAlpha);
        this.coreMaterial.SetFloat("_Glow", coreLightFactor);
        if (!this.scaleTrans) {
            this.minScale = new UnityEngine.Vector2(1f, 1f);
        }
    }
    void Update() {
        if (Common.pause) {
            return;
        }
        if (m_State == State.Stopped) {
            return;
        }
        if (m_State == State.Starting) {// 开火过程
            m_Timer += UnityEngine.Time.deltaTime;
            if (m_Timer > startDurationTime) {
                this.m_State = State.Doing;
                // After the 0.5 s grow, the core snaps to minScale and the timer restarts for the
                // pulse phase.
                spriteCore.transform.localScale = this._orignScale * minScale;
                this._curScale = minScale;
                m_Timer = 0;
            } else {
                // Example: at 0.25 s with minScale (1, 1) the factor is (0.5, 0.5), half the base
                // scale.
                UnityEngine.Vector2 t = UnityEngine.Vector2.Lerp(UnityEngine.Vector2.zero, minScale, m_Timer / startDurationTime);
                spriteCore.transform.localScale = this._orignScale * t;
            }
        } else if (m_State == State.Doing) { // 火焰持续
            m_Timer += UnityEngine.Time.deltaTime;
            float t;
            if (this.scaleTrans) { // 变化大小
                // PingPong makes t rise from 0 to 1 over durationTime and fall back, so the core
                // swings between minScale and maxScale; _curScale keeps the last size for the
                // shrink.
                t = UnityEngine.Mathf.PingPong(m_Timer, durationTime) / durationTime;
                this._curScale = UnityEngine.Vector2.Lerp(minScale, maxScale, t);
                spriteCore.transform.localScale = this._orignScale * this._curScale;
            }

            // 改变透明度 -- 废弃不用
            if (this.alphaTrans) {
                t = UnityEngine.Mathf.PingPong(m_Timer, durationTime) / durationTime;
                float alpha0 = UnityEngine.Mathf.Lerp(minCoreAlpha, maxCoreAlpha, t);
                this.coreMaterial.SetFloat("_Alpha", alpha0);
                alpha0 = UnityEngine.Mathf.Lerp(minGlowAlpha, maxGlowAlpha, t);
                this.glowMaterial.SetFloat("_Alpha", alpha0);
            }
        } else if (m_State == State.Stoping) { // 停火过程
            m_Timer += UnityEngine.Time.deltaTime;
            // The shrink starts from the size the pulse last reached; after 0.5 s the GameObject
            // is deactivated, which also stops Update.
            if (m_Timer > stopDurationTime) {
                this.m_State = State.Stopped;
                this.gameObject.SetActive(false);
            } else {
                UnityEngine.Vector2 t = UnityEngine.Vector2.Lerp(this._curScale, UnityEngine.Vector2.zero, m_Timer / stopDurationTime);
                spriteCore.transform.localScale = this._orignScale * t;
            }
        }
    }

    // 立即停止火焰
    public override void Shutdown() {
        // Not instant here: it takes the same path as StopFlame, so a pulsing flame still shrinks
        // for 0.5 s.
        this.StopFlame();
    }

    // 停火
    public override void StopFlame() {
        // A pulsing flame shrinks gradually, and a flame that is still growing is cut off at once;
        // Stoping and Stopped are left unchanged.
        if (m_State == State.Doing) {
            m_State = State.Stoping;
            m_Timer = 0;
        } else if (m_State == State.Starting) {
            m_State = State.Stopped;
            this.gameObject.SetActive(false);
            m_Timer = 0;
        }
    }

    // 开火
    public override void StartFlame() {
        // Restarting while shrinking skips the grow and resumes pulsing at minScale; calls made in
        // Starting or Doing do nothing.
        if (this.m_State == State.Stopped) {
            this.spriteCore.transform.localScale = UnityEngine.Vector3.zero;
            this.gameObject.SetActive(true);
            m_State = State.Starting;
            m_Timer = 0;
        } else if (this.m_State == State.Stoping) {
            this.m_State = State.Doing;
            this.spriteCore.transform.localScale = this._orignScale * minScale;
            m_Timer = 0;
            this.gameObject.SetActive(true);
        }
    }

    // 加速开火
    public override void StartSprint(float duration) {
    }

    // 加速结束
    public override void StopSprint() {
    }
}
