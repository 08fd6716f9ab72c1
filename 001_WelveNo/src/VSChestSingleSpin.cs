/*
 * Animates a horizontal chest reel that spins until the server has answered, then slows and stops
 * the real reward on the centre line. Start lays the grid's children out evenly and sets the wrap
 * limits _start and _end. Spin assigns shuffled items to the children, finds which child holds the
 * reward and starts _Spin, which waits for that layout, moves the reward child to the right limit
 * and sets _startRound. Update then moves the children left each frame, wraps those that pass _end
 * back to the right and scales them by distance from the centre. _EndSpin runs the callback and
 * fades out the other children.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSChestSingleSpin : MonoBehaviour
{
    public Transform randomGridNode;
    public GameObject goSpinArrow; //转盘的箭头

    public Text textTtemDesc;   // 宝箱文字描述

    public GameObject goSpinTips; // 转盘启动时，在天上的点击提示
    /// <summary>
    /// Layout in pixels: _space, the step between child positions, equals _gridSize plus
    /// _gridInter.
    /// </summary>
    float _space = 125;
    float _gridSize = 110;
    float _gridInter = 15;
    /// <summary>
    /// _start and _end are the right and left wrap limits, symmetric about _middle, the x where the
    /// reward must stop.
    /// </summary>
    float _end;
    float _start;
    float _middle;

    /// <summary>
    /// _time holds the whole slow-down duration and _timer counts it down to drive the speed curve.
    /// </summary>
    float _timer = 2f;
    float _time = 2f;
    int _rewardItemIdx;
    bool _startRound;
    /// <summary>
    /// State 0 is the constant-speed spin while waiting for the response; state 2 is the final
    /// slow-down that ends on the reward.
    /// </summary>
    int _state = 0;
    float _speed;
    float _curSpeed;
    int _count = 0;
    System.Action _onChestOpened;
    bool _init;
    WelveNo.CibaRequest _request;//  网络状态，在 Update() 时判断
    bool fastMode;
    /// <summary>
    /// Time runs twice as fast in frames where fastMode was set by a new touch.
    /// </summary>
    float _speedFactor{get{ return (fastMode == false) ? 1 : 2; }}

    /// <summary>
    ///  转盘的启动按钮
    /// </summary>
    /// <param name="drawResult"></param> 需要再转盘上显示的宝箱
    /// <param name="result"></param>  转盘结果在 drawResult  里的索引
    /// <param name="request"></param> 与服务器的联系状态
    /// <param name="onChestOpened"></param> 转盘结束的回调
    public void Spin(List<IReward> drawResult, int result, WelveNo.CibaRequest request , System.Action onChestOpened)
    {
        _request = request;

        goSpinTips.SetActive(true);
        _rewardItemIdx = result;
        _onChestOpened = onChestOpened;
        // Child i shows entry random[i] of drawResult, so _rewardItemIdx becomes the child that
        // holds entry result, not result itself.
        int[] random = CibaRandom.CreateDisorderNumberArray(drawResult.Count);
        for (int i = 0; i < randomGridNode.childCount; i++)
        {
            if (random[i] == result)
            {
                _rewardItemIdx = i;
            }
            randomGridNode.GetChild(i).GetComponent<VSChestItem>().Show(drawResult[random[i]]);
        }
        textTtemDesc.text = string.Empty;
        goSpinArrow.gameObject.SetActive(false);   //开始时先关闭箭头
        // Started as a coroutine because Start may not have laid out the grid yet; _Spin waits on
        // _init.
        StartCoroutine(_Spin());
    }

    public void Start()
    {
        // childCount is halved as an integer; with 21 children this gives 10 * 125 + 55 = 1305, so
        // _end is -1305 and child i starts at -1305 + 125i.
        _start = randomGridNode.childCount / 2 * (_gridSize + _gridInter) + 0.5f * _gridSize;
        _end = -_start;
        for (int i = 0; i < randomGridNode.childCount; i++)
        {
            RectTransform rt = randomGridNode.GetChild(i) as RectTransform;
            rt.anchoredPosition = new Vector2(_end + _space * i, rt.anchoredPosition.y);
        }
        _middle = 0;
        _init = true;
    }

    void Update()
    {
        fastMode = _IsPointerTouch();
        // Skips frames longer than half a second, so a stall cannot move children further in one
        // step than a single wrap can bring back inside the limits.
        if (Time.unscaledDeltaTime > 0.5f)
        {
            return;
        }
        if (!_startRound)
        {
            return;
        }
        RectTransform reward = randomGridNode.GetChild(_rewardItemIdx) as RectTransform;
        if (_state == 0)   
        {
            // Each lap ends when the reward child wraps past _end, and the slow-down starts only
            // on such a wrap once the request has answered, so the reel keeps circling however
            // long the server takes.
            float deltaTime = Time.unscaledDeltaTime * _speedFactor;
            for (int i = 0; i < randomGridNode.childCount; i++)
            {
                RectTransform rt = randomGridNode.GetChild(i) as RectTransform;
                float oldX = rt.anchoredPosition.x;

                rt.anchoredPosition -= new Vector2(deltaTime * _speed, 0);

                // The roll sound plays once per child as it crosses the centre from right to left.
                if (oldX > _middle)
                {
                    if (rt.anchoredPosition.x < _middle)
                    {
                        VSAudioPlayer.PlayOneShot(VSAudio.UIChestRoll);
                    }
                }
                if (rt.anchoredPosition.x < _end)
                {
                    // Wrapping adds the span _start - _end, moving a child from just left of _end
                    // to just left of _start.
                    rt.anchoredPosition += new Vector2(_start - _end, 0);
                    if (reward == rt)
                    {
                        _count++;
                        if (_count >= 1)
                        {
                            if (_request.isRsp == true)
                            {
                                _count = 0;
                                _state = 2;
                                _curSpeed = _speed;
                                // 距离_start - _end * 0.5f后达到转盘中间(_middle=0)，在 _curSpeed -> 300 之间进行匀加速
                                // 根据初速度和尾速度求时间 _timer：
                                // (初速度_curSpeed + 末速度300)/2 * 时间_timer = 距离(_start - _end) * 0.5f              
                                float avgSpeed = (_curSpeed + 300) / 2f;           // 平均速度
                                float distance = (_start - _end) * 0.5f;          // 距离
                                // With _speed 1500 and _start 1305 the average speed is 900, so
                                // _time is 1305 / 900, about 1.45 seconds.
                                _time = _timer = distance / avgSpeed; // 时间
                            }
                        }
                    }
                }
            }
        }
        else if (_state == 1)
        {
            _timer -= Time.unscaledDeltaTime * _speedFactor;
            _curSpeed = Mathf.Lerp(300, _speed, _timer / _time);

            float deltaTime = Time.unscaledDeltaTime * _speedFactor;
            for (int i = 0; i < randomGridNode.childCount; i++)
            {
                RectTransform rt = randomGridNode.GetChild(i) as RectTransform;
                float oldX = rt.anchoredPosition.x;

                rt.anchoredPosition -= new Vector2(deltaTime * _curSpeed, 0);

                if (oldX > _middle)
                {
                    if (rt.anchoredPosition.x < _middle)
                    {
                        VSAudioPlayer.PlayOneShot(VSAudio.UIChestRoll);
                    }
                }
                if (rt.anchoredPosition.x < _end)
                {
                    rt.anchoredPosition += new Vector2(_start - _end, 0);
                    if (reward == rt)
                    {
                        _count++;
                        if (_count >= 1)
                        {
                            _count = 0;
                            _state++;
                        }
                    }
                }
            }
        }
        else// 减速到0
        {
            // Speed falls linearly from _speed to 300 as _timer runs down; since Lerp clamps, it
            // stays at 300 once _timer drops below zero.
            _timer -= Time.unscaledDeltaTime * _speedFactor;
            _curSpeed = Mathf.Lerp(300, _speed, _timer / _time);

            float deltaTime = Time.unscaledDeltaTime * _speedFactor;
            // While the reward is right of the centre, its next x is computed first and clamped at
            // _middle, and every child moves by the same difference, so the reward lands exactly
            // on the centre; _EndSpin clears _startRound, which stops later frames.
            if (reward.anchoredPosition.x - _middle > 0)
            {
                float old = reward.anchoredPosition.x;
                float x = old - deltaTime * _curSpeed;
                if (x < _middle)
                {
                    x = _middle;
                    _EndSpin();
                }
                float diff = x - old;
                for (int i = 0; i < randomGridNode.childCount; i++)
                {
                    RectTransform rt = randomGridNode.GetChild(i) as RectTransform;
                    float oldX = rt.anchoredPosition.x;
                    rt.anchoredPosition += new Vector2(diff, 0);

                    if (oldX > _middle)
                    {
                        if (rt.anchoredPosition.x < _middle)
                        {
                            VSAudioPlayer.PlayOneShot(VSAudio.UIChestRoll);
                        }
                    }
                    if (rt.anchoredPosition.x < _end)
                    {
                        rt.anchoredPosition += new Vector2(_start - _end, 0);
                    }
                }
            }
            else
            {
                // With the reward at or left of the centre, the reel keeps moving until the reward
                // wraps to the right side and the branch above takes over.
                for (int i = 0; i < randomGridNode.childCount; i++)
                {
                    RectTransform rt = randomGridNode.GetChild(i) as RectTransform;
                    float oldX = rt.anchoredPosition.x;

                    rt.anchoredPosition -= new Vector2(deltaTime * _curSpeed, 0);

                    if (oldX > _middle)
                    {
                        if (rt.anchoredPosition.x < _middle)
                        {
                            VSAudioPlayer.PlayOneShot(VSAudio.UIChestRoll);
                        }
                    }
                    if (rt.anchoredPosition.x < _end)
                    {
                        rt.anchoredPosition += new Vector2(_start - _end, 0);
                    }
                }
            }
        }
        // A child within 1.5 * _space = 187.5 of the centre scales from 1.5 at the centre down to
        // 1 at that distance, for example 1.25 at 93.75 away; outside the band it stays at 1.
        for (int i = 0; i < randomGridNode.childCount; i++)
        {
            RectTransform rt = randomGridNode.GetChild(i) as RectTransform;
            float maxScale = 1.0f;
            float t = _space * 1.5f;

            if (rt.anchoredPosition.x - _middle < t && rt.anchoredPosition.x - _middle > -t)
            {
                maxScale = 1.5f;
            }
            else
            {
                maxScale = 1.0f;
            }
            float dis = rt.anchoredPosition.x - _middle;
            float s = Mathf.Abs(dis) / t;
            float scale = Mathf.Lerp(maxScale, 1, s);
            rt.localScale = new Vector3(scale, scale, 1);
        }
    }

    IEnumerator _Spin()
    {
        yield return new WaitUntil(() => _init);

        goSpinArrow.gameObject.SetActive(true);
        textTtemDesc.text = string.Empty;
        RectTransform reward = randomGridNode.GetChild(_rewardItemIdx) as RectTransform;

        // Shifts every child so the reward sits at _start, wrapping any child that lands outside
        // the limits; the reward must therefore cross the whole reel before its first wrap, so the
        // spin lasts at least one lap.
        float offset = _start - reward.anchoredPosition.x;
        for (int i = 0; i < randomGridNode.childCount; i++)
        {
            RectTransform rt = randomGridNode.GetChild(i) as RectTransform;
            Vector2 pos = rt.anchoredPosition;
            pos.x += offset;
            if (pos.x < _end)
            {
                pos.x += (_start - _end);
            }
            if (pos.x > _start)
            {
                pos.x -= (_start - _end);
            }
            rt.anchoredPosition = pos;
            // Clears any fade left by an earlier _EndSpin and restores full opacity.
            rt.GetComponent<CanvasGroup>().DOKill();
            rt.GetComponent<CanvasGroup>().alpha = 1;

        }
        // 1500 pixels per second, doubled in fast mode.
        _speed = 1500f;
        _state = 0;
        _startRound = true;
    }

    void _EndSpin()
    {
        goSpinTips.SetActive(false);
        _startRound = false;
        // VSChestPanel passes OnChestOpend here, which enables its blockExit again.
        _onChestOpened();

        VSChestItem rewardUI = randomGridNode.GetChild(_rewardItemIdx).GetComponent<VSChestItem>();
        textTtemDesc.text = rewardUI.desc;
        textTtemDesc.color = rewardUI.color;

        for (int i = 0; i < randomGridNode.childCount; i++)
        {
            if (i != _rewardItemIdx)
            {
                randomGridNode.GetChild(i).GetComponent<CanvasGroup>().DOFade(0, 0.3f).SetUpdate(true);
            }
        }
        // Making the reward the last sibling draws it above its fading neighbours.
        rewardUI.transform.SetAsLastSibling();
        goSpinArrow.gameObject.SetActive(false);

        VSAudioPlayer.PlayOneShot(VSAudio.UIChestOpen);
    }

   /// <summary>
   /// True only in a frame where some touch is in its Began phase, so fast mode lasts one frame per
   /// new touch; mouse input is not read.
   /// </summary>
   bool _IsPointerTouch()
    {
        Vector2 p;
        bool isTouch = false;
        if(Input.touches.Length!=0)
        {
            for (int i = 0; i < Input.touches.Length; ++i)
            {
                Touch t = Input.GetTouch(i);
                if (t.phase == TouchPhase.Began)
                {
                    p = Input.GetTouch(i).position;
                    isTouch = true;
                    break;                       
                }
            }
        }
        return isTouch;

    }



}
