/*
 * Animates one background star. Its core and halo alpha ping-pong between a random minimum and the
 * prefab's own alpha. Stars on depth layers 1 and 2 drift along one direction shared by all stars
 * and wrap at the battlefield bounds. SetDepthLayer picks size and twinkle period per layer; layer
 * 0 stars stay still.
 */
using UnityEngine;

public class VSStar : MonoBehaviour
{
    public SpriteRenderer m_Renderer;
    public SpriteRenderer m_HaloRenderer;

    float coreAlphaMin = 0.5f;
    float coreAlphaMax = 0.5f;
    float haloAlphaMin = 0.5f;
    float haloAlphaMax = 0.5f;
    float circle = 0;
    int layer = 0;//远近层

    /// <summary>
    /// Static: set by the first star to wake and reused by every later one, so all drifting stars
    /// move in parallel; x is ±1 and y within ±0.3 before normalizing.
    /// </summary>
    static bool _moveDirInit = false;
    static Vector2 _moveDir;
    float modeRate;

    void Awake()
    {
        if (!_moveDirInit)        
        {
            _moveDir = new Vector2(Random.Range(0, 2) == 0 ? 1 : -1, Random.Range(-0.3f, 0.3f));
            _moveDir.Normalize();
            _moveDirInit = true;
        }

        // Per-star multiplier on drift speed.
        modeRate = Random.Range(0.5f, 1.5f);

        coreAlphaMax = m_Renderer.color.a;
        // The core dims to between a third and a fifth of its prefab alpha, the halo to between an
        // eighth and a tenth.
        coreAlphaMin = coreAlphaMax / Random.Range(3f, 5f);

        haloAlphaMax = m_HaloRenderer.color.a;
        haloAlphaMin = haloAlphaMax / Random.Range(8f, 10f);

        Update();
    }

    public void SetDepthLayer(int l)
    {
        layer = l;

        switch (l)
        {
            case 2:
                {
                    // Size multiplies the current x scale and is applied to both x and y, so
                    // repeated calls compound; z is set to 1. circle is the half period in
                    // seconds, shorter on higher-numbered layers.
                    var vecScale = transform.localScale;
                    float scale = vecScale.x;

                    var size = Random.Range(0.5f, 0.7f);
                    transform.localScale = new Vector3(size * scale, size * scale, 1);
                    circle = Random.Range(0.5f, 1.5f);
                }
                break;
            case 1:
                {
                    var vecScale = transform.localScale;
                    float scale = vecScale.x;
                    var size = Random.Range(0.4f, 0.8f);
                    transform.localScale = new Vector3(size * scale, size * scale, 1);
                    circle = Random.Range(1f, 2f);
                }
                break;
            case 0:
                {
                    float scale = transform.localScale.x;
                    var size = Random.Range(0.3f, 0.8f);
                    transform.localScale = new Vector3(size * scale, size * scale, 1);
                    circle = Random.Range(2f, 4f);
                }
                break;
        }
    }

    void Start()
    {
        _Set();
    }

    void _Set()
    {
        // t goes from 0 to 1 and back over 2*circle seconds; with circle 2 at time 1, t is 0.5,
        // halfway between minimum and maximum alpha.
        float t = Mathf.PingPong(Time.time, circle) / circle;

        var newColor = m_Renderer.color;
        newColor.a = Mathf.Lerp(coreAlphaMin, coreAlphaMax, t);
        m_Renderer.color = newColor;

        newColor = m_HaloRenderer.color;
        newColor.a = Mathf.Lerp(haloAlphaMin, haloAlphaMax, t);
        m_HaloRenderer.color = newColor;
    }

    void Update()
    {
        if (Common.pause)
            return;
        _Set();

        if (layer > 0)
        {
            var vec = transform.position;
            if (layer == 2)
            {
                // Layer 2 drifts at 8 units per second times modeRate, layer 1 at 4.
                vec += (Vector3)_moveDir * 8 * Time.deltaTime * modeRate;
            }
            else if (layer == 1)
            {
                vec += (Vector3)_moveDir * 4 * Time.deltaTime * modeRate;
            }

            // Wraps by a full width: a star that passes +halfX by d reappears at -halfX + d; y
            // wraps the same way.
            if (vec.x > VSConst.battleFieldHalfX)
                vec.x -= VSConst.battleFieldHalfX * 2;
            if (vec.x < -VSConst.battleFieldHalfX)
                vec.x += VSConst.battleFieldHalfX * 2;
            if (vec.y > VSConst.battleFieldHalfY)
                vec.y -= VSConst.battleFieldHalfY * 2;
            if (vec.y < -VSConst.battleFieldHalfY)
                vec.y += VSConst.battleFieldHalfY * 2;
            transform.position = vec;
        }
    }
}
