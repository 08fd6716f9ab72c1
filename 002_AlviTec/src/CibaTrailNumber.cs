/*
 * Tracks three numbers: the real target, a displayed value that moves toward it, and a trail that
 * lags behind the displayed value. Set records a new target and picks the speeds, and the caller's
 * Update(deltaTime) advances both moving values. The trail starts moving only after a wait, which
 * is timed by the two timers.
 */
using UnityEngine;

public class CibaTrailNumber
{

    private float _value;
    private float _curValue;
    private float _speed;
    private float _timeModeSpeed;
    private float _maxTime;
    private bool _timeMode;

    private float _trail;
    private float _trailSpeed;
    private float _trailTimeModeSpeed;
    private float _trailMaxTime;
    private bool _trailTimeMode;

    private const float trailWaitingValueStayDuration = 0.1f;   // 经过多长时间 当前值不变 则开始减去拖尾
    private const float trailWaitingTimeoutDuration = 0.5f;     // 经过多长时间 超时 则强制开始减去拖尾
    private float _trailWaitingValueStayTimer = trailWaitingValueStayDuration;  // 当前值不变计时器
    private float _trailWaitingTimeoutTimer = trailWaitingTimeoutDuration;      // 超时计时器

    public CibaTrailNumber(float value, float speed, float maxTime, float trailSpeed, float trailMaxTime)
    {
        _trail = _value = _curValue = value;
        _speed = speed;
        _maxTime = maxTime;
        _timeMode = false;
        _trailSpeed = trailSpeed;
        _trailMaxTime = trailMaxTime;
        _trailTimeMode = false;
    }

    /// <summary>
    /// Snaps all three values to the new one but keeps the speeds, the modes and the timers.
    /// </summary>
    public void Init(float value)
    {
        _trail = _value = _curValue = value;
    }

    /// <summary>
    /// 重新初始化
    /// </summary>
    public void Init(float value, float speed, float maxTime, float trailSpeed, float trailMaxTime)
    {
        _trail = _value = _curValue = value;
        _speed = speed;
        _maxTime = maxTime;
        _timeMode = false;
        _trailSpeed = trailSpeed;
        _trailMaxTime = trailMaxTime;
        _trailTimeMode = false;
    }

    /// <summary>
    /// 设置值
    /// </summary>
    public void Set(float newValue)
    {
        _value = newValue;

        var delt = Mathf.Abs(_curValue - _value);
        // If the normal speed would take longer than maxTime, a faster speed is used so the value
        // arrives in exactly maxTime. For example, with speed 10 and maxTime 0.5, going from 0 to
        // 20 gives 5 < 20, so the speed becomes 40.
        if (_speed * _maxTime < delt)
        {
            _timeMode = true;
            _timeModeSpeed = delt / _maxTime;
        }
        else
        {
            _timeMode = false;
        }

        // The trail's speed comes from its own distance to the target at the moment Set runs, not
        // from its distance to the displayed value.
        delt = Mathf.Abs(_trail - _value);
        if (_trailSpeed * _trailMaxTime < delt)
        {
            _trailTimeMode = true;
            _trailTimeModeSpeed = delt / _trailMaxTime;
        }
        else
        {
            _trailTimeMode = false;
        }
    }

    public float Trail()
    {
        return _trail;
    }

    public float Value()
    {
        return _curValue;
    }
    
    public float Real()
    {
        return _value;
    }

    public void Update(float delatTime)
    {
        if (_timeMode)
        {
            _curValue = Mathf.MoveTowards(_curValue, _value, _timeModeSpeed * delatTime);
        }
        else
        {
            _curValue = Mathf.MoveTowards(_curValue, _value, _speed * delatTime);
        }

        // This timer counts down only while the displayed value sits on the target, and it resets
        // whenever the value is still moving.
        bool isReachCurValue = Mathf.Abs(_curValue - _value) < 0.00001f;
        if (isReachCurValue)
        {
            _trailWaitingValueStayTimer -= delatTime;
        }
        else
        {
            _trailWaitingValueStayTimer = trailWaitingValueStayDuration;
        }
        // This timer counts down while the trail differs from the displayed value, so the trail
        // starts after 0.5 s even if the value keeps moving.
        if (Mathf.Abs(_curValue - _trail) < 0.00001f)
        {
            _trailWaitingTimeoutTimer = trailWaitingTimeoutDuration;
        }
        else
        {
            _trailWaitingTimeoutTimer -= delatTime;
        }

        // Once either timer has run out, the trail moves on every update, and MoveTowards stops it
        // exactly at the displayed value without going past.
        if (_trailWaitingTimeoutTimer <= 0 || _trailWaitingValueStayTimer <= 0)
        {
            if (_trailTimeMode)
            {
                _trail = Mathf.MoveTowards(_trail, _curValue, _trailTimeModeSpeed * delatTime);
            }
            else
            {
                _trail = Mathf.MoveTowards(_trail, _curValue, _trailSpeed * delatTime);
            }
        }
    }
}
