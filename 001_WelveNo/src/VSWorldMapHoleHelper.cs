/*
 * Animates a core and halo sprite pair. The core spins at 5 degrees per second, and both sprites
 * pulse alpha and scale from the values captured in Awake.
 */
using UnityEngine;

public class VSWorldMapHoleHelper : MonoBehaviour
{
	public GameObject core;
	public GameObject halo;

    /// <summary>
    /// Never set in this class, so the core turns in the negative direction.
    /// </summary>
    private bool rotateDir;
    private float coreAlpha;
    private float haloAlpha;
    private float coreScale;
    private float haloScale;
	private float rotateSpeed = 5f;

    void Awake()
    {
        coreAlpha = core.GetComponent<SpriteRenderer>().color.a;
        haloAlpha = halo.GetComponent<SpriteRenderer>().color.a;
        coreScale = core.transform.localScale.x;
        haloScale = halo.transform.localScale.x;
    }

    void Update()
    {
        if (rotateDir) {
            core.transform.Rotate(new Vector3(0, 0, rotateSpeed * Time.deltaTime));
        } else {
            core.transform.Rotate(new Vector3(0, 0, -rotateSpeed * Time.deltaTime));
        }
		
		Color color = core.GetComponent<SpriteRenderer>().color;
		// Core alpha runs 50–100 percent and scale 100–105 percent over a 4 s cycle, with the +2
		// shift making scale lowest when alpha peaks.
		float colorRate = 0.5f + 0.5f * Mathf.PingPong(Time.time, 2f)/2f;
        float scaleRate = 1f + 0.05f * Mathf.PingPong(Time.time + 2f, 2f)/2f;
        color.a = coreAlpha * colorRate;
		core.GetComponent<SpriteRenderer>().color = color;
        core.transform.localScale = new Vector3(coreScale * scaleRate, coreScale * scaleRate, 1f);

        color = halo.GetComponent<SpriteRenderer>().color;
        // The halo swaps the core's phases: its alpha follows the core's scale timing, and its
        // scale, up to 110 percent, follows the core's alpha timing. The halo therefore swells as
        // the core brightens.
        colorRate = 0.5f + 0.5f * Mathf.PingPong(Time.time + 2f, 2f) / 2f;
        scaleRate = 1f + 0.1f * Mathf.PingPong(Time.time, 2f) / 2f;
        color.a = haloAlpha * colorRate;
        halo.GetComponent<SpriteRenderer>().color = color;
        halo.transform.localScale = new Vector3(haloScale * scaleRate, haloScale * scaleRate, 1f);
	}
}
