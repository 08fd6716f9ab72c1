/*
 * Runs one configured iTween animation on this object when a parent's iTweenEffect broadcasts
 * MC_Play. It can rotate about z, scale x and y, or fade the SpriteRenderer alpha. byOrTo chooses
 * a relative (By) or absolute (To) tween. Before each start it restores the pose captured in
 * Awake, so repeated plays begin from the same state. Each started tween adds one to the shared
 * counter, and _OnComplete takes one off, which lets the owning effect know when all tweens are
 * done.
 */
using UnityEngine;

internal class iTweenPlayer : MonoBehaviour
{
	public enum iTweenType
	{
		Rotate,
		Scale,
		Color,
		Alpha
	}

	public iTweenType type;

	public bool byOrTo;

	public iTween.EaseType easeType;

	public float value;

	public float time;

	public float delay;

	private bool played;

	private iTweenEffect.Counter counter;

	private Vector2 orignScale = Vector2.one;

	private float orginRotate;

	private float orginAlpha = 1f;

	private void MC_Play(iTweenEffect.Counter counter)
	{
		played = true;
		this.counter = counter;
		// The Color type starts no tween and so must not count, or the owner's counter would never
		// return to zero.
		if (type != iTweenType.Color)
		{
			this.counter.count++;
		}
		if (type == iTweenType.Rotate)
		{
			// Resetting to the Awake rotation makes RotateBy turn by value from the same angle
			// each play.
			base.transform.eulerAngles = new Vector3(0f, 0f, orginRotate);
			if (byOrTo)
			{
				iTween.RotateBy(base.gameObject, iTween.Hash("z", value, "time", time, "delay", delay, "space", Space.Self, "easetype", easeType, "oncomplete", "_OnComplete"));
			}
			else
			{
				iTween.RotateTo(base.gameObject, iTween.Hash("z", value, "time", time, "delay", delay, "space", Space.Self, "easetype", easeType, "oncomplete", "_OnComplete"));
			}
		}
		else if (type == iTweenType.Scale)
		{
			base.transform.localScale = new Vector3(orignScale.x, orignScale.y, 1f);
			if (byOrTo)
			{
				iTween.ScaleBy(base.gameObject, iTween.Hash("x", value, "y", value, "time", time, "delay", delay, "space", Space.Self, "easetype", easeType, "oncomplete", "_OnComplete"));
			}
			else
			{
				// The To target is relative to the original scale: original 2 and value 1.5 tween
				// to 3.
				iTween.ScaleTo(base.gameObject, iTween.Hash("x", orignScale.x * value, "y", orignScale.y * value, "time", time, "delay", delay, "space", Space.Self, "easetype", easeType, "oncomplete", "_OnComplete"));
			}
		}
		else if (type == iTweenType.Alpha)
		{
			Color color = GetComponent<SpriteRenderer>().color;
			color.a = orginAlpha;
			GetComponent<SpriteRenderer>().color = color;
			// The tween runs from the restored original alpha to value, and _AlphaUpdate applies
			// each step.
			iTween.ValueTo(base.gameObject, iTween.Hash("from", GetComponent<SpriteRenderer>().color.a, "to", value, "time", time, "delay", delay, "easetype", easeType, "onupdate", "_AlphaUpdate", "oncomplete", "_OnComplete"));
		}
	}

	private void _AlphaUpdate(float v)
	{
		Color color = GetComponent<SpriteRenderer>().color;
		color.a = v;
		GetComponent<SpriteRenderer>().color = color;
	}

	/// <summary>
	/// Captures the starting pose that MC_Play restores before each tween.
	/// </summary>
	private void Awake()
	{
		orignScale.x = base.transform.localScale.x;
		orignScale.y = base.transform.localScale.y;
		orginRotate = base.transform.eulerAngles.z;
		orginAlpha = GetComponent<SpriteRenderer>().color.a;
	}

	private void _OnComplete()
	{
		// Reached through iTween's oncomplete callback, once per finished tween.
		counter.count--;
	}
}
