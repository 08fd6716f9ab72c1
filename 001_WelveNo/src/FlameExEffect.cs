/*
 * Draws an exhaust trail from a pool of ten sub-flame sprites launched in staggered 0.2 s steps.
 * Each sprite drifts downward, grows and fades over one second before it recycles to the nozzle.
 * StopFlame lets running sprites finish their cycle without relaunching them, and Update switches
 * to Stopped once none is visible. A sprint stretches every sprite vertically through sprintScale
 * and briefly shows a separate sprint sprite that fades out.
 */
using UnityEngine;

public class FlameExEffect : FlameEffectBase
{
	public enum State{
		Doing,
		Stoping,
		Stopped
	}
	const float durationTime = 1f;
	const float interval = 0.2f;
	const float speed = 40f;


	const float startAlpha = 0.3f;
	const float endAlpha = 0f;

	const float startScale = 0.7f;
	const float endScale = 1f;

	public Color color;

	public Sprite flameSprite;
	public GameObject subFlameProto;

	public GameObject SprintProto;

	/// <summary>
	/// The pool is created in Awake from subFlameProto; subTimers holds each sprite's age, which is
	/// negative while it waits to launch.
	/// </summary>
	GameObject[] subFlames;
	GameObject sprintFlame;

	float[] subTimers;


	float sprintScale = 1f;
	float sprintTimer;
	const float sprintStartTime = 0.5f;
	const float sprintStartAlpha = 0.5f;
	const float sprintEndTime = 0.5f;
	float sprintDuration;

	const float sprintScaleMax = 2;

	bool sprint;

	public State m_State = State.Stopped;

	public override void Init (Color c)
	{
		color = c;
	}
	void Awake(){
		subFlames = new GameObject[10];
		subTimers = new float[10];
		for (int i = 0; i < subFlames.Length; i++) {
			subFlames [i] = GameObject.Instantiate<GameObject> (subFlameProto);
			subFlames [i].transform.SetParent (transform);
			subFlames [i].transform.name = subFlameProto.name + i;
			subFlames [i].GetComponent<SpriteRenderer> ().sprite = flameSprite;
			subFlames [i].GetComponent<SpriteRenderer> ().color = color;
			subFlames [i].transform.localPosition = Vector3.zero;
			subFlames [i].GetComponent<SpriteRenderer> ().enabled = false;
		}

		sprintFlame = GameObject.Instantiate<GameObject> (SprintProto);
		sprintFlame.GetComponent<SpriteRenderer> ().color = color;
		sprintFlame.transform.SetParent (transform);
		sprintFlame.transform.localPosition = Vector3.zero;
		sprintFlame.GetComponent<SpriteRenderer> ().enabled = false;

		m_State = State.Stopped;
	}
	void Update(){
		if (Common.pause) {
			return;
		}

		// The sprint sprite's alpha drops by 2 per second from its starting 0.5, so it fades out
		// in 0.25 s.
		if (sprintFlame.GetComponent<SpriteRenderer> ().enabled) {
			var c = color;
			c.a = Mathf.MoveTowards(sprintFlame.GetComponent<SpriteRenderer>().color.a, 0, Time.deltaTime / sprintStartTime);
			sprintFlame.GetComponent<SpriteRenderer>().color = c;
		}

		if (sprint) {
			if (sprintTimer < sprintStartTime) {
				// A rate of 1/0.5 per second moves sprintScale from 1 to the maximum 2 in 0.5 s;
				// the same rate eases it back to 1 after the sprint ends.
				sprintScale = Mathf.MoveTowards (sprintScale, sprintScaleMax, Time.deltaTime / sprintStartTime);
			} else {
				sprintScale = sprintScaleMax;
			}
			sprintTimer += Time.deltaTime;
				
			if (sprintTimer > sprintDuration) {
				sprint = false;
				sprintTimer = sprintDuration = 0;
			}
		} else {
			sprintScale = Mathf.MoveTowards (sprintScale, 1, Time.deltaTime / sprintStartTime);
		}
		if (m_State != State.Stopped) {
			for (int i = 0; i < subFlames.Length; i++) {
				subTimers [i] += Time.deltaTime;
				// A sprite is shown once its start delay has passed, but not while stopping, so no
				// new trail starts during shutdown.
				if (subTimers [i] > 0 && !subFlames [i].GetComponent<SpriteRenderer> ().enabled && m_State != State.Stoping) {
					subFlames [i].GetComponent<SpriteRenderer> ().enabled = true;
				}
				if (subTimers [i] < 0) {
					continue;
				}
				// Example: at 40 units per second a sprite is about 40 units below the nozzle at
				// the end of its 1 s life, then resets to the origin at alpha 0.3 and scale 0.7.
				if (subTimers [i] > durationTime) {
					subFlames [i].transform.localPosition = Vector3.zero;
					subFlames [i].transform.localScale = new Vector3(startScale,sprintScale * startScale,1f);
					var c = color;
					c.a = startAlpha;
					subFlames [i].GetComponent<SpriteRenderer> ().color = c;
					if (m_State == State.Stoping) {
						subFlames [i].GetComponent<SpriteRenderer> ().enabled = false;
					}
					subTimers [i] = 0;
				} else {

					var c = color;
					c.a = Mathf.Lerp (startAlpha, endAlpha, subTimers [i] / durationTime);
					var scale = Mathf.Lerp (startScale, endScale, subTimers [i] / durationTime);
					subFlames [i].transform.localPosition += Vector3.down * speed * Time.deltaTime;
					subFlames [i].transform.localScale = new Vector3(scale, sprintScale * scale, 1f);
					subFlames [i].GetComponent<SpriteRenderer> ().color = c;
				}
			}
		}
		if (m_State == State.Stoping) {
			// hasAny stays true only when no sub-flame renderer is still enabled, and only then
			// does the state drop to Stopped.
			bool hasAny = true;
			for (int i = 0; i < subFlames.Length; i++) {
				if (subFlames [i].GetComponent<SpriteRenderer> ().enabled) {
					hasAny = false;
					break;
				}
			}
			if (hasAny) {
				m_State = State.Stopped;
			}
		}
	}

	public override void StopFlame(){
		if (m_State == State.Doing) {
			m_State = State.Stoping;
		}
	}

	public override void StartFlame(){
		if (m_State == State.Stopped) {
			for (int i = 0; i < subFlames.Length; i++) {
				// Sprite i waits i times 0.2 s, so the tenth launches 1.8 s after start, and the
				// pool then cycles continuously.
				subTimers [i] = -i * interval;

				subFlames [i].transform.localPosition = Vector3.zero;
				subFlames [i].transform.localScale = new Vector3(startScale,sprintScale * startScale,1f);
				subFlames [i].GetComponent<SpriteRenderer> ().enabled = false;
			}
			m_State = State.Doing;
		} else if(m_State == State.Stoping) {
			// Resuming while stopping keeps the current sprite ages, so the trail carries on
			// without a restart.
			m_State = State.Doing;
		}
	}

	public override void StartSprint(float duration)
	{
		sprintDuration = duration;
		sprint = true;
		sprintFlame.GetComponent<SpriteRenderer>().enabled = true;
		var c = color;
		c.a = sprintStartAlpha;
		sprintFlame.GetComponent<SpriteRenderer>().color = c;
		sprintScale = 1;
	}
	public override void StopSprint()
	{
		sprint = false;
		sprintTimer = sprintDuration = 0;
	}
}
