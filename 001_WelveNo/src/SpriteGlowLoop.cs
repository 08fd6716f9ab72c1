/*
 * Loops alpha between startAlpha and endAlpha forever as a yoyo tween keyed by this component.
 * Playback starts in Awake; OnEnable kills any tween first, so only one runs after re-enabling,
 * and OnDisable kills it.
 */
using DG.Tweening;
using UnityEngine;

//同 spriteLightShine 不过这玩意有 ondisable 方法必须同时放在gameobject上
public class SpriteGlowLoop : SpriteGlow
{
    public float startAlpha;
    public float endAlpha;
    public float duration;
    private bool _inPlay;
    public bool inPlay
    {
        get { return _inPlay; }
    }
    protected override void Awake()
    {
        base.Awake();
        // The renderer colour at wake-up, not a tint, is the base colour here.
        _color = _renderer.color;
        _renderer.enabled = true;
        _inPlay = true;
        Play();
    }

    void OnEnable()
    {
        if (_inPlay)
        {
            DOTween.Kill(this, false);
            Play();
        }
    }

    void OnDisable()
    {
        DOTween.Kill(this, false);
    }

    public void Play()
    {
        DOVirtual.Float(startAlpha, endAlpha, duration, (f) =>
        {
            _renderer.color = CibaColor.Alpha(_color, f);
        })
                .SetId(this)
                .SetLoops(-1, LoopType.Yoyo);
    }
}
