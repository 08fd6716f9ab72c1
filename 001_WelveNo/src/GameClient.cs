/*
 * Owns the single persistent networking object that drives the app's login state machine, and
 * exposes it through static accessors. Init creates it; Awake builds the socket client, both
 * request managers and the network time module, and routes socket events back here. Login moves
 * the state from Init to NoLogin, and Update then calls _Login once connected. _Login queues the
 * login, network time and data pull tasks, and sets OK after the caller's checks pass. Update
 * folds errors from every module and from the static error setters into the Error state, fixes an
 * error type, and then relogs in or closes the socket.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class GameClient : MonoBehaviour
{
    // Client code.
    private static GameClient _instance;
    public static string urListMD5 = string.Empty;
    public static string urdataTime = string.Empty;

    // 用户数据
    public static DataUser dataUser;

    // 可用网络请求
    public static WelveNo.CibaRTRequestManager RTRequestManager { get { return _instance._rtReqMgr; } }
    public static WelveNo.CibaANRequestManager ANRequestManager { get { return _instance._anReqMgr; } }
    public static WelveNo.WelveNoClient IOClient { get { return _instance._ioClient; } }

    // 需要网络请求
    public const float ANRequestButtonWaitTime = 0.2f;

    // Module.
    private WelveNo.WelveNoClient _ioClient;
    private WelveNo.CibaRTRequestManager _rtReqMgr;
    private WelveNo.CibaANRequestManager _anReqMgr;
    private WelveNo.CibaRequestTaskList _loginTaskList = new WelveNo.CibaRequestTaskList();

    // State code.
    private LoginState _loginState;
    private bool _connected;
    private int _errRspCode;
    private string _errorMsg = string.Empty;
    private LoginErrorType _errorType;
    

    public static LoginState loginState { get { return _instance._loginState; } }
    public static LoginErrorType errorType { get { return _instance._errorType; } }
    /// <summary>
    /// With no instance these report not logged in, in error and not connected, so UI that polls
    /// them before Init sees a failure state.
    /// </summary>
    public static bool isLoginOK { get { return _instance != null && _instance._loginState == LoginState.OK; } }
    public static bool isLoginError { get { return _instance == null || _instance._loginState == LoginState.Error; } }
    public static bool isConnectionOK { get { return _instance != null && _instance._ioClient.isConnetOK; } }
    public static int errorRspCode { get { return _instance._errRspCode; } }
    public static string errorMsg { get { return _instance._errorMsg; } }
    public static float loginProgress { get { return _instance._loginTaskList.progress; } }
    public static bool isInWaiting
    {
        get
        {
            // True while either request manager is waiting for a response or the network time
            // request is waiting; TipsIconNetProblem uses it to time its icon.
            return RTRequestManager.inRspWaiting || ANRequestManager.inRspWaiting || CibaNetworkTime.requestState == RspState.Waiting;
        }
    }

    // 自动重登录的错误码
    public static int[] autoReloginAllowRspCode = new int[] { };
    // errorRspCode 是否允许reLogin.
    public static bool errorRspCodeAllowRelogin { get { return Array.Exists(autoReloginAllowRspCode, a => a == _instance._errRspCode); } }
    /// <summary>
    /// Seconds of unscaled time spent in an AutoRelogin error before Update resets the state to
    /// NoLogin.
    /// </summary>
    public static float autoReloginTime = 5.0f;

    // 自动强制强制客户端退出程序的错误码
    public static int[] faultForceQuitRspCode = new int[] { 9 };
    // errorRspCode 是否自动强制强制客户端退出程序
    public static bool errorRspCodeFaultForceQuit { get { return Array.Exists(faultForceQuitRspCode, a => a == _instance._errRspCode); } }

    // 登录完成后需要做的事
    private Action<WelveNo.CibaRequest> onDataPulling;
    /// <summary>
    /// The login flow passes the user id to both; a false result fails login as client error -9.
    /// </summary>
    private Func<string, bool> onDataLoaded;
    private Func<string, bool> onGameRecalc;
    private Action onBeforeQuitClose;
    private float autoReloginTimer;

    // 客户端错误
    private bool clientError;
    private string clientErrorMsg = string.Empty;
    private bool loginTaskError;
    private string loginTaskErrorMsg = string.Empty;
    /// <summary>
    /// Unscaled seconds in error before a Cheat or FaultForceQuit error closes the socket; Update
    /// clamps the timer at -1, and _ResetAllModule restores it.
    /// </summary>
    private const float errorCloseTime = 8.0f;
    private float errorCloseTimer = errorCloseTime;
    

    //=========================================================================
    // 全局调用接口
    //=========================================================================
    public static void Init(Action<WelveNo.CibaRequest> onDataPulling, Func<string, bool> onDataLoaded, Func<string, bool> onGameRecalc, Action<WelveNo.CibaRequest> onHeart, Action onBeforeQuitClose = null)
    {
        // Repeat calls reuse the existing instance and only replace the callbacks; AddComponent
        // runs Awake at once, so the modules exist before the callbacks are assigned.
        if (_instance == null)
        {
            GameObject go = new GameObject("GameClient");
            _instance = go.AddComponent<GameClient>();
        }

        _instance.onDataPulling = onDataPulling;
        _instance.onDataLoaded = onDataLoaded;
        _instance.onGameRecalc = onGameRecalc;
        _instance.onBeforeQuitClose = onBeforeQuitClose;
        // onHeart is stored on CibaNetworkTime and not on this instance.
        CibaNetworkTime.onHeart = onHeart;
    }

    private bool resLoadOKAndStartTamperProofingLoop = false;
    void Awake()
    {
        // The security config is set up before any network module is created.
        WelveNo.CibaSecurityCfg.Init();

        _rtReqMgr = WelveNo.CibaRTRequestManager.Create(gameObject);
        _anReqMgr = WelveNo.CibaANRequestManager.Create(gameObject);
        _ioClient = WelveNo.WelveNoClient.Create(true, gameObject);
        _ioClient.onConnected = OnIOClientConnected;
        _ioClient.onDisconnected = OnIOClientDisconnected;
        _ioClient.onPingTimeout = OnPingTimeout;
        _ioClient.onBeforQuitClose = OnBeforeQuitClose;
        CibaNetworkTime.Init(gameObject);

        // Modules and error fields are reset, then the state enters Init with code -1; Update does
        // nothing until Login moves it on, and DontDestroyOnLoad keeps the object across scene
        // loads, including the one _Login may start.
        _ResetAllModule();
        _instance = this;
        DontDestroyOnLoad(gameObject);
        _instance._loginState = LoginState.Init;
        _instance._errRspCode = -1;
    }

    /// <summary>
    /// From Init it only arms NoLogin, and Update logs in once connected. When already OK it reruns
    /// onGameRecalc, and a false result becomes client error -9. From Error it resets to NoLogin
    /// and clears every module. In NoLogin or Logining it changes nothing.
    /// </summary>
    public static void Login()
    {
        if (_instance == null)
        {
            return;
        }
        if (_instance._loginState == LoginState.Init)
        {
            _instance._loginState = LoginState.NoLogin;
        }
        else if (_instance._loginState == LoginState.OK)
        {
            if (_instance.onGameRecalc != null && !_instance.onGameRecalc(dataUser.id))
            {
                _instance.clientError = true;
                _instance._errRspCode = -9;
                _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
            }
        }
        else
        {
            _instance._ResetLoginState();
        }
    }
    // 主菜单中，必须调用它，才不会因为SignOutClear而无法处理回包
    public static void SignOut()
    {        
        dataUser.SignOutClear();
        // Back in Init, Update skips all work, including error handling, until Login is called
        // again.
        _instance._loginState = LoginState.Init;
    }

    public static void LoadLocalUserId()
    {
        dataUser = DataUser.Load();
    }

    // 一但有设置错误，不会再修改错误
    public static void SetClientReqDataCheckError(string errorMsg)
    {
        // Each setter below stores its own negative code and message; Update appends -9904 to the
        // message and moves to Error. Example: a cheat error (-12) followed by a parse error keeps
        // -12 and so the Cheat type.
        if (_instance.clientError)
        {
	        return; // 之前有错误
        }
		
        CibaLog.Error("GameClient.ClientDataError: " + errorMsg);
		_instance.clientError = true;
		_instance._errRspCode = -6;
		_instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    public static void SetClientReqDataCheckError(string errorMsg, string stackTrace)
    {
        if (_instance.clientError)
        {
	        return; // 之前有错误
        }

        CibaLog.Error("GameClient.ClientDataError: " + errorMsg, stackTrace);
		_instance.clientError = true;
		_instance._errRspCode = -6;
		_instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    public static void SetClientGameLogicError(string errorMsg)
    {
        if (_instance.clientError)
        {
	        return; // 之前有错误
        }

        CibaLog.Error("GameClient.SetClientGameLogicError: " + errorMsg);
		_instance.clientError = true;
		_instance._errRspCode = -11;
		_instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    public static void SetClientGameLogicError(string errorMsg, string stackTrace)
    {
        if (_instance.clientError)
        {
	        return; // 之前有错误
        }

        CibaLog.Error("GameClient.SetClientGameLogicError: " + errorMsg, stackTrace);
		_instance.clientError = true;
		_instance._errRspCode = -11;
		_instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    public static void SetClientDataLogicError(string errorMsg)
    {
        if (_instance.clientError)
        {
            return; // 之前有错误
        }

        CibaLog.Error("GameClient.SetClientDataLogicError: " + errorMsg);
        _instance.clientError = true;
        _instance._errRspCode = -10;
        _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    public static void SetClientDataLogicError(string errorMsg, string stackTrace)
    {
        if (_instance.clientError)
        {
            return; // 之前有错误
        }

        CibaLog.Error("GameClient.SetClientDataLogicError: " + errorMsg, stackTrace);
        _instance.clientError = true;
        _instance._errRspCode = -10;
        _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }


    /// <summary>
    /// -12 is the code _SetErrorType maps to Cheat: the socket then closes after errorCloseTime,
    /// reconnecting does not clear the error, and the blocking UI quits after 15 seconds.
    /// </summary>
    public static void SetClientCheatError(string dataType, string msg)
    {
        if (_instance.clientError)
        {
            return; // 之前有错误
        }

        CibaLog.Error("GameClient.SetClientCheatError [" + dataType + "]: " + msg);
        _instance.clientError = true;
        _instance._errRspCode = -12;
        _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    // 响应解析的错误
    public static void SetRspDataParseError(string dataType, string data, string errorMsg, string stackTrace)
    {
        if (_instance.clientError)
        {
	        return; // 之前有错误
        }

        CibaLog.Error("GameClient.RspDataParseError: " + dataType + "\n" + data + "\n" + errorMsg, stackTrace);
		_instance.clientError = true;
		_instance._errRspCode = -7;
		_instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    // 响应解析的错误
    public static void SetRspDataParseError(string dataType, JSONObject data, string errorMsg, string stackTrace)
    {
        if (_instance.clientError)
        {
            return; // 之前有错误
        }

        CibaLog.Error("GameClient.RspDataParseError: " + dataType + "\n" + data.ToString() + "\n" + errorMsg, stackTrace);
        _instance.clientError = true;
        _instance._errRspCode = -7;
        _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    // 响应解析的错误
    public static void SetRspDataParseError(string dataType, WelveNo.CibaRequest request, string errorMsg, string stackTrace)
    {
        if (_instance.clientError)
        {
	        return; // 之前有错误
        }

        CibaLog.Error("GameClient.RspDataParseError: " + dataType + "\n" + request.dataRsp.ToString() + "\n" + errorMsg, stackTrace);
		_instance.clientError = true;
		_instance._errRspCode = -7;
		_instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    public static void SetRspDataParseError(string dataType, WelveNo.CibaRequest request, string errorMsg)
    {
        if (_instance.clientError)
        {
            return; // 之前有错误
        }

        CibaLog.Error("GameClient.RspDataParseError: " + dataType + "\n" + request.dataRsp.ToString() + "\n" + errorMsg);
        _instance.clientError = true;
        _instance._errRspCode = -7;
        _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
    }

    //=========================================================================
    private void _ResetAllModule()
    {
        _loginTaskList.Clear();
        _rtReqMgr.Clear();
        _anReqMgr.Clear();
        CibaNetworkTime.Clear();
        FullScreenBlockController.Clear();

        clientError = false;
        loginTaskError = false;
        _errorMsg = string.Empty;
        clientErrorMsg = string.Empty;
        loginTaskErrorMsg = string.Empty;
        _errRspCode = -1;
        autoReloginTimer = 0.0f;
        _errorType = LoginErrorType._None;
        errorCloseTimer = errorCloseTime;
    }

    /// <summary>
    /// The order sets priority: the cheat code, then the force-quit list, then the relogin list,
    /// else return to the first menu. Update calls this only while the type is _None, so there the
    /// first result stays; OnIOClientDisconnected calls it directly.
    /// </summary>
    private void _SetErrorType()
    {
        if (_loginState == LoginState.Error)
        {
            if (_errRspCode == -12)
            {
                _errorType = LoginErrorType.Cheat;
            }
            else if (errorRspCodeFaultForceQuit)
            {
                _errorType = LoginErrorType.FaultForceQuit;
            }
            else if (errorRspCodeAllowRelogin)
            {
                _errorType = LoginErrorType.AutoRelogin;
            }
            else
            {
                _errorType = LoginErrorType.ReturnToFirstMenu;
            }
        }
    }

    /// <summary>
    /// A reconnect turns an Error back into NoLogin, so login restarts on the next Update; Cheat
    /// and FaultForceQuit errors stay in Error, and other states are left as they are.
    /// </summary>
    private void OnIOClientConnected()
    {
        _connected = true;
        if (_loginState == LoginState.Error)
        {
            if (_errorType == LoginErrorType.Cheat || _errorType == LoginErrorType.FaultForceQuit)
            {
                return; // 作弊无法重连
            }
        }
        _ResetLoginState();
    }

    private void OnIOClientDisconnected()
    {
        _connected = false;
        // Losing the socket while logging in or logged in becomes error -5 and is typed at once;
        // from other states only the flag changes, and the pending acks and request queue are
        // dropped in every case.
        if (_loginState == LoginState.OK || _loginState == LoginState.Logining)
        {
            _loginState = LoginState.Error;
            _errRspCode = -5;
            _SetErrorType();
        }
        _ioClient.ClearReqAck(clearReqQueue: true);
    }

    /// <summary>
    /// Runs the caller's hook before the user logout call when the socket client raises
    /// onBeforQuitClose.
    /// </summary>
    private void OnBeforeQuitClose()
    {
        if (onBeforeQuitClose != null)
        {
            onBeforeQuitClose();
        }
        UserAPI.LogOut();
    }

    private void OnPingTimeout()
    {
    }

    /// <summary>
    /// Each frame it advances the login tasks and then checks the error sources in a fixed order:
    /// RT manager, AN manager, network time, client error, login task. A later source overwrites
    /// the message, each adding its own suffix. The first three sources also overwrite the code;
    /// client and task errors keep the code their setter stored.
    /// </summary>
    void Update ()
    {
        if (_loginState == LoginState.Init)
        {
            return;
        }

        _loginTaskList.OnUpdate();

        if (_rtReqMgr.rspError || _anReqMgr.rspError || CibaNetworkTime.isStateError || clientError || loginTaskError)
        {
            if (_rtReqMgr.rspError)
            {
                _errorMsg = _rtReqMgr.errorMsg + "-9901";
                _errRspCode = _rtReqMgr.rspCode;
            }
            if (_anReqMgr.rspError)
            {
                _errorMsg = _anReqMgr.errorMsg + "-9902";
                _errRspCode = _anReqMgr.rspCode;
            }
            if (CibaNetworkTime.isStateError)
            {
                _errorMsg = CibaNetworkTime.errorMsg + "-9903";
                _errRspCode = CibaNetworkTime.errorRspCode;
            }
            if (clientError)
            {
                _errorMsg = clientErrorMsg + "-9904";
            }
            if (loginTaskError)
            {
                _errorMsg = loginTaskErrorMsg + "-9905";
            }

            // The countdown runs only while an error persists and stops at -1; at 60 fps the 8
            // seconds run out after about 480 frames.
            errorCloseTimer -= Time.unscaledDeltaTime;
            if (errorCloseTimer < -1.0f)
            {
                errorCloseTimer = -1.0f;
            }

            _loginState = LoginState.Error;

            if (_errorType == LoginErrorType._None)
            {
                _SetErrorType();
            }

            // Only Cheat and FaultForceQuit close the socket, and only while it is connected; the
            // timer is then set to 0, so while the error lasts and the socket reconnects, the next
            // close comes on the following error frame.
            if (_ioClient.isConnetOK)
            {
                // 1.8.9b4 后续IOClient有关关闭客户端的处理，事件都要调用GameClient里的方法统一做处理
                if (_errorType == LoginErrorType.Cheat || _errorType == LoginErrorType.FaultForceQuit)
                {
                    if (errorCloseTimer <= 0.0f)
                    {
                        _ioClient.Close();
                        errorCloseTimer = 0.0f;
                    }
                }
            }
        }

        // NoLogin waits here for the connected flag; _Login switches to Logining, so each attempt
        // starts once.
        if (_loginState == LoginState.NoLogin)
        {
            if (_connected)
            {
                _Login();
            }
        }

        // Example: at 60 fps about 300 error frames pass before the 5 seconds are exceeded and
        // _ResetLoginState returns to NoLogin, which also resets this timer.
        if (_loginState == LoginState.Error && _errorType == LoginErrorType.AutoRelogin)
        {
            autoReloginTimer += Time.unscaledDeltaTime;
            if (autoReloginTimer > autoReloginTime)
            {
                _ResetLoginState();
            }
        }
    }

    private void _ResetLoginState()
    {
        if (_loginState == LoginState.Error)
        {
            _loginState = LoginState.NoLogin;
            _ResetAllModule();
        }
    }

    private void _Login()
    {
        // Only NoLogin with a live socket goes on, so repeated calls start one login at a time.
        if (_loginState != LoginState.NoLogin || !_connected)
        {
            return;
        }

        _loginState = LoginState.Logining;
        _loginTaskList.Clear();

        if (dataUser == null)
        {
            dataUser = DataUser.Load();
        }

        // A stored user without an id cannot log in: the first loading scene loads, the user data
        // is dropped, and the state returns to Init, so nothing runs until Login is called again.
        if (dataUser.id == string.Empty)
        {
            SceneManager.LoadScene("VSFirstLoading");
            _instance._loginState = LoginState.Init;
            _instance._errRspCode = -1;
            dataUser = null;
            return;
        }

        // Tasks are queued in order: user login, network time, then each data pull task, each of
        // which is passed to onDataPulling before it is queued.
        _loginTaskList.AddTask(UserAPI.Login_Task());
        _loginTaskList.AddTask(CibaNetworkTime.InitTask());

        var initTasks = DataAPI.InitTask_Pull();
        for (int i = 0; i < initTasks.Length; ++i)
        {
            if (onDataPulling != null)
            {
                onDataPulling(initTasks[i]);
            }
            _loginTaskList.AddTask(initTasks[i]);
        }

        // Success sets OK only if no client error arose, network time is in its OK state, and both
        // callbacks return true. A false return or an exception becomes client error -9. Otherwise
        // the state stays Logining, and Update picks up any pending error.
        _loginTaskList.SetFinish(() =>
        {
            CibaLog.Debug("GameClient.Login: loginTaskList finish succ: nickName=" + dataUser.nickName);
            if (!clientError && CibaNetworkTime.isStateOK)
            {
                try
                {
                    if (onDataLoaded != null && !onDataLoaded(dataUser.id))
                    {
                        _instance.clientError = true;
                        _instance._errRspCode = -9;
                        _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
                        return;
                    }
                    if (onGameRecalc != null && !onGameRecalc(dataUser.id))
                    {
                        _instance.clientError = true;
                        _instance._errRspCode = -9;
                        _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
                        return;
                    }

                    _loginState = LoginState.OK;
                }
                catch(Exception ex)
                {
                    CibaLog.Error("GameClient.Login: loginTaskList fail:", ex.StackTrace);
                    _instance.clientError = true;
                    _instance._errRspCode = -9;
                    _instance.clientErrorMsg = RspCode.GetMsg(_instance._errRspCode);
                }
            }
        }, (request) =>
        {
            CibaLog.Info("GameClient.Login loginTaskList fail: request: " + request.ToString());
            loginTaskError = true;
            _errRspCode = request.rspCode;
            loginTaskErrorMsg = RspCode.GetMsg(request.rspCode);
        });
    }


    //=========================================================================
    //=========================================================================
    // 发出去的请求中包含的 “客户端信息”
    //=========================================================================
    public static JSONObject GenReqJsonWithoutId()
    {
        // Every payload starts with the fixed "v" field. GenReqJson adds id when a non-empty one
        // is stored, and token whenever user data exists. GenReqJsonWithoutToken adds only the id.
        JSONObject requestData = new JSONObject();
        requestData.AddField("v", "1.7.2b5");
        return requestData;
    }

    public static JSONObject GenReqJson()
    {
        JSONObject requestData = GenReqJsonWithoutId();

        if (dataUser != null && dataUser.id != string.Empty)
        {
            requestData.AddField("id", dataUser.id);
        }

        if (dataUser != null)
        {
            requestData.AddField("token", dataUser.token);
        }
        return requestData;
    }

    public static JSONObject GenReqJsonWithoutToken()
    {
        JSONObject requestData = GenReqJsonWithoutId();
        if (dataUser != null && dataUser.id != string.Empty)
        {
            requestData.AddField("id", dataUser.id);
        }
        return requestData;
    }
}
