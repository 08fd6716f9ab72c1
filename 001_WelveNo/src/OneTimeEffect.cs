/*
 * Plays its sprite sequence once through an Anim, drawing into this object's SpriteRenderer, and
 * destroys the GameObject when the Anim stops playing.
 */
using UnityEngine;

public class OneTimeEffect : MonoBehaviour
{
	public Sprite[] sprites;

	public TransparentRamp transparentRamp;

	public float durationTime = 0.5f;

	private Anim anim = new Anim();

	private SpriteRenderer m_Renderer;

	private void Start()
	{
		anim.Init(sprites, durationTime, transparentRamp);
		m_Renderer = GetComponent<SpriteRenderer>();
		anim.Play(1, false, 0f);
	}

	private void Update()
	{
		anim.OnUpdate(m_Renderer);
		if (!anim.isPlay)
		{
			Object.Destroy(base.gameObject);
		}
	}
}
