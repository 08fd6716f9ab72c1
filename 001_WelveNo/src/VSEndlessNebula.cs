/*
 * Drifts a tinted nebula sprite to the right on unscaled time, wrapping it from x 1400 back to
 * -1300, while its alpha pulses slowly. Start takes the tint from the endless data and picks a
 * speed of 10–16 units per second. It also picks a random phase offset for the pulse.
 */
using UnityEngine;

public class VSEndlessNebula : MonoBehaviour
{
    private float   speed;
    private float   x;
    private float   alpha;
    private float   r;

    void Start()
    {
        GetComponent<SpriteRenderer>().color    = CibaColor.HexStrToColor(VSWorldData.endless.colorNebulaColor);
        speed                                   = Random.Range(10f, 16f);
        x                                       = transform.localPosition.x;
        alpha                                   = 0.7f;
        r                                       = Random.Range(0f, 3f);

        transform.eulerAngles = new Vector3(0f, 0f,  Random.Range(0f, 360f) );
    }

    void Update()
    {
        // Frames longer than half a second are skipped, so a stall doesn't make the nebula jump.
        if (Time.unscaledDeltaTime>0.5f)
        {
            return;
        }

        transform.localPosition += new Vector3(speed * Time.unscaledDeltaTime, 0, 0);
        Vector3 pos = transform.localPosition;
        if (pos.x > 1400)
        {
            transform.localPosition = new Vector3(-1300, transform.localPosition.y, transform.localPosition.z);
        }

        // PingPong over 3 seconds swings da between 0.35 and 0.7, so alpha runs from 0.245 to
        // 0.49, and r shifts each nebula's phase.
        float da = 0.35f + 0.35f * Mathf.PingPong(Time.time + r, 3f) / 3f;
        Color color = GetComponent<SpriteRenderer>().color;
        color.a = alpha * da;
        GetComponent<SpriteRenderer>().color = color;
    }
}
