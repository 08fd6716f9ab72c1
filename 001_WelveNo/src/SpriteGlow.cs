/*
 * Holds the sprite's world-scale width-to-height ratio between Awake and Start, stretching the
 * local scale when it has changed.
 */
using UnityEngine;

public class SpriteGlow : SpriteColor
{
    public bool keepScaleRatio = true;
    private float _scaleRatio = 1f;

    protected override void Awake()
    {
        base.Awake();
        if (keepScaleRatio)
        {
            _scaleRatio = transform.lossyScale.x / transform.lossyScale.y;
        }
    }

    protected virtual void Start()
    {
        if (keepScaleRatio)
        {
            var ratio = transform.lossyScale.x / transform.lossyScale.y;
            if (Mathf.Abs(ratio - _scaleRatio) > 0.01f)
            {
                // Example: ratio 1 in Awake and 2 in Start gives d=2, so local y doubles; a d
                // below 1 enlarges x instead. z is set to 1 in both branches.
                var d = ratio / _scaleRatio;
                if (d > 1)
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * d, 1);
                }
                else
                {
                    transform.localScale = new Vector3(transform.localScale.x / d, transform.localScale.y, 1);
                }
            }
        }
    }
}
