/*
 * Animates a flame made of the ParticleSystem on this object and, if the first child has one, a
 * second move system, starting and stopping both together. _inPlay records whether the flame
 * should be running. Repeated start or stop calls then do nothing, and re-enabling the object
 * resumes playback. Sprint calls have no effect here.
 */
using UnityEngine;

public class FlamePSEffect : FlameEffectBase
{
    private ParticleSystem _psFlame;
    private ParticleSystem _psMove;
    /// <summary>
    /// True from StartFlame until StopFlame or Init. OnEnable reads it to restart the systems after
    /// the object was disabled.
    /// </summary>
    private bool _inPlay = false;

    private void Awake()
    {
        _psFlame = GetComponent<ParticleSystem>();
        if (transform.childCount > 0 && transform.GetChild(0).GetComponent<ParticleSystem>() != null)
        {
            _psMove = transform.GetChild(0).GetComponent<ParticleSystem>();
        }
    }

    private void OnEnable()
    {
        if (_inPlay)
        {
            _psFlame.Play();
            if (_psMove != null)
            {
                _psMove.Play();
            }
        }
    }

    /// <summary>
    /// Writes color into both systems' start colour but keeps the flame system's existing alpha. It
    /// then stops both systems and clears _inPlay, so the next StartFlame plays again.
    /// </summary>
    public override void Init(Color color)
    {
        ParticleSystem.MainModule main = _psFlame.main;
        Color alphaColor = main.startColor.color;
        main.startColor = color;
        main.startColor = CibaColor.Alpha(color, alphaColor.a);
        if (_psMove != null)
        {
            alphaColor = main.startColor.color;
            main = _psMove.main;
            main.startColor = CibaColor.Alpha(color, alphaColor.a);
        }
        _inPlay = false;
        _psFlame.Stop();
        if (_psMove != null)
        {
            _psMove.Stop();
        }
    }

    private void Update()
    {
        if (Common.pause) return;
    }

    public override void StopFlame()
    {
        if (_inPlay)
        {
            _inPlay = false;
            _psFlame.Stop();
            if (_psMove != null)
            {
                _psMove.Stop();
            }
        }
    }

    public override void StartFlame()
    {
        if (!_inPlay)
        {
            _inPlay = true;
            _psFlame.Play();
            if (_psMove != null)
            {
                _psMove.Play();
            }
        }
    }

    public override void StartSprint(float duration)
    {
    }

    public override void StopSprint()
    {
    }
}
