/// <summary>
/// Grows and fades a two-sprite glow while the public isfire flag is set: on each unpaused frame,
/// Update either advances the timer through Play or resets it and hides both renderers. Play
/// samples curveAlpha and curveScale at the timer divided by duration, applies that alpha under
/// fixed ceilings of 0.75 for the core and 0.25 for the glow, and multiplies the scale captured in
/// Awake. Callers must set duration and isfire, which are hidden from the inspector.
/// </summary>
public class FireGuildingEffect : UnityEngine.MonoBehaviour {

        public UnityEngine.AnimationCurve curveAlpha = null;
        public UnityEngine.AnimationCurve curveScale = null;

        private float m_Timer = 0f;
        [UnityEngine.HideInInspector]
        public float duration = 0f;
        [UnityEngine.HideInInspector]
        public bool isfire = false;

        public UnityEngine.SpriteRenderer glow;
        public UnityEngine.SpriteRenderer core;

        UnityEngine.Vector3 orginScale;
        const float coreAlpha = 0.75f;
        const float glowAlpha = 0.25f;

        void Awake() {
            this.orginScale = this.transform.localScale;
            this.isfire = false;
        }

        void Update() {
            if (Common.pause) {
                return;
            }
            if (isfire) {
                Play();
            } else {
                m_Timer = 0f;
                glow.enabled = false;
                core.enabled = false;
            }
        }

        public void Play() {
            m_Timer += UnityEngine.Time.deltaTime;

            glow.enabled = true;
            core.enabled = true;
            float alpha = curveAlpha.Evaluate(m_Timer * (1 / duration));
            float scale = curveScale.Evaluate(m_Timer * (1 / duration));
            glow.color = CibaColor.Alpha(glow.color, alpha * glowAlpha);
            core.color = CibaColor.Alpha(core.color, alpha * coreAlpha);
            this.transform.localScale = new UnityEngine.Vector3(orginScale.x * scale, orginScale.y * scale, 1f);
        }
}
