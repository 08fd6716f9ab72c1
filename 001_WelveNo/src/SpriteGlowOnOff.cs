/*
 * Fades the sprite to onAlpha on Play, and back to offAlpha on Stop before hiding the renderer;
 * neither loops. _inPlay ignores repeated calls. Each call kills the running tween, so a fade
 * starts from the current alpha.
 */
using DG.Tweening;
using UnityEngine;

//播放方式为从0到某透明度,不循环
[ExecuteInEditMode]
public class SpriteGlowOnOff : SpriteGlow
{
    public float offAlpha; //起始，结束值
    public float onAlpha;
    public float onDuration;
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
        // Starts hidden at alpha 0 until Play.
        _renderer.color = CibaColor.Alpha(_color, 0);
        _renderer.enabled = false;
    }
    void OnDisable()
    {
        Stop();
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
                    // Hides the renderer only when the fade-out finishes; a Play in between kills
                    // this tween first.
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
    }
}
