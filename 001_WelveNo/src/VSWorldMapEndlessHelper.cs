/*
 * Animates a glowing core sprite with a slow spin, and pulses its alpha and scale from their
 * starting values. rotateDir is never set here, so it spins at -8 degrees per second.
 */
using UnityEngine;

public class VSWorldMapEndlessHelper : MonoBehaviour
{
	public GameObject core;

    private bool rotateDir;
    private float coreAlpha;    
    private float coreScale;
	private float rotateSpeed = 8f;

    void Awake()
    {
        coreAlpha = core.GetComponent<SpriteRenderer>().color.a;
        coreScale = core.transform.localScale.x;
    }

    void Update()
    {
        if (rotateDir) {
            core.transform.Rotate(new Vector3(0, 0, rotateSpeed * Time.deltaTime));
        } else {
            core.transform.Rotate(new Vector3(0, 0, -rotateSpeed * Time.deltaTime));
        }
		
		Color color = core.GetComponent<SpriteRenderer>().color;
		// PingPong over 2, divided by 2, runs 0 to 1 and back every 4 s, so alpha swings between
		// 50 and 100 percent and scale between 100 and 105 percent. The +2 shift puts the scale at
		// its low when the alpha peaks.
		float colorRate = 0.5f + 0.5f * Mathf.PingPong(Time.time, 2f)/2f;
        float scaleRate = 1f + 0.05f * Mathf.PingPong(Time.time + 2f, 2f)/2f;
        color.a = coreAlpha * colorRate;
		core.GetComponent<SpriteRenderer>().color = color;
        core.transform.localScale = new Vector3(coreScale * scaleRate, coreScale * scaleRate, 1f);
    }
}
