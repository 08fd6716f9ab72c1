/*
 * Makes a sprite pulse by running a timer back and forth between zero and a random duration. As
 * the timer rises it scales the sprite from 0.8 to 0.9 and raises alpha from 0.2 to 1.2, and as it
 * falls it reverses both. Awake picks the duration and starts playback. Init only stores the
 * colour that later frames use. While Common.pause is set, the pulse freezes.
 */
using UnityEngine;

public class LightBlinkEffect : Effect
{
	private static int counter;

	private const float startAlpha = 0.2f;

	private const float endAlpha = 1.2f;

	private const float startScale = 0.8f;

	private const float endScale = 0.9f;

	private float m_Timer;

	private float m_TimerDir;

	private bool m_Playing = true;

	public float duration;

	public Color color;

	private SpriteRenderer m_Renderer;

	private bool autoPlay = true;

	public override void Init(Color color)
	{
		this.color = color;
	}

	private void Awake()
	{
		m_Renderer = GetComponent<SpriteRenderer>();
		// Instances alternate between a short period (0.1–0.3 s) and a long one (0.4–0.7 s); the
		// shared counter wraps at 10.
		if (counter % 2 == 0)
		{
			duration = Random.Range(0.1f, 0.3f);
		}
		else
		{
			duration = Random.Range(0.4f, 0.7f);
		}
		counter = (counter + 1) % 10;
		Play();
	}

	private void Update()
	{
		if (Common.pause || !m_Playing || !(duration > 0f))
		{
			return;
		}
		m_Timer += Time.deltaTime * m_TimerDir;
		// Flipping direction on overshoot and then clamping makes a triangle wave: with duration
		// 0.2, a timer of 0.21 is clamped to 0.2 and starts falling.
		if (m_Timer > duration || m_Timer < -0.001f)
		{
			m_TimerDir = 0f - m_TimerDir;
		}
		m_Timer = Mathf.Clamp(m_Timer, 0f, duration);
		float scale = Mathf.Lerp(startScale, endScale, m_Timer / duration);
		base.transform.localScale = Vector3.one * scale;
		Color color = this.color;
		color.a = Mathf.Lerp(startAlpha, endAlpha, m_Timer / duration);
		m_Renderer.color = color;
	}

	public override void Play()
	{
		m_Playing = true;
		m_Renderer.enabled = true;
		base.transform.localScale = Vector3.one * startScale;
		Color color = this.color;
		color.a = startAlpha;
		m_Renderer.color = color;
		m_Timer = 0f;
		m_TimerDir = 1f;
		// With a non-positive duration Update never animates, so the end scale and alpha are
		// applied once here.
		if (duration <= 0f)
		{
			base.transform.localScale = Vector3.one * endScale;
			color = this.color;
			color.a = endAlpha;
			m_Renderer.color = color;
		}
	}
}
