/*
 * Moves a background layer up from its starting y by layerRel of the camera's scroll progress,
 * giving a parallax rate for each of layers 0 to 3.
 */
using UnityEngine;

public class VSWorldMapBackgroundLayerMover : UnityEngine.MonoBehaviour
{
    public BackgroundLayer layer;
    private float orignY;

    float[] layerRel = new float[]
    {
        0.9f, 0.7f, 0.5f, 0.2f,
    };

    private void Awake()
    {
        // Starting y, taken before any camera offset is added.
        orignY = transform.position.y;
    }

    /// <summary>
    /// Applies the offset at once instead of waiting for the next LateUpdate.
    /// </summary>
    public void InitPosition()
    {
        LateUpdate();
    }

    void LateUpdate()
    {
        if (VSWorldMapCamera.current != null)
        {
            float curRel = (VSWorldMapCamera.current.transform.position.y - VSWorldMapCamera.current.screenYHalfSize) / (VSWorldMapCamera.current.worldYEnd - 2 * VSWorldMapCamera.current.screenYHalfSize);
            float value = layerRel[(int)layer] * (VSWorldMapCamera.current.worldYEnd - 2 * VSWorldMapCamera.current.screenYHalfSize);
            var pos = transform.position;
            // Example: with a scroll range of 1000, layerRel 0.5 and the camera at the top (curRel
            // 1), the layer sits 500 above its start.
            pos.y = value * curRel + orignY;
            transform.position = pos;
        }
    }
}
