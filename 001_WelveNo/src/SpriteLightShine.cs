/*
 * Fades a sprite's alpha back and forth between startAlpha and endAlpha, updating only on every
 * third frame. Without durationDiff, each instance scales its duration by a random 0.8–1.2 and
 * gets a random phase offset. With durationDiff, the parity of frameCount plus durationCounterAdd
 * picks a long or short period and no offset. A non-positive duration holds the sprite at
 * startAlpha.
 */
using UnityEngine;

public class SpriteLightShine : SpriteGlow
{
	public float startAlpha = 0.75f;

	public float endAlpha = 0.25f;

	public float duration = 1f;

	public bool durationDiff;

	public int durationCounterAdd;

	protected float timeDiff;

	private void OnEnable()
	{
		// Runs the fade step as soon as the object is enabled, though it takes effect only on
		// frames divisible by three.
		Update();
	}

	protected override void Awake()
	{
		base.Awake();
		if (!durationDiff)
		{
			duration = Random.Range(0.8f, 1.2f) * duration;
			timeDiff = Random.Range(0f, duration);
		}
		else
		{
			if ((Time.frameCount + durationCounterAdd) % 2 == 1)
			{
				duration = Random.Range(1f, 1.2f) * duration;
			}
			else
			{
				duration = Random.Range(0.3f, 0.5f) * duration;
			}
			timeDiff = 0f;
		}
		_renderer = GetComponent<SpriteRenderer>();
		_color = _renderer.color;
		if (duration <= 0f)
		{
			_renderer.color = CibaColor.Alpha(_color, startAlpha);
		}
	}

	public override void SetColor(Color color)
	{
		if (useFactionColor)
		{
			// Keeps the renderer's current alpha and stores the tinted colour in _color for later
			// alpha writes.
			_renderer.color = (_color = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor), _renderer.color.a));
		}
		if (duration <= 0f)
		{
			_renderer.color = CibaColor.Alpha(_color, startAlpha);
		}
	}

	public virtual void Update()
	{
		if (!Common.pause && !(duration <= 0f) && Time.frameCount % 3 == 0)
		{
			// With duration 1 and Time.time + timeDiff = 1.5, PingPong gives 0.5, so t = 0.5 and
			// alpha lies midway, 0.5 with the defaults.
			float t = Mathf.PingPong(Time.time + timeDiff, duration) / duration;
			float a = Mathf.Lerp(startAlpha, endAlpha, t);
			_renderer.color = CibaColor.Alpha(_color, a);
		}
	}
}
