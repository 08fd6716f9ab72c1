/*
 * Shows the message of every error, warning and exception through the sibling CibaTextList,
 * with no masking and no stack traces. Plain logs appear only when showLog is set. Update copies
 * the whole rich text into the Text each frame, with no length cap.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CibaTextList))]
class CibaLogUIText : MonoBehaviour
{
    public bool showLog;
    void OnEnable()
    {
        Application.logMessageReceived += HandleLog;
    }


    void OnDisable()
    {
        Application.logMessageReceived -= HandleLog;
    }

    void HandleLog(string message, string stackTrace, LogType type)
    {
        if (type == LogType.Error)
        {
            LogMsg(message, Color.red);
        }
        else if (type == LogType.Warning)
        {
            LogMsg(message, Color.yellow);
        }
        else if (type == LogType.Exception)
        {
            LogMsg(message, Color.red);
        }
        else if (type == LogType.Log)
        {
            if (showLog)
            {
                LogMsg(message, Color.white);
            }
        }
    }

    public void LogMsg(string msg, Color color)
    {
        GetComponent<CibaTextList>().Add(msg, color);
    }
    public void LogMsg(string msg)
    {
        GetComponent<CibaTextList>().Add(msg, Color.red);
    }
    void Update()
    {
        Text uiText = GetComponent<Text>();
        uiText.text = GetComponent<CibaTextList>().ToRichText();
    }
}
