/*
 * Runs the startup screen. A coroutine started by Unity connects to the server, checks the
 * version, downloads updatable resources, sets up asset bundles, resources, config and Lua, and
 * starts the shop. It then loads the VSLobby scene in the background and finally handles user
 * choice and login. Static flags let a re-entered scene skip the one-time steps, so only
 * connection, version check, shop start, scene load and login repeat. The coroutine reports
 * through the progress and state fields, which Update draws as the progress bar each frame. The
 * login buttons only change state, and the coroutine waits for that change before logging in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using AlviTec;
using DG.Tweening;
using CibaLua;
using CibaFramework;
using WelveNo;
using EmojiText.Taurus;

public class VSFirstLoading : MonoBehaviour
{
    public UnityEngine.UI.Text textDoNotQuitTips;
    public UnityEngine.UI.Image imageProgressBar;
    public UnityEngine.UI.Text textProgress;
    public GameObject    goProgressBar;
    public UnityEngine.UI.Text textState;

    public GameObject userLoginPanel;
    public CibaNetButton buttonGuestEnter;
    public UnityEngine.UI.Button buttonSignIn;
    public UnityEngine.UI.Button buttonNewRegister;

    /// <summary>
    /// Phase of startup. Update picks how to draw the bar from it, and the login loop waits for it
    /// to reach UserLogin.
    /// </summary>
    enum State
    {
        GameStart,
        UserSelect,
        UserLogin,
        OK,
    }

    /// <summary>
    /// >=0时progress有效
    /// </summary>
    float           progress;
    /// <summary>
    /// Pending VSLobby scene load. It is kept so activation can be allowed only after login
    /// succeeds.
    /// </summary>
    AsyncOperation  m_Async;
    State           state;
    /// <summary>
    /// Set true by every failed step just before the coroutine ends.
    /// </summary>
    bool            isGameStartError = false;
    /// <summary>
    /// These are static so they outlive this component. gameDataInit skips resource, config and Lua
    /// setup, firstInit skips audio, localization and app config setup, and gameInitAndLoginOK is
    /// set once login succeeds.
    /// </summary>
    public static bool gameDataInit = false;
    public static bool firstInit = false;
    public static bool gameInitAndLoginOK = false;

    /// <summary>
    /// Set by the socket error event so the connection wait can stop early.
    /// </summary>
    bool _connectError;

    /// <summary>
    /// Hooks up the login buttons and sets global options before Start runs. The login panel, state
    /// text and do-not-quit tip start hidden.
    /// </summary>
    void Awake()
    {
        buttonGuestEnter.AddListener(OnClickGuestEnter);
        buttonSignIn.onClick.AddListener(OnClickSignIn);
        buttonNewRegister.onClick.AddListener(OnClickNewRegister);

        CibaFile.encryption         = true;
        CibaSavingFile.saveEncryption = true;
        CibaLog.level               = CibaLogLevel.Warning; // 必须设置发布版本输出Error不输出Debug
        Screen.sleepTimeout         = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 30;

        userLoginPanel.gameObject.SetActive(false);
        textState.text              = string.Empty;
        textDoNotQuitTips.gameObject.SetActive(false);
    }

    void OnSocketError()
    {
        _connectError = true;
    }

    IEnumerator Start()
    {
        // Animated suffix for waiting messages. Each wait picks an index from 0 to 2 based on
        // elapsed time or a counter.
        string[] dots = new string[]{ ".", "..", "..." };

        state               = State.GameStart;
        isGameStartError    = false;

        Time.timeScale      = 1;
        // -1 hides the bar until a step with measurable progress sets a value.
        progress            = -1;

        GameClient.Init(VSWorldData.OnDataPulling, Common.OnDataLoaded, null, VSWorldData.OnHeart);
        CibaErrorCatch.logSendAPI      = HelperAPI.Bug;
        CibaTPProtector.Init<GameTPProtector>();
        VSWorldData.Init();
        LobbyPageManager.ClearHistory();

        // Only the first run sets up options, audio, localization and the channel app config. A
        // later scene jump only restarts the music.
        if (!firstInit)
        {
            Common.InitOption();
            AlviTecSoundPlayer.Init(typeof(VSAudio), VSAudio.None, "GlobalObject/AlviTecSoundPlayer")
                .SetUISound((int)AlviTecSoundPlayer.UISoundType.ButtonClick, VSAudio.UIButtonClick)
                .SetUISound((int)AlviTecSoundPlayer.UISoundType.ButtonClick2, VSAudio.UIButtonClick)
                .SetUISound((int)AlviTecSoundPlayer.UISoundType.ButtonClick3, VSAudio.UIButtonClick)
                .SetUISound((int)AlviTecSoundPlayer.UISoundType.ButtonClickBack, VSAudio.UIButtonClick)
                .SetUISound((int)AlviTecSoundPlayer.UISoundType.Error, VSAudio.UIError);
            VSAudioPlayer.Init();
            VSAudioPlayer.PlayBGM(5, true);

            AppFacade.Init();

            CibaLocalization.InitEnv(new string[] { "Story", "Shop" }, "BadWord", "Data/Lang", UnityEngine.SystemLanguage.ChineseSimplified);
            CibaLocalization.LoadFromResources();
            yield return null;

            CibaAppTool.InitChlCfg();
            string chlAppCfgURL = CibaServerINI.instance.Get("ChlAppCfg.URL", string.Empty);
            // Waits for the channel app config to load from the URL read from the server INI, with
            // string.Empty passed as the fallback.
            yield return StartCoroutine(CibaAppTool.cfg.LoadAppConfigFromNet(chlAppCfgURL));
            CibaAppTool.AnalyticsInit();
            CibaAppTool.InitSystemUtils();

            yield return null;
            textDoNotQuitTips.text = CibaLocalization.Get("InitUI", "DoNotQuit");
            firstInit = true;
            CibaLog.Debug2("#BasicFirstInit# OK", null);
        }
        else
        {//非直接启动，而是场景跳转
            VSAudioPlayer.PlayBGM(5, true);
        }

        // Connection wait. It ends on success, or fails on a socket error or after more than 10
        // seconds of unscaled time.
        if (!GameClient.isConnectionOK)
        {
            textState.text = CibaLocalization.Get("InitState", "Connecting");

            _connectError   = false;
            progress        = -1; // 因为进度条表现到90%后卡住，所以不再进度表示
            // The handler is removed on both the failure and the success path, so it never stays
            // attached after this wait.
            GameClient.IOClient.onError   += OnSocketError;

            float connectTimer = 0;
            while (!GameClient.isConnectionOK)
            {
                if (_connectError || connectTimer > 10)
                {
                    textState.text = CibaLocalization.Get("InitError", "Connecting");
                    isGameStartError = true;
                    GameClient.IOClient.onError   -= OnSocketError;
                    yield break;
                }
                // Example: connectTimer 0.7 gives (int)(0.7 / 0.333) = 2, so three dots. The
                // suffix changes about three times a second.
                textState.text      = CibaLocalization.Get("InitState", "Connecting") + dots[(int)(connectTimer / 0.333f) % 3];
                connectTimer        += Time.unscaledDeltaTime;
                yield return null;
            }

            GameClient.IOClient.onError   -= OnSocketError;
            CibaLog.Debug2("#ServerConnect# OK", null);
        }

        textState.text  = CibaLocalization.Get("InitState", "VersionCheck");

        _connectError   = false;
        progress        = -1; // 因为进度条表现到90%后卡住，所以不再进度表示

        float reqTimer          = 0;
        // The version request gets the same 10-second limit. A response that arrives but fails
        // shows its code's message in red.
        WelveNo.CibaRequest  request    = HelperAPI.Verison();
        while (!request.isRsp)
        {
            if (reqTimer > 10)
            {
                textState.text = CibaLocalization.Get("InitError", "VersionCheck");
                isGameStartError = true;
                yield break;
            }

            textState.text  = CibaLocalization.Get("InitState", "VersionCheck") + dots[(int)(reqTimer / 0.333f) % 3];
            reqTimer        += Time.unscaledDeltaTime;
            yield return null;
        }

        if (request.isRspFailOrError)
        {
            textState.text   = "<color=#FF0000FF>" + RspCode.GetMsg(request.rspCode) + "</color>";
            isGameStartError = true;
            yield break;
        }
        CibaLog.Debug2("#VersionCheck# OK", null);

        // Start of the progress range for the next step. It stays 0 when gameDataInit skips the
        // block, so the shop and scene steps start at 0.05 and 0.1 instead of 0.4 and 0.45.
        float progressBase = 0;
        if (!gameDataInit)
        {
            //URInit
            progress        = -1; // 因为进度条表现到90%后卡住，所以不再进度表示
            textState.text  = string.Empty;
            // Polls the updatable-resource updater until it is done or reports an error.
            var abDownloadMgr = AppFacade.instance.AddManager<CibaURFileUpdater>("URFileUpdater");
            CibaURFileUpdateWait upWait     = abDownloadMgr.InitAsync();
            while (!upWait.isDone && !upWait.isError)
            {
                // The index-file states report their own progress. FilterAndSortData is scaled
                // into 0 to 0.1, and any other state shows a full bar.
                if (upWait.state == CibaURFileUpdateWait.State.CheckRemoteIndexFile || upWait.state == CibaURFileUpdateWait.State.DownloadLocalIndexFile)
                {
                    if (!textDoNotQuitTips.gameObject.activeSelf)
                    {
                        textDoNotQuitTips.gameObject.SetActive(true);
                    }
                    progress        = upWait.progress;
                    textState.text  = CibaLocalization.Get("InitState", "URUpdate_" + upWait.state) + " " + upWait.textProgress;
                }
                else if (upWait.state == CibaURFileUpdateWait.State.FilterAndSortData)
                {
                    progress        = upWait.progress * 0.1f;
                    // The dots follow the updater's counter instead of time. For example, current
                    // 13 gives 13 / 6 = 2, so three dots.
                    textState.text  = CibaLocalization.Get("InitState", "URUpdate_" + upWait.state) + dots[(upWait.current / 6) % 3];
                }
                else
                {
                    progress        = 1;
                    textState.text  = CibaLocalization.Get("InitState", "URUpdate_" + upWait.state) + dots[(upWait.current / 6) % 3];
                }

                // The do-not-quit tip is shown only while files are being checked or downloaded.
                if (upWait.state == CibaURFileUpdateWait.State.CheckRemoteIndexFile
                    || upWait.state == CibaURFileUpdateWait.State.DownloadLocalIndexFile
                    || upWait.state == CibaURFileUpdateWait.State.DownloadFiles)
                {
                    if (!textDoNotQuitTips.gameObject.activeSelf)
                    {
                        textDoNotQuitTips.gameObject.SetActive(true);
                    }
                }
                else if (textDoNotQuitTips.gameObject.activeSelf)
                {
                    textDoNotQuitTips.gameObject.SetActive(false);
                }
                yield return null;
            }

            // The loop also exits on error, so success has to be checked here.
            if (upWait.isError)
            {
                textState.text   = CibaLocalization.Get("InitError", "URUpdate");
                isGameStartError = true;
                CibaLog.Error("FirstLoad.CibaAssetBundleManager error: " + upWait.messsage);
                yield break;
            }
            // After a successful update, GameClient keeps an MD5 of the updatable resource index
            // and the updater's data time.
            GameClient.urListMD5    = CibaSecurity.MD5File(CibaURConfig.updatableResourceIndexPath, false);
            GameClient.urdataTime   = abDownloadMgr.urdataTime;
            textDoNotQuitTips.gameObject.SetActive(false);
            CibaLog.Debug2("#URDownload# OK,urListMD5=" + GameClient.urListMD5, null);

            //ABInit

            progressBase    = 0.1f;
            textState.text  = CibaLocalization.Get("InitState", "LoadAssetBundle");
            var abMgr       = AppFacade.instance.AddManager<CibaAssetBundleManager>("AssetBundleManager");
            // The asset bundle load fills 0.1 to 0.3. For example, abWait.progress 0.5 gives 0.1 +
            // 0.1 = 0.2.
            CibaAsyncResourceWait     abWait          = abMgr.InitAsync();
            progress        = 0;
            while (!abWait.isDone && !abWait.isError)
            {
                textState.text  = CibaLocalization.Get("InitState", "LoadAssetBundle") + " " + abWait.textProgress;
                progress        = progressBase + abWait.progress * 0.2f;
                yield return null;
            }

            if (abWait.isError)
            {
                textState.text   = CibaLocalization.Get("InitError", "LoadAssetBundle");
                isGameStartError = true;
                CibaLog.Error("FirstLoad.CibaAssetBundleManager error: " + abWait.messsage);
                yield break;
            }
            CibaLog.Debug2("#LoadAssetBundle# OK", null);

            //ResourceManager

            progressBase    += 0.2f;
            textState.text  = CibaLocalization.Get("InitState", "GameInit");
            var resMgr = AppFacade.instance.AddManager<CibaResourceManager_Updatable>("ResourceManager");
            ConfigInlineIcon.Init();
            CibaLocalization.SetInlineIconConfig(ConfigInlineIcon._);

            // The language bundle feeds both localization and VSDialog. A null bundle or a failed
            // dialog load ends startup.
            var langAB = CibaLocalization.LoadFromURAssetBundle();
            if (langAB == null)
            {
                textState.text   = CibaLocalization.Get("InitError", "GameInit");
                isGameStartError = true;
                CibaLog.Error("FirstLoad.CibaLocalization.LoadFromURAssetBundle error");
                yield break;
            }

            if (!VSDialog.Load(langAB))
            {
                textState.text   = CibaLocalization.Get("InitError", "GameInit");
                isGameStartError = true;
                CibaLog.Error("FirstLoad.VSDialog.Load error");
                yield break;
            }

            // The bundle is unloaded by hand once both loaders have been given it.
            resMgr.UnloadAssetBundleManual(langAB);

            yield return null;

            CibaLog.Debug2("#ResManager# OK", null);

            //ConfigManager
            progressBase    += 0.05f;
            progress        = progressBase;
            // Waits for the basic config to load, then checks the configLoaded flag, since the
            // wait itself reports no failure.
            yield return Common.InitBasicConfig(this);
            if (!Common.configLoaded)
            {
                textState.text   = CibaLocalization.Get("InitError", "GameInit");
                isGameStartError = true;
                CibaLog.Error("FirstLoad.Common.InitBasicConfig error");
                yield break;
            }
            CibaLog.Debug2("#InitConfig# OK", null);

            CibaTPProtector.StartVerifyLoop();

            EmojiText.Taurus.InlineManager.Init();

            // The UI view manager is added before the Lua manager. Lua then runs Main/Main and
            // calls its Main function.
            AppFacade.instance.AddManager<CibaFramework.CibaLuaUIViewManager>("UIViewManager");
            var luaMgr  = AppFacade.instance.AddManager<CibaLua.CibaLuaManager>("LuaManager");
            luaMgr.InitStart();
            luaMgr.DoFile("Main/Main");
            luaMgr.Call("Main");

            // Set only after every step above has succeeded, so a failure repeats the whole block
            // on the next run.
            gameDataInit = true;
        }

        //ShopInit

        textState.text  = CibaLocalization.Get("InitState", "GameInit");
        progressBase    += 0.05f;
        progress        = progressBase;

        if (!ShopMain.InitIAPAndAds())
        {
            textState.text   = CibaLocalization.Get("InitError", "GameInit");
            isGameStartError = true;
            CibaLog.Error("FirstLoad.ShopMain.InitIAPAndAds error");
            yield break;
        }
        CibaLog.Debug2("#InitIAPAndAds# OK", null);

        yield return null;
        Common.InitScene(GameState.Loading);
        CibaLog.Debug2("#InitScene# OK", null);

        //LoadScene

        progressBase    += 0.05f;
        progress        = progressBase;
        // With allowSceneActivation false, Unity stops a load's progress at 0.9 and isDone stays
        // false. So the loop leaves at 0.9, and p stretches 0 to 0.9 over the rest of the bar.
        // Example: progressBase 0.45 and load progress 0.45 give p = 0.5, so progress = 0.45 + 0.5
        // × 0.55 = 0.725.
        m_Async = SceneManager.LoadSceneAsync("VSLobby");
        m_Async.allowSceneActivation = false;
        while (!m_Async.isDone)
        {
            float p = 0;
            p = Mathf.Clamp01(m_Async.progress / 0.9f);
            progress = progressBase + p * (1-progressBase);

            if (m_Async.progress >= 0.9f)
            {
                break;
            }

            yield return null;
        }

        CibaLog.Debug2("#LoadScene# OK", null);

        yield return null;

        // Repeats only when login fails with a user error. Then the local user is deleted and the
        // user chooses again.
        while (true)
        {
            state = State.UserSelect;

            GameClient.autoReloginAllowRspCode = new int[0]; // ineffective area
            GameClient.autoReloginTime = 5;
            // Loads the saved user id. An empty id means no user is saved yet.
            GameClient.LoadLocalUserId();

            textState.text = string.Empty;
            progress = -1;

            // With no user, the panel fades in over 0.2 s and only becomes interactable after the
            // fade, so clicks during the fade are ignored.
            if (GameClient.dataUser.id == string.Empty)
            {
                // No User
                CibaLog.Debug("id is null, New Guest");

                userLoginPanel.SetActive(true);
                userLoginPanel.GetComponent<CanvasGroup>().alpha = 0.0f;
                userLoginPanel.GetComponent<CanvasGroup>().interactable = false;
                userLoginPanel.GetComponent<CanvasGroup>().DOFade(1.0f, 0.2f).SetUpdate(true);
                yield return new WaitForSecondsRealtime(0.2f);
                userLoginPanel.GetComponent<CanvasGroup>().interactable = true;
            }
            else
            {
                // A saved user skips the panel and goes straight to login.
                state = State.UserLogin;
            }

            // A successful guest request or a register or sign-in dialog closed with OK sets this
            // state.
            yield return new WaitUntil(() => state == State.UserLogin);
            CibaLog.Debug2("#UserSelect# OK", null);
            userLoginPanel.SetActive(false);

            textState.text = CibaLocalization.Get("InitState", "UserLogin");;
            // Setting progress to 0 in the UserLogin state makes Update show the bar again.
            progress = 0;

            GameClient.Login();

            while (true)
            {
                progress = Mathf.Clamp01(GameClient.loginProgress);

                if (GameClient.isLoginOK)
                {
                    // Allowing activation lets the waiting VSLobby load finish and switch scenes.
                    // State OK makes Update draw a full bar.
                    m_Async.allowSceneActivation    = true;
                    state                           = State.OK;
                    gameInitAndLoginOK              = true;
                    yield break;
                }
                if (GameClient.isLoginError)
                {
                    textState.text = "<color=#FF0000FF>" + GameClient.errorMsg + "</color>";
                    // After a user error, the red message stays for 3 real seconds. The local user
                    // data is then deleted before going back to user choice. Any other error ends
                    // startup.
                    if (RspCode.IsUserError(GameClient.errorRspCode))
                    {
                        yield return new WaitForSecondsRealtime(3);
                        GameClient.dataUser.DeleteLocalData();
                        break;
                    }
                    else
                    {
                        isGameStartError        = true;
                        yield break;
                    }
                }
                yield return null;
            }
        }
    }

    /// <summary>
    /// Draws progress each frame. In GameStart and UserLogin, a negative value hides the bar, and
    /// otherwise it sets the fill and a whole-number percent (0.5 shows 50%). OK shows a full bar,
    /// and UserSelect hides it.
    /// </summary>
    void Update()
    {
        if(state == State.GameStart || state == State.UserLogin)
        {
            if (progress >= 0)
            {
                imageProgressBar.fillAmount = progress;
                textProgress.text = (progress * 100).ToString("f0") + "%";
                if (!goProgressBar.activeSelf)
                {
                    goProgressBar.SetActive(true);
                }
            }
            else
            {
                imageProgressBar.fillAmount = 0;
                textProgress.text = string.Empty;
                if (goProgressBar.activeSelf)
                {
                    goProgressBar.SetActive(false);
                }
            }
        }
        else if(state == State.OK)
        {
            imageProgressBar.fillAmount = 1;
            textProgress.text = "100%";
            if (!goProgressBar.activeSelf)
            {
                goProgressBar.SetActive(true);
            }
        }
        else
        {
            imageProgressBar.fillAmount = 0;
            textProgress.text = string.Empty;
            if (goProgressBar.activeSelf)
            {
                goProgressBar.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Asks the server for a new guest account. Success moves state to UserLogin, which releases
    /// the wait in Start. Failure shows a server error popup placed from the button's rect.
    /// </summary>
    void OnClickGuestEnter(AlviTec.CibaButton b)
    {
        var nb      = b as WelveNo.CibaNetButton;
        var req     = UserAPI.NewGuest();
        req.AddRspSucc((r) =>
        {
            state    = State.UserLogin;
        });
        req.AddRspFail((r) =>
        {
            Vector2 wp   = CibaPopupWindowHelper.GetPopupWorldPoint(b.transform as RectTransform, new Vector2(0, 1));
            CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("UserErrorMsg", "ServerError"), wp, 3);
        });
        nb.RTRequestMode(req);
        // Input stays blocked while the guest request waits for its response.
        FullScreenBlockController.ShowInputBlockRspWaitingScreen(req);
    }

    /// <summary>
    /// All three buttons are disabled and the panel fades out so no second choice can start. In the
    /// register dialog, an OK exit moves to login, and the callback without an exit code shows the
    /// panel again and re-enables the buttons.
    /// </summary>
    void OnClickNewRegister()
    {
        buttonGuestEnter.GetComponent<UnityEngine.UI.Button>().interactable = false;
        buttonNewRegister.interactable = false;
        buttonSignIn.interactable = false;
        userLoginPanel.GetComponent<CanvasGroup>().alpha = 1.0f;
        userLoginPanel.GetComponent<CanvasGroup>().DOFade(0.0f, 0.2f).SetUpdate(true).OnComplete(() => {
            userLoginPanel.SetActive(false);
        });

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        CibaModalDialogManager.ShowWindow("MessageBoxUserRegister")
            .SetExitCallback(ModalDialogExitCode.OK, (md) => {
                state = State.UserLogin;
            })
            .SetExitCallback((md) => {
                userLoginPanel.SetActive(true);
                userLoginPanel.GetComponent<CanvasGroup>().alpha = 0.0f;
                userLoginPanel.GetComponent<CanvasGroup>().DOFade(1.0f, 0.5f).SetUpdate(true);
                buttonGuestEnter.GetComponent<UnityEngine.UI.Button>().interactable = true;
        buttonNewRegister.interactable = true;
        buttonSignIn.interactable = true;
            }).Get<VSMsgBoxRegister>().Init(true);
    }

    /// <summary>
    /// Works the same way as registering but opens the sign-in dialog. It has no Init call on the
    /// dialog.
    /// </summary>
    void OnClickSignIn()
    {
        buttonGuestEnter.GetComponent<UnityEngine.UI.Button>().interactable = false;
        buttonNewRegister.interactable = false;
        buttonSignIn.interactable = false;
        userLoginPanel.GetComponent<CanvasGroup>().alpha = 1.0f;
        userLoginPanel.GetComponent<CanvasGroup>().DOFade(0.0f, 0.2f).SetUpdate(true).OnComplete(() => {
            userLoginPanel.SetActive(false);
        });

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        CibaModalDialogManager.ShowWindow("MessageBoxUserSignIn")
            .SetExitCallback(ModalDialogExitCode.OK, (md) => {
                state = State.UserLogin;
            })
            .SetExitCallback((md) => {
                userLoginPanel.SetActive(true);
                userLoginPanel.GetComponent<CanvasGroup>().alpha = 0.0f;
                userLoginPanel.GetComponent<CanvasGroup>().DOFade(1.0f, 0.5f).SetUpdate(true);
                buttonGuestEnter.GetComponent<UnityEngine.UI.Button>().interactable = true;
                buttonNewRegister.interactable = true;
                buttonSignIn.interactable = true;
            });
    }
}
