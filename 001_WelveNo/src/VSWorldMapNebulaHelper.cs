/*
 * Sways a background sprite back and forth along x and pulses its alpha. The period and fade range
 * are chosen at random for each sprite.
 */
using UnityEngine;

public class VSWorldMapNebulaHelper : MonoBehaviour
{
    private float speed;

    private float x;

    private float alpha;

    private float r;

    private float baseAlpha;

    private float cycle;

    private void Awake()
    {
        // The integer overload returns 50 to 79. The value is used as a period in seconds, not as
        // a speed.
        speed = Random.Range(50, 80);
        x = base.transform.position.x;
        alpha = base.GetComponent<SpriteRenderer>().color.a;
        r = Random.Range(0f, 15f);
        cycle = Random.Range(3f, 6f);
        baseAlpha = Random.Range(0.2f, 0.5f);
    }

    private void Update()
    {
        float t = Mathf.PingPong(Time.time, speed) / speed;
        // Moves between the starting x and 250 units to its right. With speed 60, one sweep takes
        // 60 seconds.
        float x = Mathf.Lerp(this.x, this.x + 250f, t);
        base.transform.position = new Vector3(x, base.transform.position.y, base.transform.position.z);
        // The alpha scale runs from baseAlpha up to 1 over cycle seconds, offset by r.
        float alphaScale = baseAlpha + (1f - baseAlpha) * Mathf.PingPong(Time.time + r, cycle) / cycle;
        Color color = base.GetComponent<SpriteRenderer>().color;
        color.a = alpha * alphaScale;
        base.GetComponent<SpriteRenderer>().color = color;
    }
}
