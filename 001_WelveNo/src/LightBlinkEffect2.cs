/*
 * Pulses a light made of a glow and a core sprite, scaling it by a factor from 1 to 1.2 of its
 * scene scale. It fades both by a shared factor from 0.3 to 1, which is multiplied by 0.25 for the
 * glow and 0.75 for the core. A timer runs back and forth over a random period set in Awake, with
 * short and long periods alternating across instances. Init sets the colours. Update replaces only
 * alpha, so the RGB from Init stays.
 */
using UnityEngine;

public class LightBlinkEffect2 : Effect
{
	private static int counter;

	private const float coreAlpha = 0.75f;

	private const float glowAlpha = 0.25f;

	private const float startAlpha = 0.3f;

	private const float endAlpha = 1f;

	private const float startScale = 1f;

	private const float endScale = 1.2f;

	private float m_Timer;

	private float m_TimerDir;

	private bool m_Playing = true;

	private float duration;

	private float orginScale;

	public SpriteRenderer glow;

	public SpriteRenderer core;

	private bool autoPlay = true;

	public override void Init(Color color)
	{
		// Start at full pulse alpha; Play and Update change only alpha, so this RGB persists.
		glow.color = CibaColor.Alpha(color, glowAlpha);
		core.color = CibaColor.Alpha(color, coreAlpha);
	}

	private void Awake()
	{
		if (counter % 2 == 0)
		{
			duration = Random.Range(0.1f, 0.5f);
		}
		else
		{
			duration = Random.Range(0.6f, 0.9f);
		}
		counter = (counter + 1) % 10;
		// The x scale alone is taken as the base for both axes.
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
		float scale = Mathf.Lerp(startScale, endScale, m_Timer / duration);
		// Z stays 1 while x and y follow the pulse.
		base.transform.localScale = new Vector3(orginScale * scale, orginScale * scale, 1f);
		float alpha = Mathf.Lerp(startAlpha, endAlpha, m_Timer / duration);
		glow.color = CibaColor.Alpha(glow.color, alpha * glowAlpha);
		core.color = CibaColor.Alpha(core.color, alpha * coreAlpha);
	}

	public override void Play()
	{
		m_Playing = true;
		glow.enabled = true;
		core.enabled = true;
		base.transform.localScale = Vector3.one * startScale * orginScale;
		// 0.075 and 0.225 are startAlpha 0.3 times glowAlpha and coreAlpha, the values Update
		// would produce at timer zero.
		glow.color = CibaColor.Alpha(glow.color, 0.075f);
		core.color = CibaColor.Alpha(core.color, 0.22500001f);
		m_Timer = 0f;
		m_TimerDir = 1f;
		if (duration <= 0f)
		{
			base.transform.localScale = Vector3.one * endScale * orginScale;
			glow.color = CibaColor.Alpha(glow.color, glowAlpha);
			core.color = CibaColor.Alpha(core.color, coreAlpha);
		}
	}
}
