/*
 * Shows full-screen blocking panels during network requests and login trouble. The static methods
 * pass each call to the one instance set in Awake, and do nothing while there is none. The
 * per-request methods show a block and register success and failure callbacks on the request, so
 * the block hides when the response arrives. Update reads GameClient's static login and connection
 * state every frame and picks the connecting, logining, waiting or error panel. For cheat errors
 * it shows the cheater warning instead, and for the two forced-quit error types it counts down and
 * quits the app.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenBlockController : MonoBehaviour
{
    /// <summary>
    /// Set by the latest Awake; the static Show and Clear methods do nothing while it is null.
    /// </summary>
    public static FullScreenBlockController instance;
    public AlviTec.CibaFullScreenBlock logining;
    public AlviTec.CibaFullScreenBlock connecting;
    public AlviTec.CibaFullScreenBlock rspWaiting;
    public AlviTec.CibaFullScreenBlock error;
    public AlviTec.CibaFullScreenBlock inputBlock;
    public AlviTec.CibaFullScreenBlockDelay rspWaitingDelay;
    public AlviTec.CibaFullScreenBlockDelay blackMask;
    public AlviTec.CibaFullScreenBlock cheaterWarning;
    public Text errorMsg;
    public Button buttonQuit;
    public bool showGameClientState = true;

    /// <summary>
    /// Unscaled seconds before Update quits on a FaultForceQuit error; it is reset to 5 after
    /// firing, and cheatQuitTimer works the same way for Cheat errors with 15.
    /// </summary>
    private float faultQuitTimer = 5.0f;
    private float cheatQuitTimer = 15.0f;

    public static void ShowCommonRspWaitingScreen(WelveNo.CibaRequest r, bool hard = false,
        float fadeTime = -1, float delayTime = -1)
    {
        if (instance != null)
        {
            instance.ShowCommonRspWaiting(r, hard, fadeTime, delayTime);
        }
    }

    public static void ShowBlackMaskScreen(WelveNo.CibaRequest r, float alpha = 1.0f, bool hard = false,
        float fadeTime = -1, float delayTime = -1)
    {
        if (instance != null)
        {
            instance.ShowBlackMask(r, alpha, hard, fadeTime, delayTime);
        }
    }


    public static void ShowInputBlockRspWaitingScreen(WelveNo.CibaRequest r)
    {
        if (instance != null)
        {
            instance.ShowInputBlockRspWaiting(r);
        }
    }

    public static void ShowCheaterWarning()
    {
        if (instance != null && instance.cheaterWarning != null)
        {
            instance.cheaterWarning.Show();
        }
    }

    public static void Clear()
    {
        if (instance != null)
        {
            instance.Clear_();
        }
    }

    public void Awake()
    {
        instance = this;
		// The quit button goes back to the first loading scene and does not close the application.
		if (buttonQuit != null) buttonQuit.onClick.AddListener(OnClickQuit);
    }

    public void ShowCommonRspWaiting(WelveNo.CibaRequest r, bool hard,
        float fadeTime = -1, float delayTime = -1)
    {
        // Only Init and OK get this overlay; in NoLogin, Logining and Error the panels chosen by
        // Update cover the screen.
        if (GameClient.loginState != LoginState.OK && GameClient.loginState != LoginState.Init)
        {
            return;
        }
        // Only one overlay at a time: a second request made while it is shown registers no
        // callbacks, so the first request's response hides it even if the second is still pending.
        if (rspWaitingDelay.shown)
        {
            return;
        }
        rspWaitingDelay.Show(1.0f, hard, fadeTime, delayTime);
        // It hides with zero delay on success or failure, and reuses hard and fadeTime so the hide
        // matches the show.
        r.AddRspSucc((a) => { rspWaitingDelay.Hide(hard, fadeTime, 0.0f); });
        r.AddRspFail((a) => { rspWaitingDelay.Hide(hard, fadeTime, 0.0f); });
    }

    /// <summary>
    /// Unlike ShowCommonRspWaiting, this ignores login state and hides with the block's default
    /// settings on either outcome.
    /// </summary>
    public void ShowInputBlockRspWaiting(WelveNo.CibaRequest r)
    {
        if (inputBlock.shown)
        {
            return;
        }
        inputBlock.Show();
        r.AddRspSucc((a) => { inputBlock.Hide(); });
        r.AddRspFail((a) => { inputBlock.Hide(); });
    }

    public void ShowBlackMask(WelveNo.CibaRequest r, float alpha = 1.0f, bool hard = false,
        float fadeTime = -1, float delayTime = -1)
    {
        if (blackMask.shown)
        {
            return;
        }
        blackMask.Show(alpha, hard, fadeTime, delayTime);
        r.AddRspSucc((a) => { blackMask.Hide(hard, fadeTime, 0.0f); });
        r.AddRspFail((a) => { blackMask.Hide(hard, fadeTime, 0.0f); });
    }

    /// <summary>
    /// Hides the three request-driven overlays at once, with hard set and fade and delay at -1, and
    /// leaves the state-driven panels to Update; GameClient._ResetAllModule reaches it through the
    /// static Clear.
    /// </summary>
    public void Clear_()
    {
        inputBlock.Hide();
        rspWaitingDelay.Hide(true, -1.0f, -1.0f);
        blackMask.Hide(true, -1.0f, -1.0f);
    }

    void Update()
    {
        if (showGameClientState)
        {
            // The error check comes first, so a disconnect that produced an error shows the error
            // panel and not the connecting panel.
            if (GameClient.loginState == LoginState.Error)
            {
                logining.Hide();
                connecting.Hide();
                rspWaiting.Hide();
                if (GameClient.errorType == LoginErrorType.Cheat)
                {
                    cheaterWarning.Show();
                }
                else
                {
                    error.Show();
                    if (errorMsg != null)
                    {
                        errorMsg.text = GameClient.errorMsg;
                    }
                    if (buttonQuit != null)
                    {
                        // The quit button shows only for ReturnToFirstMenu; AutoRelogin and the
                        // forced-quit types are followed by an automatic relogin or quit instead.
                        buttonQuit.gameObject.SetActive(
                            GameClient.errorType == LoginErrorType.ReturnToFirstMenu);
                    }
                }
                // Unscaled time keeps this countdown running while Time.timeScale is 0, which
                // NetProblemGameStop sets when its panel shows; at 60 fps the 5 seconds run out
                // after about 300 frames.
                if (GameClient.errorType == LoginErrorType.FaultForceQuit)
                {
                    faultQuitTimer -= Time.unscaledDeltaTime;
                    if (faultQuitTimer < 0.0f)
                    {
                        faultQuitTimer = 5.0f;
                        Application.Quit();
                    }
                }
                else if (GameClient.errorType == LoginErrorType.Cheat)
                {
                    cheatQuitTimer -= Time.unscaledDeltaTime;
                    if (cheatQuitTimer < 0.0f)
                    {
                        cheatQuitTimer = 15.0f;
                        Application.Quit();
                    }
                }
            }
            else if (!GameClient.isConnectionOK || GameClient.loginState == LoginState.NoLogin)
            {
                logining.Hide();
                error.Hide();
                rspWaiting.Hide();
                connecting.Show();
                if (errorMsg != null)
                {
                    errorMsg.text = string.Empty;
                }
            }
            else if (GameClient.loginState == LoginState.Logining)
            {
                rspWaiting.Hide();
                error.Hide();
                connecting.Hide();
                logining.Show();
                if (errorMsg != null)
                {
                    errorMsg.text = string.Empty;
                }
            }
            else if (GameClient.loginState == LoginState.OK)
            {
                logining.Hide();
                error.Hide();
                connecting.Hide();
                // In the OK state the rspWaiting panel follows the AN request manager's busy flag
                // every frame, apart from the per-request rspWaitingDelay overlay.
                if (GameClient.ANRequestManager.inBusy)
                {
                    rspWaiting.Show();
                }
                else
                {
                    rspWaiting.Hide();
                }
                if (errorMsg != null)
                {
                    errorMsg.text = string.Empty;
                }
            }
        }
    }

	private void OnClickQuit()
	{
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1.0f);
		VSAudioPlayer.ResetBGM();
		ScreenLoading.Load("VSFirstLoading");
	}
}
