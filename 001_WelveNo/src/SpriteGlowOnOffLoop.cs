/*
 * Fades the sprite in on Play and then keeps it breathing, and fades it out on Stop before hiding
 * the renderer. _inPlay ignores repeated calls, and every tween is keyed by this component so each
 * call can kill the previous ones.
 */
using DG.Tweening;
using UnityEngine;

//不断有呼吸效果的
[ExecuteInEditMode]
public class SpriteGlowOnOffLoop : SpriteGlow
{
    public float offAlpha; //起始，结束值
    public float onAlpha;
    public float loopAlphaMax; //一旦到onDuration进入这个阶段
    public float onDuration;
    public float loopDuration;
    public float offDuration = 0.2f;
    private bool _inPlay;
    public bool inPlay
    {
        get { return _inPlay; }
    }

    protected override void Awake()
    {
        base.Awake();
        _color = _renderer.color;
        _renderer.color = CibaColor.Alpha(_color, 0);
        _renderer.enabled = false;
    }

    void OnDisable()
    {
        Stop();
        // This Kill also removes the fade-out that Stop just started, and without completing it,
        // so on disable the alpha stays as it was and its OnComplete does not run.
        DOTween.Kill(this, false);
    }

    public void Stop()
    {
        if (_inPlay == false)
        {
            return;
        }
        _inPlay = false;
        DOTween.Kill(this, false);
        DOVirtual.Float(_renderer.color.a, offAlpha, offDuration, (f) =>
        {
            _renderer.color = CibaColor.Alpha(_color, f);
        })
                .SetId(this)
                .OnComplete(() =>
                {
                    _renderer.enabled = false;
                });
    }

    public void Play()
    {
        if (_inPlay)
        {
            return;
        }
        _inPlay = true;
        DOTween.Kill(this, false);
        _renderer.enabled = true;
        DOVirtual.Float(_renderer.color.a, onAlpha, onDuration, (f) =>
        {
            _renderer.color = CibaColor.Alpha(_color, f);
        })
                .SetId(this);
        // Delayed by onDuration to start when the fade-in ends. Example: onAlpha 0.5, loopAlphaMax
        // 1, onDuration 0.3: fade in for 0.3 s, then 0.5→1→0.5, each leg taking loopDuration.
        DOVirtual.Float(onAlpha, loopAlphaMax, loopDuration, (f) =>
        {
            _renderer.color = CibaColor.Alpha(_color, f);
        })
   .SetDelay(onDuration)
                .SetId(this)
                .SetLoops(-1, LoopType.Yoyo);
    }
}
