/*
 * Drives a sprite frame animation on this object's SpriteRenderer. Start initialises the Anim with
 * the inspector sprites, duration and ramp, adds a renderer if none exists, and starts playback
 * when autoPlay is set. Update then hands the renderer to the Anim every frame.
 */
using UnityEngine;

public class AnimCtrl : MonoBehaviour {

	public float intervalTime;
	public bool autoPlay;
	public string animName = string.Empty;
	public float durationTime = 0.5f;
	public Sprite[] sprites;
	public TransparentRamp transparentRamp;
	private Anim anim = new Anim();
	private SpriteRenderer m_Renderer;

	void Start()
	{

		anim.Init(sprites, durationTime, transparentRamp);
		m_Renderer = this.GetComponent<SpriteRenderer>();
		if (m_Renderer == null)
		{
			m_Renderer = this.gameObject.AddComponent<SpriteRenderer>();
		}

		if (autoPlay)
		{
			anim.Play(0, false);
		}
	}

	void Update()
	{
		anim.OnUpdate(m_Renderer);
	}

	public void PlayAnim(int loopTimes = 0)
	{
		anim.Play(loopTimes, false);
	}

	public void StopAnim()
	{
		anim.Stop();
	}

	public bool IsPlay()
	{
		return anim.isPlay;
	}
}
