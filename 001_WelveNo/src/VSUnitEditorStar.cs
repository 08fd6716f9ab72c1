/*
 * Background star sprite that starts at a random angle, turns slowly, and pulses its alpha between
 * 0.2 and 0.5.
 */
using UnityEngine;

internal class VSUnitEditorStar : MonoBehaviour
{
	const float rotateSpeed = 1f;
	public float colorAMin = 0.0f;
	public SpriteRenderer sprite;
	public float colorAMax = 1f;

	void Start ()
	{
		transform.eulerAngles = new Vector3(0,0,UnityEngine.Random.Range(0,360));
		sprite = GetComponent<SpriteRenderer>();
	}
	
	void Update ()
	{		
		transform.Rotate(new Vector3(0, 0, -1f * Time.deltaTime ));
		// PingPong over 4 s divided by 4 gives 0 to 1, and times 1.5 gives 0 to 1.5. Lerp clamps
		// above 1, so alpha holds at 0.5 for part of each swing. Example: at t=2, 0.75 gives an
		// alpha of 0.425.
		float time = Mathf.PingPong(Time.time, 4)/4 * 1.5f;
		float a = Mathf.Lerp(0.2f, 0.5f, time);

		sprite.color = sprite.color.Alpha(a);
	}
}
