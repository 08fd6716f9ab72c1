/*
 * Fades a glow sprite with DOTween in two modes tracked by _inPlay. The one-shot pulse rises to
 * onAlpha, holds, then fades to offAlpha. The held mode stays lit until StopOnOff fades it out.
 * Free tweens take this component as their id, so DOTween.Kill(this) clears them before each new
 * fade.
 */
using UnityEngine;
using DG.Tweening;

public class FlameGlow : SpriteGlow {
	public float offAlpha;
	public float offDuration = 0.2f;
	public float onAlpha;
	public float onDuration;
	public float stayDuration;
	int _inPlay;//0 播放完毕或未播放,1 单次播放,2 循环播放
	public bool inPlay{
		get{
			return _inPlay > 0;
		}
	}
	Sequence _seq;
	protected override void Awake ()
	{
		base.Awake ();

		_color = _renderer.color;
		_renderer.color = CibaColor.Alpha (_color, 0);
		_renderer.enabled = false;

		_inPlay = 0;
	}

	public void StartSprint()
	{
		PlayOnOff ();		
	}
	public void StopSprint()
	{
		StopOnOff ();
	}

	void OnDisable(){
		_seq.Rewind (true);
		_inPlay = 0;
		_renderer.enabled = false;

		DOTween.Kill (this);
	}

	public void Stop(){
		if (_inPlay == 1) {
			StopOneTime ();
		} else if (_inPlay == 2) {
			StopOnOff ();
		}
	}
	public void StopOnOff(){
		if (_inPlay != 2) {
			return;
		}
		_inPlay = 0;

		DOTween.Kill (this);

		// Fading from the current alpha keeps the change smooth when stopping in the middle of a
		// fade-in.
		DOVirtual.Float (_renderer.color.a, offAlpha, offDuration, (float f) => {
			_renderer.color = CibaColor.Alpha (_color, f);
		}).SetId (this).OnComplete (() => {
			_renderer.enabled = false;
		});
	}
	public void PlayOnOff(){
		if(_inPlay == 2)
			return;

		_seq.Pause ();
		_inPlay = 2;
		DOTween.Kill (this);
		_renderer.enabled = true;


		DOVirtual.Float (_renderer.color.a, onAlpha, onDuration, (float f) => {
			_renderer.color = CibaColor.Alpha (_color, f);
		}).SetId (this);
	}

	public void StopOneTime(){
		// Rewind returns the pulse sequence to its start before the renderer is hidden.
		_seq.Rewind (true);
		_inPlay = 0;
		_renderer.enabled = false;
	}

	public void PlayOneTime(){
		if (_inPlay == 1) {
			return;
		}

		DOTween.Kill (this);
		_renderer.enabled = true;
		_inPlay = 1;
		if (_seq == null) {
			// The sequence is built once and kept alive by SetAutoKill(false), so later pulses
			// reuse it through Restart.
			_seq = DOTween.Sequence ().Append (DOVirtual.Float (offAlpha, onAlpha, onDuration, (float f) => {
				_renderer.color = CibaColor.Alpha (_color, f);
			})).AppendInterval (stayDuration).Append (DOVirtual.Float (onAlpha, offAlpha, offDuration, (float f) => {
				_renderer.color = CibaColor.Alpha (_color, f);
			}
			)).OnComplete (() => {
				_renderer.enabled = false;
				_inPlay = 0;
			}).SetAutoKill (false);
		} else {
			_seq.Restart (true);
		}
	
	}
}
