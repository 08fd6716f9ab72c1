/*
 * Fills one background layer with still (layer 0) stars and scrolls that layer with the world-map
 * camera for parallax. Start scatters star prefabs over a 400-unit grid, and LateUpdate places the
 * layer from the camera position each frame.
 */
using UnityEngine;

public class VSWorldMapBackground2 : MonoBehaviour
{
    public BackgroundLayer layer;
    public GameObject[] starType;

    private const float backgroundZ = 10;
    private const float starZ = 0;

    /// <summary>
    /// Share of the camera's vertical scroll that the layer follows; values near 1 make the layer
    /// move less on screen. Indexed by (int)layer, so layer must be 0 to 3.
    /// </summary>
    float[] layerRel = new float[]
    {
        0.985f, 0.95f, 0.9f, 0.80f,
    };

    float[] layerZ = new float[]
    {
        2900, 2850, 2850, 2850,
    };

    void Start()
    {
        if (starType.Length == 0)
            return;

        // The horizontal span is the screen half-width padded by backgroundZ on each side; the
        // vertical span is the world height scaled by this layer's follow share.
        float minX = -VSWorldMapCamera.screenXHalfSize - backgroundZ;
        float maxX = VSWorldMapCamera.screenXHalfSize + backgroundZ + 1;
        float minY = 0;
        float maxY = VSWorldMapCamera.maxWorldYEnd * layerRel[(int)layer];

        for (float x = minX; x < maxX; x += 400f)
        {
            for (float y = minY; y < maxY; y += 400f)
            {
                // A cell that passes Test(85) gets no stars; the others get 3, 2 or 1 stars from
                // successive tests on one probability object.
                if (CibaProbability.New(100).Test(85))
                    continue;

                int icount = 0;
                CibaProbability probability = CibaProbability.New(100);
                if (probability.Test(25))
                    icount = 3;
                else if (probability.Test(35))
                    icount = 2;
                else
                    icount = 1;
                while (icount-- > 0)
                {
                    GameObject sprefabStar = starType[Random.Range(0, starType.Length)];
                    // Positions reach well beyond the 400-unit cell (x-800 to x+1200, y to
                    // y+2400), so stars from neighbouring cells overlap.
                    float posX = Random.Range(x - 800f, x + 1200f);
                    float posY = Random.Range(y, y + 2400f);
                    GameObject star = GameObject.Instantiate(sprefabStar);
                    star.transform.SetParent(transform);
                    star.transform.localPosition = new Vector3(posX, posY, 0);
                    star.GetComponent<VSStar>().SetDepthLayer(0);
                }
            }
        }
    }

    void LateUpdate()
    {
        if (VSWorldMapCamera.current != null)
        {
            // curRel is the camera's progress through its scroll range, 0 at the bottom and 1 at
            // the top. The layer rises by layerRel of that range, so with 0.985 a camera rise of
            // 1000 lifts the layer 985. x tracks camera x times 1.05, and z comes from layerZ.
            float curRel = (VSWorldMapCamera.current.transform.position.y - VSWorldMapCamera.current.screenYHalfSize) / (VSWorldMapCamera.current.worldYEnd - 2 * VSWorldMapCamera.current.screenYHalfSize);
            var pos = transform.localPosition;
            pos.y = layerRel[(int)layer] * (VSWorldMapCamera.current.worldYEnd - 2 * VSWorldMapCamera.current.screenYHalfSize) * curRel;
            pos.x = VSWorldMapCamera.current.transform.position.x * 1.05f;
            pos.z = layerZ[(int)layer];
            transform.localPosition = pos;
        }
    }
}
