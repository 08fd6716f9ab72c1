/*
 * Pauses gameplay with an error panel while the client is disconnected or not logged in. Update
 * shows it once the problem has lasted over 0.1 unscaled seconds, saving and zeroing
 * Time.timeScale, and restores both when the problem clears. GameEndErrorCheck makes the same
 * check at once, without the delay, and picks subpanels by error type. Both share errorShown, so
 * only the call that first shows the panel saves the time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetProblemGameStop : MonoBehaviour
{
    private float timer = 0.0f;
    public GameObject panelErrorMain;
    public GameObject panelReloginWaiting;
    public GameObject panelQuit;
    public Button buttonQuit;
    public Text textErrMsg;
    /// <summary>
    /// Captured only when the panel goes from hidden to shown, so a repeat pause never saves the
    /// zero scale.
    /// </summary>
    private float _oldScale = 1.0f;

    public bool errorShown { get; private set; }

    void Awake()
    {
        panelErrorMain.SetActive(false);
        errorShown = false;
        _oldScale = 1.0f;
		if ( buttonQuit != null ) buttonQuit.onClick.AddListener(OnClickQuit);
    }

    void OnClickQuit()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1.0f);
		VSAudioPlayer.ResetBGM();
		ScreenLoading.Load("VSFirstLoading");
    }

    public void GameEndErrorCheck()
    {
        if (_CheckError())
        {
            if (!errorShown)
            {
                _oldScale = Time.timeScale;
                Time.timeScale = 0.0f;
                panelErrorMain.SetActive(true);
                bool quitShow = false;
                bool reloginWaitingShow = false;
                // Only Error states choose a subpanel. While merely disconnected or logging in,
                // both stay hidden; Cheat and FaultForceQuit also show neither, and Cheat
                // additionally raises the cheater warning.
                if (GameClient.loginState == LoginState.Error)
                {
                    if (GameClient.errorType == LoginErrorType.Cheat)
                    {
                        FullScreenBlockController.ShowCheaterWarning();
                    }
                    else if (GameClient.errorType == LoginErrorType.ReturnToFirstMenu)
                    {
                        quitShow = true;
                    }
                    else if (GameClient.errorType == LoginErrorType.AutoRelogin)
                    {
                        reloginWaitingShow = true;
                    }
                }
                panelReloginWaiting.SetActive(reloginWaitingShow);
                panelQuit.SetActive(quitShow);
                errorShown = true;
                if (textErrMsg != null)
                {
                    textErrMsg.text = GameClient.errorMsg;
                }
            }
        }
        else
        {
            if (errorShown)
            {
                Time.timeScale = _oldScale;
                panelErrorMain.SetActive(false);
                errorShown = false;
            }
        }
    }

    bool _CheckError()
    {
        if (!GameClient.isConnectionOK || !GameClient.isLoginOK)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        if (_CheckError())
        {
            timer += Time.unscaledDeltaTime;
        }
        else
        {
            timer = 0.0f;
        }
        // Example: offline frames of 0.02 seconds add up to 0.12 on the sixth frame, which passes
        // 0.1 and shows the panel; one healthy frame resets the timer and hides it.
        if (timer > 0.1f)
        {
            if (!errorShown)
            {
                _oldScale = Time.timeScale;
                Time.timeScale = 0.0f;
                panelErrorMain.SetActive(true);
                // Here a disconnect or a relogin-listed code shows the relogin panel, and any
                // other problem shows the quit panel, whatever the error type.
                bool reloginWaitingShow = (GameClient.errorRspCodeAllowRelogin || !GameClient.isConnectionOK);
                panelReloginWaiting.SetActive(reloginWaitingShow);
                panelQuit.SetActive(!reloginWaitingShow);
                errorShown = true;
                if (textErrMsg != null)
                {
                    textErrMsg.text = GameClient.errorMsg;
                }
            }
        }
        else
        {
            if (errorShown)
            {
                Time.timeScale = _oldScale;
                panelErrorMain.SetActive(false);
                errorShown = false;
            }
        }
    }
}
