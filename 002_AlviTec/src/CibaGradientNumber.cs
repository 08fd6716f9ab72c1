/*
 * Eases a shown value toward a target. Set changes the target, and Update, called each frame,
 * moves the current value toward it at speed units per second. When the gap is too big to close in
 * maxChangeTime, a time mode moves it at gap divided by maxChangeTime instead, so it still arrives
 * on time.
 */
using UnityEngine;

public class CibaGradientNumber
{
	private float _value;
	// 当前变化值
	private float _curValue;
	// 变化速度
	private float _speed;

	// 最大变化时间
	private float _maxTime;
	// 线性变化速度
	private float _timeModeSpeed;

	private bool _timeMode;

	public CibaGradientNumber(float value, float speed, float maxChangeTime)
	{
		_value = _curValue = value;
		_speed = speed;
		_maxTime = maxChangeTime;
		_timeMode = false;
	}

	public void Init(float value, float speed, float maxChangeTime)
	{
		_value = _curValue = value;
		_speed = speed;
		_maxTime = maxChangeTime;
		_timeMode = false;
	}

	public void Init(float value)
	{
		// Jumps both values at once and leaves the mode and speeds as they were.
		_value = _curValue = value;
	}

	/// <summary>
	/// 设置要变化值
	/// </summary>
	public void Set(float newValue, float speed = -1f)
	{
		if (speed<0) {
			speed = _speed;
		}
		else {
			_speed = speed;
		}

		_value = newValue;
		float diff = Mathf.Abs (_curValue - _value);
		if (_timeMode) {
			float ratespeed = diff / _maxTime;
			// While time mode runs, a new target can only raise its speed, never lower it.
			if (ratespeed > _timeModeSpeed) {
				_timeModeSpeed = ratespeed;
			}
		}
		else {
			// Example: speed 10, max time 2, current 0, Set(100). Since 20 < 100, time mode starts
			// at 50 per second and arrives in two seconds.
			if (speed * _maxTime < diff) {
				_timeMode = true;
				_timeModeSpeed = diff / _maxTime;
			} else {
				_timeMode = false;
			}
		}
	}

	/// <summary>
	/// 得到值
	/// </summary>
	public float Get()
	{
		return _curValue;
	}

	/// <summary>
	/// 获取真实值
	/// </summary>
	public float GetReal()
	{
		return _value;
	}

	/// <summary>
	/// 调用减速器
	/// </summary>
	/// <param name="delatTime">Delat time.</param>
	public void Update(float delatTime)
	{
		if (_timeMode) {
			_curValue = Mathf.MoveTowards (_curValue, _value, _timeModeSpeed * delatTime);
			if (Mathf.Abs (_curValue - _value) < 0.0001f) {
				// Time mode ends within 0.0001 of the target, and the next Set picks the mode
				// afresh.
				_timeMode = false;
			}
		}
		else {
			_curValue = Mathf.MoveTowards (_curValue, _value, _speed * delatTime);
		}
	}
}
