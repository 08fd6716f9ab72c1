/*
 * Drives a trail renderer as an Effect. The tint comes from a faction color blended toward white,
 * and the trail lifetime is chosen so that the trail spans trailLength at a given speed. Awake
 * caches the renderer before Init or MC_SetSpeed can use it.
 */
using UnityEngine;

[RequireComponent (typeof(TrailRenderer))]
public class TrailEffect : Effect {
	TrailRenderer _renderer;
	void Awake ()
	{
		_renderer = GetComponent<TrailRenderer>();
	}
	
	public void MC_SetSpeed (float speed)
	{
		// At the default length of 200, a speed of 400 gives a trail time of 0.5 seconds.
		_renderer.time = trailLength/speed;
	}
	
	public float whiteLerpWhenUseFactionColor = 0.3f;
	
	public float trailLength = 200;
	
	public override void Init (Color color)
	{
		_renderer.enabled = true;
		// Blending 30% toward white lightens the color, while the renderer's existing start and
		// end alphas are kept.
		_renderer.startColor = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor), _renderer.startColor.a);
		_renderer.endColor = CibaColor.Alpha(Color.Lerp(color, Color.white, whiteLerpWhenUseFactionColor), _renderer.endColor.a);
		
	}
	public override void Stop ()
	{
		_renderer.enabled = false;
	}
	void OnEnable ()
	{
		// Clearing on enable drops points left over from the object's last use.
		GetComponent<TrailRenderer>().Clear();
	}
}
