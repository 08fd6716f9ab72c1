/*
 * Pulses a sprite's alpha with a period and tint that switch among normal, fast and slow. It uses
 * duration, startAlpha, endAlpha and timeDiff inherited from SpriteLightShine, and skips all
 * updates while Common.pause is set.
 */
using UnityEngine;
using DG.Tweening;

public class SpriteDrone : SpriteLightShine
{
    private float _curDuration;
    private Color _curColor;
    public Color colorFast;
    public Color colorSlow;
    public float slowFactor = 2;
    public float fastFactor = 0.5f;

    public override void SetColor(Color color)
    {
        base.SetColor(color);
        // Resets the fast and slow tints to the new colour, so SetColorFast and SetColorSlow must
        // be called after this.
        colorFast = colorSlow = _curColor = _color;
    }
    protected override void Awake()
    {
        base.Awake();
        _curDuration = duration;
    }

    public void SetColorFast(Color color)
    {
        colorFast = color; 
    }

    public void SetColorSlow(Color color)
    {
        colorSlow = color; 
    }

    public void SetDurationFast()
    {
        // Example: duration 1 with fastFactor 0.5 gives a 0.5 s period.
        _curDuration = duration * fastFactor;
        _curColor = colorFast;
    }
    public void SetDurationNormal()
    {
        _curDuration = duration;
        _curColor = _color;
    }

    public void SetDurationSlow()
    {
        _curDuration = duration * slowFactor;
        _curColor = colorSlow;
    } 

    public override void Update()
    {
        if (Common.pause)
        {
            return;
        }
        if (duration > 0)
        {
            // Example: _curDuration 2 at time 3 gives PingPong 1, so now is 0.5 and alpha sits
            // halfway between startAlpha and endAlpha.
            float now = Mathf.PingPong(Time.time+timeDiff, _curDuration) / _curDuration; 
            var alpha = Mathf.Lerp(startAlpha, endAlpha, now);
            _renderer.color = CibaColor.Alpha(_curColor, alpha);
        }
    }
}
