/*
 * Shows a popup for errors, exceptions and, when showWarning is set, warnings. It fades the text
 * out after nine seconds and hides the popup at ten. Each shown report is also passed to
 * logSendAPI unless it repeats the one just before it. Awake falls back to this object and its own
 * Text for any field left unset, and starts with the popup hidden. Every tween is tagged with this
 * component, so a new message kills the pending fade and hide and restarts the timing.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
public class CibaErrorCatch : MonoBehaviour {
    public bool showWarning;
    public GameObject errorTips;
    public Text textErrorMsg;
    public Text textErrorMsgDetail;
    const int charCountLimit = 4000;
    /// <summary>
    /// A static callback set from outside; it receives the type name, the message and the stack
    /// trace. While it is null nothing is sent.
    /// </summary>
    public static System.Action<string, string, string> logSendAPI=null;
    /// <summary>
    /// The full text of the last report, kept so that an immediate repeat is not sent again.
    /// </summary>
    string _lastMsg=string.Empty;
    void Awake()
    {
        if (errorTips == null)
        {
            errorTips = gameObject;
        }
        if (textErrorMsg == null)
        {
            textErrorMsg = GetComponent<Text>();
        }
        // With nothing assigned, both text fields end up pointing at the same Text component.
        if (textErrorMsgDetail == null)
        {
            textErrorMsgDetail = GetComponent<Text>();
        }
        if (textErrorMsg!=null)
        {
            textErrorMsg.text=string.Empty;
        }
        Application.logMessageReceived += HandleLog;
        errorTips.gameObject.SetActive(false);
    }
    void OnEnable()
    {
        Application.logMessageReceived -= HandleLog;
        Application.logMessageReceived += HandleLog;
    }

    void OnDisable()
    {
        if (errorTips != gameObject)
        {
            Application.logMessageReceived -= HandleLog;
        }
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void SendBug(string message, string stackTrace, LogType type)
    {
        string logAll = type.ToString() + ": " + message + "\n" + stackTrace;
        // Only a repeat of the report just before is suppressed: the sequence A, B, A sends all
        // three. _lastMsg is updated even when no callback is set.
        if (logSendAPI != null && _lastMsg !=logAll)
        {
            logSendAPI(type.ToString(),message,stackTrace);
        }
        _lastMsg = logAll;
    }

    void SetUI(string message, string stackTrace, LogType type)
    {
        // Stops the earlier fade and delayed hide without completing them, so each new message
        // gets a full ten-second window.
        DG.Tweening.DOTween.Kill(this, false);

        errorTips.SetActive(true);
        if (textErrorMsg != null)
        {
            string errorInfo = CibaLocalization.GetEmptyIfNull(CibaLocalization.UI, "Default", "BugError");
            // Produces text like "<prefix>:Error,<message>", where the prefix is the localized
            // string from CibaLocalization.
            string text=errorInfo + ":" + type.ToString() + "," + message;
            if (text.Length > charCountLimit)
            {
                text = text.Substring(0, charCountLimit);
            }
            textErrorMsg.text = text;
            if (type == LogType.Error || type == LogType.Exception)
            {
                // Setting the colour also restores full alpha after an earlier DOFade had taken it
                // to zero.
                textErrorMsg.color = Color.red;
            }
            else
            {
                textErrorMsg.color = Color.yellow;
            }
            // Fades the text to zero alpha over one second after a nine-second delay, finishing
            // just as the hide call below runs.
            textErrorMsg.DOFade(0, 1).SetDelay(9).SetUpdate(false).SetId(this);
        }
        DOVirtual.DelayedCall(10, ()=> {
            errorTips.SetActive(false);
            if (textErrorMsg != null)
            {
                textErrorMsg.text = string.Empty;
            }
        }, true).SetUpdate(false).SetId(this);

    }

    void HandleLog(string message, string stackTrace, LogType type)
    {
        if (type == LogType.Error)
        {
            if (stackTrace == null)
            {
                stackTrace = string.Empty;
            }
            // Tags are stripped before the mask test, so mask prefixes match the plain message.
            CibaLog.LogHandleMessageCheck(ref message, ref stackTrace);
            if (!CibaErrorMask.IsMaskError(message))
            {
                SetUI(message, stackTrace, type);
                SendBug(message, stackTrace, type);
            }
        }
        else if (type == LogType.Warning)
        {
            if (stackTrace == null)
            {
                stackTrace = string.Empty;
            }
            CibaLog.LogHandleMessageCheck(ref message, ref stackTrace);
            // Warnings need both no mask match and showWarning to be set.
            if (!CibaErrorMask.IsMaskWarning(message)&&showWarning)
            {
                SetUI(message, stackTrace, type);
                SendBug(message, stackTrace, type);
            }
        }
        else if (type == LogType.Exception )
        {
            if (stackTrace == null)
            {
                stackTrace = string.Empty;
            }
            CibaLog.LogHandleMessageCheck(ref message, ref stackTrace);
            // Exceptions are never masked.
            SetUI(message, stackTrace, type);
            SendBug(message, stackTrace, type);
        }
    }
}
