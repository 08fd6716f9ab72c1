/*
 * Shows a halo sprite whose base colour and alpha are read from the renderer in Awake and
 * re-tinted by Init. Play and Stop switch it at once, while the overloads that take a duration
 * fade the alpha with DOTween. These use this object as the tween id, so each new play or stop
 * kills any fade still running.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class HaloEffect : Effect
{
    protected SpriteRenderer _renderer;

    private bool _inPlay = false;
    public bool inPlay
    {
        get { return _inPlay; }
    }

    private Color _color;

    protected void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _color = _renderer.color;
    }

    void _SetSize(float sizeX, float sizeY)
    {
        // Divides by the parent's world scale so the halo spans sizeX by sizeY in world terms.
        // This needs a parent with non-zero x and y scale.
        var scale = transform.parent.lossyScale;
        transform.localScale = new Vector3(sizeX / scale.x, sizeY / scale.y, 1.0f);
    }

    public override void ApplyParams(EffectParams effectParams)
    {
        var haloParams = effectParams as EffectParamsHalo;
        _SetSize(haloParams.sizeX, haloParams.sizeY);
    }

    public override void Stop()
    {
        _inPlay = false;
        _renderer.enabled = false;
        _renderer.color = CibaColor.Alpha(_color, 0);
    }

    public void Stop(float duration)
    {
        if (!_inPlay)
            return;

        _inPlay = false;
        DOTween.Kill(this);

        // Fades from the current alpha, so a stop that interrupts a fade-in continues from where
        // the fade-in left off.
        DOVirtual.Float(_renderer.color.a, 0, duration, (float f) =>
        {
            _renderer.color = CibaColor.Alpha(_color, f);
        })
        .SetId(this)
        .OnComplete(() =>
        {
            _renderer.enabled = false;
        });
    }

    public override void Play()
    {
        _inPlay = true;
        DOTween.Kill(this);
        _renderer.enabled = true;
        _renderer.color = _color;
    }

    public void Play(float duration)
    {
        if (_inPlay)
            return;

        _inPlay = true;
        DOTween.Kill(this);

        _renderer.enabled = true;

        DOVirtual.Float(_renderer.color.a, _color.a, duration, (float f) =>
        {
            _renderer.color = CibaColor.Alpha(_color, f);
        })
        .SetId(this);
    }

    public override void Init(Color color)
    {
        _renderer.color = _color = CibaColor.Alpha(color, _color.a);
        Play();
    }
}
