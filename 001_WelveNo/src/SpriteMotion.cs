/*
 * When isBreath is set, fades a SpriteRenderer's alpha back and forth between minAlpha and
 * maxAlpha over duration_Breath seconds each way. It starts at minAlpha and holds still while
 * Common.pause is set.
 */
using UnityEngine;

public class SpriteMotion : MonoBehaviour {

	public bool isBreath;
	public float minAlpha;
	public float maxAlpha = 1;

	public float duration_Breath = 10;

	private float m_Timer_PingPang;
	private float m_TimerDir_PingPang;

	private SpriteRenderer m_Renderer;

	// Use this for initialization
	void Awake ()
	{
		m_Renderer = GetComponent<SpriteRenderer> ();
		m_Timer_PingPang = 0;
		m_TimerDir_PingPang = 1;
	}

	void Start () {

		if (isBreath) {
			m_Renderer.color = new Color(m_Renderer.color.r, m_Renderer.color.g, m_Renderer.color.b, minAlpha);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Common.pause) {
			return;
		}
		
		if (isBreath) {
			m_Timer_PingPang += Time.deltaTime * m_TimerDir_PingPang;
			if(m_Timer_PingPang > duration_Breath || m_Timer_PingPang < -0.001f)
			{
				m_TimerDir_PingPang = -m_TimerDir_PingPang;
			}
			m_Timer_PingPang = Mathf.Clamp(m_Timer_PingPang, 0, duration_Breath);
			
			// Alpha follows the timer linearly: with min 0.2 and max 1, half the duration gives
			// 0.6.
			m_Renderer.color = new Color(m_Renderer.color.r, m_Renderer.color.g, m_Renderer.color.b, minAlpha + (maxAlpha - minAlpha) * m_Timer_PingPang / duration_Breath);
		}
	}
}
