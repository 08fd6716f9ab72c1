/*
 * Keeps a clock aligned with the server: the offset between server time and the local clock is
 * taken from a "common.heart" response, and time returns local now plus that offset. All state is
 * static and shared with the one component stored in _instance. InitTask's response goes to
 * OnInitRsp, which stores the offset and marks the clock initialised. Update then resends the
 * heartbeat every updateCircle seconds and starts an abnormal sync when the local clock jumps 10 s
 * or more between frames. OnUpdateRsp checks each later offset against the stored one and accepts
 * it, retries, or raises an error. onHeart listeners get every heartbeat response, whether or not
 * its "time" parsed.
 */
using System;
using UnityEngine;
using System.Collections;
using WelveNo;
using Object = UnityEngine.Object;

public class CibaNetworkTime:MonoBehaviour
{
    public static Action<CibaRequest> onHeart; //放在这里让所有监听时间的人可以监听心跳

    /// <summary>
    /// Set in Awake and read by the static members; requestState, StartCoroutineTask, InitTask and
    /// Check throw NullReferenceException before Init has created the component.
    /// </summary>
    private static CibaNetworkTime _instance = null;

    private static bool isInit = false; //是否正常初始化了
    private static bool isError = false; //是否发生了异常

    /// <summary>
    /// inUpdateSync marks a periodic heartbeat and inAbnormalSync one started by a clock jump, a
    /// resume or Check; both are cleared when a response is accepted.
    /// </summary>
    private static bool inUpdateSync = false; //是否正在更新同步
    private static bool inAbnormalSync = false; //是否在异常同步
    private static bool pauseWhenSync = false; //切换到后台的时候正好在更新状态

    /// <summary>
    /// Filled from a failed response's code, or from -8 when OnUpdateRsp sees the local clock
    /// shift; -1 until then.
    /// </summary>
    public static string errorMsg = string.Empty;
    public static int errorRspCode = -1;

    /// <summary>
    /// When false, Check and OnApplicationPause do nothing, Update skips the jump test and
    /// OnUpdateRsp accepts any new offset.
    /// </summary>
    private static bool timeCheckMode = true;

    private static bool inSync //是否正在同步特定服务器
    {
        get { return inUpdateSync || inAbnormalSync; }
    }

    /// <summary>
    /// Reads the shared request's state, so it reflects whichever heartbeat was sent last.
    /// </summary>
    public static RspState requestState
    {
        get { return _instance.request.rspState; }
    }

    /// <summary>
    /// Example: server 12:01:30 while local is 12:00:00 gives timeDiff 90, so time is local now
    /// plus 90 seconds.
    /// </summary>
    public static DateTime time
    {
        get { return DateTime.Now.AddSeconds(timeDiff); }
    }

    private DateTime lastUpdateTime;
    private DateTime lastNetworkTime; // 真实的服务器时间
    /// <summary>
    /// Local time last seen by Update or OnInitRsp; a gap of 10 s or more from now means frames
    /// stalled or the clock was moved.
    /// </summary>
    public static DateTime _timeCheck = default(DateTime);

    /// <summary>
    /// Seconds between periodic heartbeats; Awake may replace the default 30 from the INI key
    /// "NetworkTime.UpdateCircle".
    /// </summary>
    private float updateCircle = 30; //更新周期

    /// <summary>
    /// Assigned only in OnInitRsp; update responses compare against it.
    /// </summary>
    private static double timeDiff; //这玩意是网络时间和本地时间的差值,LocalTime+TimeDiff = 服务器时间

    /// <summary>
    /// The same request serves periodic and abnormal syncs; its success and failure callbacks are
    /// registered once, in Awake.
    /// </summary>
    private CibaRequest request = new CibaRequest();

    /// <summary>
    /// Stays false while an abnormal sync waits for its response, so callers can hold off trusting
    /// time.
    /// </summary>
    public static bool isStateOK
    {
        get { return isInit && !isError && inAbnormalSync==false; }
    }

    public static bool isStateError
    {
        get { return isError; }
    }

    /// <summary>
    /// A second call with an instance already present only sets timeCheckMode. With no object
    /// given, a new object survives scene loads; a given object keeps its own lifetime.
    /// </summary>
    public static void Init(GameObject attachOn)
    {
        timeCheckMode = true;
        if (_instance == null)
        {
            if (attachOn == null)
            {
                attachOn = new GameObject("CibaNetworkTime");
                DontDestroyOnLoad(attachOn);
                errorMsg = string.Empty;
            }
            _instance = attachOn.AddComponent<CibaNetworkTime>();
        }
    }

    public static Coroutine StartCoroutineTask(IEnumerator routine)
    {
        return _instance.StartCoroutine(routine);
    }

    /// <summary>
    /// Only clears the init and error flags; sync flags and timeDiff stay as they are.
    /// </summary>
    public static void Clear()
    {
        isInit = false;
        isError = false;
        errorMsg = string.Empty;
    }

    public static JSONObject GetReq()
    {
        var json = GameClient.GenReqJson();
        json.SetField("md5", GameClient.urListMD5);
        json.SetField("urdataTime", GameClient.urdataTime);
        return json;
    }
    
    /// <summary>
    /// Same heartbeat call as the periodic sync, but its success goes to OnInitRsp instead of
    /// OnUpdateRsp.
    /// </summary>
    public static CibaRequestTask InitTask()
    {
        var task = new CibaRequestTask("common.heart", GetReq, _instance.OnInitRsp, null);
        return task;
    }

    /// <summary>
    /// Example: _timeCheck 12:00:00 and now 12:00:15 gives 15 ≥ 10, so an abnormal sync starts; the
    /// test works both ways.
    /// </summary>
    public static void Check()
    {
        if (timeCheckMode==false)
        {
            return;
        }
        if (Math.Abs((_timeCheck - DateTime.Now).TotalSeconds)>=10)
        {
            _instance.StartUpdateTask(false);
        }
    }

    /// <summary>
    /// isUpdate true is the periodic sync, false the abnormal one. While a request waits, no second
    /// one is sent; an abnormal trigger only marks the pending sync abnormal.
    /// </summary>
    void StartUpdateTask(bool isUpdate)
    {
        if (inSync && request.rspState == RspState.Waiting)
        {
            CibaLog.Debug2("CibaNetworkTime.StartUpdateTask: is already in sync", null);
            if (isUpdate == false && inAbnormalSync == false)
            {
                inAbnormalSync = true;
            }
            return;
        }
        if (isUpdate)
        {
            inUpdateSync = true;
        }
        else
        {
            inAbnormalSync = true;
        }
        // When these checks fail no request goes out, but the flag set above stays set.
        if (GameClient.isLoginOK && GameClient.isConnectionOK && isInit && !isError)
        {
            request.Start("common.heart", GetReq());
            // Restarts the periodic timer, so Update's next periodic send comes updateCircle
            // seconds after this one.
            lastUpdateTime = DateTime.Now;
        }
    }


    /// <summary>
    /// Flags are set before parsing, so a response without a readable "time" still marks the clock
    /// initialised with the old timeDiff.
    /// </summary>
    void OnInitRsp(CibaRequest req)
    {
        isInit = true;
        isError = false;
        inAbnormalSync = false;
        inUpdateSync = false;
        try
        {
            lastNetworkTime = CibaDateTime.TimestampToDateTime(req.dataRsp["time"].str);
            timeDiff = lastNetworkTime.Subtract(DateTime.Now).TotalSeconds;
            // Restarts the jump test from this moment.
            _timeCheck = DateTime.Now;
            lastUpdateTime = DateTime.Now;
            CibaLog.Debug2("CibaNetworkTime: initRsp, realNetworkTime="+lastNetworkTime+"|TimeDiff="+timeDiff+"|time="+time);
        }
        catch (Exception e)
        {
            CibaLog.Error("CibaNetworkTime.OnInitRsp: parse data fail:" + e.Message, e.StackTrace);
        }
        if (onHeart!=null)
        {
            onHeart(req);
        }
    }
    

    /// <summary>
    /// Example with timeDiff 90: a new offset of 93 differs by 3 ≤ 5 and is accepted; 100 differs
    /// by 10 and goes to the branches below.
    /// </summary>
    void OnUpdateRsp(CibaRequest req)
    {
        try
        {
            lastNetworkTime = CibaDateTime.TimestampToDateTime(req.dataRsp["time"].str);
            var now = DateTime.Now;
            var _newTimeDiff = lastNetworkTime.Subtract(now).TotalSeconds;
            if (timeCheckMode)
            {
                //如果差距大于5秒则是制表猫为意外
                if (Math.Abs(_newTimeDiff - timeDiff) > 5)
                {
                    // A pause during the request gets a fresh abnormal sync instead of an error.
                    if (pauseWhenSync)
                    {
                        inAbnormalSync = false;
                        inUpdateSync = false;
                        pauseWhenSync = false;
                        CibaLog.Warning(
                            "CibaNetworkTime.OnUpdateRsp: client time is changed: maybe pause when sync. resync again!    NetworkTime=" +
                            this.lastNetworkTime + " | localNow=" + now + " | timeDiff=" + timeDiff +
                            " | newTimeDiff=" + _newTimeDiff);
                        StartUpdateTask(false);
                    }
                    else if ((req.timeRsp - req.timeReq).TotalSeconds > 4)
                    {
                        inAbnormalSync = false;
                        inUpdateSync = false;
                        pauseWhenSync = false;
                        CibaLog.Warning(
                            "CibaNetworkTime.OnUpdateRsp: client time is changed: maybe a long time for the request !    requestTimeCost = " +
                            (req.timeRsp - req.timeReq).TotalSeconds + " | NetworkTime=" + this.lastNetworkTime +
                            " | localNow=" + now + " | timeDiff=" + timeDiff + " | newTimeDiff=" + _newTimeDiff);
                        StartUpdateTask(false);
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("CibaNetworkTime.OnUpdateRsp: 客户端本地时间可能被调整了:   NetworkTime=" +
                                                   this.lastNetworkTime + " | localNow=" + now + " | timeDiff=" +
                                                   timeDiff +
                                                   " | newTimeDiff=" + _newTimeDiff);
                        // isError stops Update and further sends until Clear and a new init
                        // response; the sync flags are left set.
                        isError = true;
                        errorRspCode = -8;
                        errorMsg = RspCode.GetMsg(errorRspCode);
                    }
                }
                else
                {
                    inAbnormalSync = false;
                    inUpdateSync = false;
                    pauseWhenSync = false;
                    CibaLog.Debug2("CibaNetworkTime: updateRsp:   NetworkTime = " + this.lastNetworkTime +
                                   " | localNow=" + now + " | timeDiff=" + timeDiff + " | newTimeDiff=" +
                                   _newTimeDiff);
                }
            }
            else
            {
                // With timeCheckMode off, any offset is accepted.
                inAbnormalSync = false;
                inUpdateSync = false;
                pauseWhenSync = false;
                CibaLog.Debug2("CibaNetworkTime: updateRsp:   NetworkTime = " + this.lastNetworkTime +
                               " | localNow=" + now + " | timeDiff=" + timeDiff + " | newTimeDiff=" +
                               _newTimeDiff);
            }
        }
        catch (Exception e)
        {
            CibaLog.Error("CibaNetworkTime.OnUpdateRsp: parse data fail:" + e.Message, e.StackTrace);
        }
        if (onHeart!=null)
        {
            onHeart(req);
        }
    }

    /// <summary>
    /// Any failed heartbeat sets isError, which halts Update's checks; the sync flags are not
    /// cleared.
    /// </summary>
    void OnRspFail(CibaRequest req)
    {
        CibaLog.Error("CibaNetworkTime: onRspFail");
        errorMsg = RspCode.GetMsg(req.rspCode);
        errorRspCode = req.rspCode;
        isError = true;
    }

    /// <summary>
    /// Runs for any added component, not only through Init, and takes over _instance.
    /// </summary>
    void Awake()
    {
        _instance = this;

        isInit = false;
        var ini = CibaServerINI.instance;
        updateCircle = ini.GetFloat("NetworkTime.UpdateCircle", updateCircle);
        request.AddRspFail(OnRspFail);
        request.AddRspSucc(OnUpdateRsp);
    }
    
    /// <summary>
    /// Resuming sends an abnormal sync when the session is healthy; pausing mid-sync sets
    /// pauseWhenSync so OnUpdateRsp retries a large shift.
    /// </summary>
    void OnApplicationPause(bool appPause)
    {
        if (timeCheckMode==false)
        {
            return;
        }
        if (appPause == false)
        {
            if (GameClient.isLoginOK && GameClient.isConnectionOK && isInit && !isError)
            {
                StartUpdateTask(false);
            }
        }
        else
        {
            if (inSync)
            {
                CibaLog.Info("CibaNetworkTime: pause when inSync");
                pauseWhenSync = true;
            }
        }
    }

    void OnApplicationFocus(bool focus)
    {
    }

    void Update()
    {
        if (isInit == false || isError ==true)
        {
            return;
        }
        if (timeCheckMode)
        {
            var diff = _timeCheck - DateTime.Now;
            if (Math.Abs(diff.TotalSeconds)>=10) //10s内
            {
                StartUpdateTask(false);
            }
            // Stored every frame, so one jump triggers one sync, not one per frame.
            _timeCheck = DateTime.Now;
        }
        if (GameClient.isLoginOK && GameClient.isConnectionOK && isInit && !isError)
        {

            if (DateTime.Now.Subtract(lastUpdateTime).TotalSeconds >= updateCircle)
            {
                StartUpdateTask(true);
            }
        }
    }
}
