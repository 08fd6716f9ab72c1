/*
 * Shapes a quad mesh into a flame glow and tweens its length and shader brightness between idle,
 * thrust, back and shutdown poses. Each non-idle pose has its own progress value from 0 to 1, and
 * the UpdateTo methods map that progress onto scale and material floats. Moving to a new pose
 * first unwinds the current one toward idle, then delays the new tween by that unwind time. Update
 * also scrolls and pulses the texture each frame unless Common.pause is set, and because of
 * ExecuteInEditMode, Awake and Update also run in the editor.
 */
using UnityEngine;
using DG.Tweening;

[ExecuteInEditMode]
public class FlameGlowShift : MonoBehaviour {
	const float intoShutdownDuration = 0.25f;
	enum State
	{
		Thrust,
		Back,
		Idle,
		Shutdown,
	}
	public float width = 128;
	public float length = 100;

	public float intoThrustDuration = 2;
	public float thrustScale = 3;
	public float thrustGlowBrightnetss = 1.2f;
	public float thrustFlameBrightnetss = 0.5f;

	public float intoIdleDuration = 2;
	public float idleScale = 1;
	public float idleFlameBrightnetss = 1.2f;
	public float idleGlowBrightnetss = 0.5f;

	public float intoBackDuration = 2;
	public float backScale = 1f;
	public float backFlameBrightnetss = 1.2f;
	public float backGlowBrightnetss = 0.5f;

	public Color glowColor;
	public Color flameColor;

	/// <summary>
	/// A per-instance material from renderer.material, so colour and brightness changes affect only
	/// this glow.
	/// </summary>
	protected Material _material;

	float _progressThrust;
	float _progressBack;
	float _progressShutdown;
	State destState;

	public void SetColor(Color factionColor){
		// The flame is tinted half way between white and the faction colour, while both colours
		// keep their current alpha.
		flameColor = CibaColor.Alpha (Color.Lerp(Color.white, factionColor, 0.5f), flameColor.a);
		glowColor = CibaColor.Alpha (factionColor, glowColor.a);

		_material.SetColor ("_ColorFlame", flameColor);
		_material.SetColor ("_ColorGlow", glowColor);
	}
	void Init(){
		var filter = gameObject.GetComponent<MeshFilter> ();
		var renderer = gameObject.GetComponent<MeshRenderer>();
		renderer.sortingLayerName = "Effect";
		renderer.sortingOrder = -5;
		var mesh = GetComponent<MeshFilter> ().mesh;
		// Two triangles span a quad hanging below the origin: the top edge at y 0 has alpha 1 and
		// v 1, and the bottom edge at minus length has alpha 0 and v 0, so the glow fades along
		// its length.
		var triangles = new []{
			0, 1, 2,
			1, 3, 2,
		};
		var colors = new Color[]{
			new Color(1,1,1,1f),
			new Color(1,1,1,1f),
			new Color(1,1,1, 0f),
			new Color(1,1,1, 0f)
		};
		var vertices = new Vector3[]{
			new Vector3(-width / 2, 0, 0), new Vector3(width / 2, 0, 0),
			new Vector3(-width / 2, -length, 0), new Vector3(width / 2, -length, 0),
		};
		var uv = new Vector2[]{
			new Vector2(0, 1), new Vector2(1, 1),
			new Vector2(0, 0), new Vector2(1, 0),
		};

		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.colors = colors;
		mesh.triangles = triangles;

		_material = renderer.material;

		_material.SetColor ("_ColorFlame", flameColor);
		_material.SetColor ("_ColorGlow", glowColor);
	}
	void Awake(){
		Init ();
		destState = State.Idle;

		_progressThrust = 0;
		_progressBack = 0;
		_progressBack = 0;
		transform.localScale = new Vector3 (1, idleScale, 1);
		// The glow texture repeat count follows the vertical scale divided by 3, e.g. the thrust
		// scale 3 gives one repeat.
		_material.SetFloat ("_TexGlowVCount", idleScale / 3);
	}

	void OnDisable(){
		DOTween.Kill (this);
	}

	void UpdateToBack(float f){
		_progressBack = f;
		var s = Mathf.Lerp (idleScale, backScale, f);
		transform.localScale = new Vector3 (1, s, 1);
		_material.SetFloat ("_TexGlowVCount", s / 3);

		var flameBrightness = Mathf.Lerp (idleFlameBrightnetss, backFlameBrightnetss, f);
		_material.SetFloat ("_BrightnessFlame", flameBrightness);

		var glowBrightness = Mathf.Lerp (idleGlowBrightnetss, backGlowBrightnetss, f);
		_material.SetFloat ("_BrightnessGlow", glowBrightness);
	}

	void UpdateToShutdown(float f){
		_progressShutdown = f;

		// Shutdown only dims the glow and leaves the scale as it was; the repeat count is fixed at
		// 1.
		_material.SetFloat ("_TexGlowVCount", 1);

		var flameBrightness = Mathf.Lerp (idleFlameBrightnetss, 0, f);
		_material.SetFloat ("_BrightnessFlame", flameBrightness);

		var glowBrightness = Mathf.Lerp (idleGlowBrightnetss, 0, f);
		_material.SetFloat ("_BrightnessGlow", glowBrightness);
	}

	void UpdateToThrust(float f){
		_progressThrust = f;
		var scale = Mathf.Lerp (idleScale, thrustScale, f);
		transform.localScale = new Vector3 (1, scale, 1);
		_material.SetFloat ("_TexGlowVCount", scale / 3);

		var flameBrightness = Mathf.Lerp (idleFlameBrightnetss, thrustFlameBrightnetss, f);
		_material.SetFloat ("_BrightnessFlame", flameBrightness);

		var glowBrightness = Mathf.Lerp (idleGlowBrightnetss, thrustGlowBrightnetss, f);
		_material.SetFloat ("_BrightnessGlow", glowBrightness);
	}

	public void Idle(){
		if (destState == State.Idle) {
			return;
		}

		destState = State.Idle;
		DOTween.Kill (this);
		// Return time is proportional to the remaining progress, e.g. back progress 0.25 with
		// intoIdleDuration 2 takes 0.5 s. Only the first non-zero progress is unwound.
		if (_progressBack > 0) {
			var d = _progressBack * intoIdleDuration;
			DOVirtual.Float (_progressBack, 0, d, UpdateToBack).SetId (this);	
		} else if (_progressThrust > 0) {
			var d = _progressThrust * intoIdleDuration;
			DOVirtual.Float (_progressThrust, 0, d, UpdateToThrust).SetId (this);		
		} else if (_progressShutdown > 0) {
			var d = _progressShutdown * intoIdleDuration;
			DOVirtual.Float (_progressShutdown, 0, d, UpdateToShutdown).SetId (this);		
		}
	}

	public void Thrust(){
		if (destState == State.Thrust)
			return;

		destState = State.Thrust;
		DOTween.Kill (this);

		float delay = 0;
		if (_progressBack > 0) {
			delay = _progressBack * intoIdleDuration;
			DOVirtual.Float (_progressBack, 0, delay, UpdateToBack).SetId (this);	
		} else if (_progressShutdown > 0) {
			delay = _progressShutdown * intoIdleDuration;
			DOVirtual.Float (_progressShutdown, 0, delay, UpdateToShutdown).SetId (this);		
		}
		// Thrust starts after the unwind delay and covers only the remaining distance, e.g. from
		// progress 0.4 it runs 0.6 times intoThrustDuration; OutBack overshoots briefly past full
		// length.
		DOVirtual.Float (_progressThrust, 1, (1 - _progressThrust) * intoThrustDuration, UpdateToThrust).SetEase (Ease.OutBack).SetDelay (delay).SetId (this);
	}

	public void Back(){
		if (destState == State.Back)
			return;

		destState = State.Back;
		DOTween.Kill (this);

		float delay = 0;
		if (_progressThrust > 0) {
			delay = _progressThrust * intoIdleDuration;
			DOVirtual.Float (_progressThrust, 0, delay, UpdateToThrust).SetId (this);		
		} else if (_progressShutdown > 0) {
			delay = _progressShutdown * intoIdleDuration;
			DOVirtual.Float (_progressShutdown, 0, delay, UpdateToShutdown).SetId (this);		
		}
		// Same scheme as Thrust, without the overshoot ease.
		DOVirtual.Float (_progressBack, 1, (1 - _progressBack) * intoBackDuration, UpdateToBack).SetDelay (delay).SetId (this);
	}

	public void Shutdown(){

		if (destState == State.Shutdown)
			return;

		destState = State.Shutdown;
		DOTween.Kill (this);

		float delay = 0;
		if (_progressThrust > 0) {
			delay = _progressThrust * intoIdleDuration;
			DOVirtual.Float (_progressThrust, 0, delay, UpdateToThrust).SetId (this);		
		} else if (_progressBack > 0) {
			delay = _progressBack * intoIdleDuration;
			DOVirtual.Float (_progressBack, 0, delay, UpdateToBack).SetId (this);		
		}
		// Shutdown uses the fixed 0.25 s constant scaled by remaining progress, rather than an
		// inspector duration.
		DOVirtual.Float (_progressShutdown, 1, (1 - _progressShutdown) * intoShutdownDuration, UpdateToShutdown).SetDelay (delay).SetId (this);
	}

	public void StartSprint()
	{
	}
	public void StopSprint()
	{
	}

	void Update(){
		if (Common.pause) {
			return;
		}
		// animFactor sweeps from 0 to 1 and back every 1.2 s, while vOffset wraps from 0 to 1 each
		// second to scroll the glow texture.
		float animFactor = Mathf.PingPong (Time.time, 0.6f) / 0.6f;

		float vOffset = Mathf.Repeat (Time.time, 1);
		_material.SetFloat ("_TexAnimFactor", animFactor);
		_material.SetFloat ("_TexGlowVShift", vOffset);
	}
}
