/*
 * Drives one thruster sprite through a four-state cycle. StartFlame fades and grows it in over 0.3
 * s, and Update then flickers it in 0.05 s loops while it runs. StopFlame shrinks and fades it out
 * before hiding the renderer. The single timer m_Timer is shared by every phase and is reset on
 * each state change, and all animation halts while Common.pause is set.
 */
using UnityEngine;

public class FlameEffect : FlameEffectBase {

	enum State{
		Starting,
		Stoping,
		Doing,
		Stopped
	}

	const float startDurationTime = 0.3f;
	const float durationTime = 0.05f;
	const float stopDurationTime = 0.05f;
	float m_Timer;

	const float startAlpha = 0.4f;
	const float startScale = 0.5f;
	const float doingScale = 0.9f;
	const float doingAlpha = 0.6f;

	public Sprite thrusterSprite;
	public Color color;
	private SpriteRenderer m_Renderer;
	private State m_State = State.Stopped;
	/// <summary>
	/// The renderer starts hidden, and only StartFlame shows it.
	/// </summary>
	void Awake(){
		m_Renderer = GetComponent<SpriteRenderer> ();
		m_Renderer.sprite = thrusterSprite;
		m_Renderer.enabled = false;
		m_State = State.Stopped;
	}

	public override void Init (Color color)
	{
		this.color = color;
	}

	void Update(){
		if (Common.pause) {
			return;
		}
		if (m_State == State.Stopped) {
			return;
		}

		if (m_State == State.Starting) {
			m_Timer += Time.deltaTime;
			if (m_Timer > startDurationTime) {
				m_State = State.Doing;
				transform.localScale = Vector3.one;
				m_Renderer.color = color;
				m_Timer = 0f;
				m_Renderer.enabled = true;
			} else {
				var c = color;
				// Example: at m_Timer 0.15 the ratio is 0.5, giving alpha 0.7 and scale 0.75; past
				// 0.3 s it snaps to full size and colour.
				c.a = Mathf.Lerp (startAlpha, 1f, m_Timer / startDurationTime);

				var scale = Mathf.Lerp (startScale, 1f, m_Timer / startDurationTime);
				transform.localScale = Vector3.one * scale;
				m_Renderer.color = c;
			}

		} else if (m_State == State.Doing) {
			m_Timer += Time.deltaTime;
			// Wrapping the timer every 0.05 s restarts the 0.9-to-1 scale and 0.6-to-1 alpha ramp,
			// which gives a rapid flicker rather than a steady flame.
			if (m_Timer > durationTime) {
				m_Timer = 0;
			}
			var scale = Mathf.Lerp (doingScale, 1f, m_Timer / durationTime);
			transform.localScale = Vector3.one * scale;
			var c = color;
			c.a = Mathf.Lerp (doingAlpha, 1f, m_Timer / durationTime);
			m_Renderer.color = c;
		} else if (m_State == State.Stoping) {
			m_Timer += Time.deltaTime;
			if (m_Timer > stopDurationTime) {
				m_State = State.Stopped;
				m_Renderer.enabled = false;
				transform.localScale = Vector3.one;
			} else {

				var c = color;
				c.a = Mathf.Lerp (1f, startAlpha, m_Timer / stopDurationTime);
				var scale = Mathf.Lerp (1f, startScale, m_Timer / stopDurationTime);
				transform.localScale = Vector3.one * scale;

				m_Renderer.color = c;
			}
		}
	}

	public override void StopFlame(){
		if (m_State == State.Doing) {
			m_State = State.Stoping;
			m_Timer = 0;
		} else if (m_State == State.Starting) {
			m_State = State.Stopped;
			m_Renderer.enabled = false;
			transform.localScale = Vector3.one;
			m_Timer = 0;
		}
	}
	public override void StartFlame(){
		if (m_State == State.Stopped) {
			transform.localScale = Vector3.one * startScale;
			var c = color;
			c.a = startAlpha;
			m_Renderer.color = c;

			m_State = State.Starting;
			m_Timer =0;
			m_Renderer.enabled = true;
		}else if (m_State == State.Stoping) {
			m_State = State.Doing;
			transform.localScale = Vector3.one;
			m_Renderer.color = color;
			m_Renderer.enabled = true;

			m_Timer = 0;
		}
	}

	public override void StartSprint(float duration)
	{
	}
	public override void StopSprint()
	{
	}
}
