/*
 * Drifts a nebula sprite right at a random 20 to 25 units per second of unscaled time and wraps it
 * from beyond x 1800 back to -1800. Its alpha pulses between 0.35 and 0.7 of the starting alpha
 * over a 3 second ping-pong, offset by the random phase r.
 */
using UnityEngine;

public class VSBattleNebula : MonoBehaviour
{
    float speed;
    float x;
    float alpha;
    float r;
    void Awake()
    {
        speed = Random.Range(20f, 25f);
        x = transform.position.x;
        alpha = GetComponent<SpriteRenderer>().color.a;
        r = Random.Range(0f, 3f);
        transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360f));
    }

    void Update()
    {
        // Frames longer than half a second are skipped, so a long stall does not move the sprite
        // in one jump.
        if (Time.unscaledDeltaTime > 0.5f)
            return;
        transform.position += new Vector3(speed * Time.unscaledDeltaTime, 0, 0);
        if (transform.position.x > 1800f)
        {
            transform.position = new Vector3(-1800, transform.position.y, transform.position.z);
        }
        float ratio = 0.35f + 0.35f * Mathf.PingPong(Time.time + r, 3) / 3f;
        var color = GetComponent<SpriteRenderer>().color;
        color.a = alpha * ratio;
        GetComponent<SpriteRenderer>().color = color;
    }
}
