/*
 * Animates a three-layer light (glow, core and shine sprites) whose alpha ranges, and optional
 * scale range, are set in the Inspector. A timer runs back and forth over a period chosen in
 * Awake, and its progress from 0 to 1 drives each layer between its min and max alpha. Init tints
 * the layers from one colour, mixing the core and shine toward white. Play resets the timer and
 * applies the min alphas.
 */
using UnityEngine;

/// <summary>
/// Lets Awake and Update run in the editor as well, so the light can be previewed outside play
/// mode.
/// </summary>
[ExecuteInEditMode]
public class LightShineEffect : Effect
{
	private float m_Timer;

	private float m_TimerDir;

	private bool m_Playing = true;

	private float duration;

	private float orginScale;

	public SpriteRenderer glow;

	public SpriteRenderer core;

	public SpriteRenderer shine;

	public Color color;

	public float minCoreAlpha = 0.3f;

	public float maxCoreAlpha = 0.75f;

	public float maxShineAlpha = 0.8f;

	public float minShineAlpha;

	public float minGlowAlpha = 0.2f;

	public float maxGlowAlpha = 0.3f;

	/// <summary>
	/// Scale pulses only when this is set; otherwise only the three alphas animate and the
	/// transform keeps its scale.
	/// </summary>
	public bool scaleTrans;

	public float minScale = 1f;

	public float maxScale = 1.2f;

	private void OnEnable()
	{
	}

	public override void Init(Color color)
	{
		this.color = color;
		glow.color = CibaColor.Alpha(color, minCoreAlpha);
		core.color = CibaColor.Alpha(Color.Lerp(color, Color.white, 0.5f), minGlowAlpha);
		shine.color = CibaColor.Alpha(Color.Lerp(color, Color.white, 0.7f), maxShineAlpha);
	}

	private void Awake()
	{
		// Random.Range on ints excludes the upper bound, so this is a 50/50 choice between a long
		// period (0.9–1.2 s) and a short one (0.2–0.5 s).
		if (Random.Range(0, 2) == 1)
		{
			duration = Random.Range(0.9f, 1.2f);
		}
		else
		{
			duration = Random.Range(0.2f, 0.5f);
		}
		orginScale = base.transform.localScale.x;
		Play();
	}

	private void Update()
	{
		if (Common.pause || !m_Playing || !(duration > 0f))
		{
			return;
		}
		m_Timer += Time.deltaTime * m_TimerDir;
		if (m_Timer > duration || m_Timer < -0.001f)
		{
			m_TimerDir = 0f - m_TimerDir;
		}
		m_Timer = Mathf.Clamp(m_Timer, 0f, duration);
		// For example, a timer of 0.3 with duration 1.2 gives progress 0.25, so the core alpha is
		// 0.3 + 0.25 × 0.45 ≈ 0.41 with the defaults.
		float progress = m_Timer / duration;
		if (scaleTrans)
		{
			float scale = Mathf.Lerp(minScale, maxScale, progress);
			base.transform.localScale = new Vector3(orginScale * scale, orginScale * scale, 1f);
		}
		core.color = CibaColor.Alpha(core.color, Mathf.Lerp(minCoreAlpha, maxCoreAlpha, progress));
		glow.color = CibaColor.Alpha(glow.color, Mathf.Lerp(minGlowAlpha, maxGlowAlpha, progress));
		// With the defaults the shine layer fades in from fully transparent to 0.8 as progress
		// rises.
		shine.color = CibaColor.Alpha(shine.color, Mathf.Lerp(minShineAlpha, maxShineAlpha, progress));
	}

	public override void Play()
	{
		m_Playing = true;
		glow.enabled = true;
		core.enabled = true;
		base.transform.localScale = Vector3.one * orginScale * minScale;
		glow.color = CibaColor.Alpha(glow.color, minGlowAlpha);
		core.color = CibaColor.Alpha(core.color, minCoreAlpha);
		shine.color = CibaColor.Alpha(core.color, minShineAlpha);
		m_Timer = 0f;
		m_TimerDir = 1f;
		if (duration <= 0f)
		{
			if (scaleTrans)
			{
				base.transform.localScale = Vector3.one * maxScale * orginScale;
			}
			glow.color = CibaColor.Alpha(glow.color, minGlowAlpha);
			core.color = CibaColor.Alpha(core.color, minCoreAlpha);
			shine.color = CibaColor.Alpha(core.color, minShineAlpha);
		}
	}
}
