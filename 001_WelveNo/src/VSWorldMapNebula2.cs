/*
 * Animates a background nebula sprite. It drifts right at a random speed and wraps around.
 * Meanwhile its colour cycles between two set colours and its alpha pulses relative to the alpha
 * it had at Awake.
 */
using UnityEngine;

public class VSWorldMapNebula2 : MonoBehaviour
{
    private float speed;

    private float x;

    private float alpha;

    private float r;

    private float r2;

    public Color color1;

    public Color color2;

    private void Awake()
    {
        speed = Random.Range(7f, 14f);
        x = base.transform.position.x;
        alpha = base.GetComponent<SpriteRenderer>().color.a;
        r = Random.Range(0f, 3f);
        r2 = Random.Range(0f, 15f);
        base.transform.eulerAngles = new Vector3(0f, 0f, Random.Range(0f, 360f));
    }

    private void Update()
    {
        // Skips frames after long stalls, so a large deltaTime does not make the sprite jump.
        if (Time.unscaledDeltaTime > 0.5f)
        {
            return;
        }
        base.transform.position += new Vector3(speed * Time.deltaTime, 0f, 0f);
        if (base.transform.position.x > 1300f)
        {
            // Wraps from beyond 1300 back to -1300 on x.
            base.transform.position = new Vector3(-1300f, base.transform.position.y, base.transform.position.z);
        }
        // The colour blend t goes from 0 to 1 over 10 seconds and back. r shifts the phase for
        // each sprite.
        float t = Mathf.PingPong(Time.time + r, 10f) / 10f;
        Color color = Color.Lerp(color1, color2, t);
        // The alpha scale moves between 0.35 and 0.7. Halfway through a 3-second swing it is
        // 0.525.
        float alphaScale = 0.35f + 0.35f * Mathf.PingPong(Time.time + r, 3f) / 3f;
        color.a = alpha * alphaScale;
        base.GetComponent<SpriteRenderer>().color = color;
    }
}
