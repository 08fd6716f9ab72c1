/*
 * Plays one flash: alpha rises from offAlpha to onAlpha, holds, falls back, and the renderer is
 * then hidden. Example: onDuration 0.1, stayDuration 0.5 and offDuration 0.1 give 0.7 s. The
 * sequence is built on the first Play with auto-kill off and restarted by later plays; Stop
 * rewinds it and hides the renderer.
 */
using DG.Tweening;
using UnityEngine;

//一次性的闪现必须同时放在gameobject上
[ExecuteInEditMode]
public class SpriteGlowOneTime : SpriteGlow
{
    public float offAlpha; //起始，结束值
    public float onAlpha;
    public float onDuration;
    public float offDuration = 0.1f;
    public float stayDuration;

    private bool _inPlay;
    public bool inPlay
    {
        get { return _inPlay; }
    }

    private Sequence _seq;

    protected override void Awake()
    {
        base.Awake();
        _renderer.enabled = false;
        _color = _renderer.color;
        _renderer.color = CibaColor.Alpha(_color, offAlpha);
        _inPlay = false;
    }

    public override void SetColor(Color color)
    {
        base.SetColor(color);
        // Reloads _color from the renderer, so the flash uses the new tint; with useFactionColor
        // off it keeps the old colour.
        _color = _renderer.color;
    }

    void OnDisable()
    {
        Stop();
    }

    public void Stop()
    {
        // Rewind returns to the start without playing, so the next Restart begins at offAlpha.
        _seq.Rewind();
        _inPlay =false;
        _renderer.enabled = false;

    }

    public void Play()
    {
        if (_inPlay)
        {
            return;
        }
        _renderer.enabled = true;
        _inPlay = true;
        if (_seq == null)
        {
            _seq = DOTween.Sequence()
                .Append(DOVirtual.Float(offAlpha, onAlpha, onDuration, (f) =>
                {
                    _renderer.color = CibaColor.Alpha(_color, f);
                }))
                .AppendInterval(stayDuration)
                .Append(DOVirtual.Float(onAlpha, offAlpha, offDuration, (f) =>
                {
                    _renderer.color = CibaColor.Alpha(_color, f);
                }))
                .OnComplete(() =>
                {
                    _renderer.enabled = false;
                    // Clearing _inPlay here lets the next Play restart the flash.
                    _inPlay =false;
                })
                .SetAutoKill(false);
        }
        else
        {
            _seq.Restart();
        }
    }
}
