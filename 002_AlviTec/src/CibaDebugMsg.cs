/*
 * Mirrors engine log messages into the sibling CibaTextList, coloured by type, and shows them
 * in a Text on the same object. Errors and warnings that CibaErrorMask matches are dropped.
 * When logFile is set, errors, exceptions and warnings are also appended to error.log under the
 * persistent data path. The handler is subscribed only while the component is enabled. Update
 * rebuilds the displayed text every frame.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using UnityEngine.UI;

[RequireComponent(typeof(CibaTextList))]
class CibaDebugMsg : MonoBehaviour
{
    /// <summary>
    /// When false, _WriteLog returns at once and nothing reaches the file.
    /// </summary>
    public bool logFile;
    const int charCountLimit = 4000;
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
        // Messages starting with this text are dropped entirely, before any type is checked.
        if (message.StartsWith("Your current multi-scene"))
        {
            return;
        }
        if (type == LogType.Error)
        {
            if (!CibaErrorMask.IsMaskError(message))
            {
                // A null stack trace becomes empty so that LogHandleMessageCheck will capture the
                // current stack in its place and strip the rich-text tags.
                if (stackTrace == null)
                {
                    stackTrace = string.Empty;
                }
                CibaLog.LogHandleMessageCheck(ref message, ref stackTrace);
                LogMsg(message, Color.red);
                LogMsg(stackTrace, Color.red);
                _WriteLog(message, stackTrace, type);
            }
        }
        else if (type == LogType.Warning)
        {
            if (!CibaErrorMask.IsMaskWarning(message))
            {
                // Warnings show only the message on screen, with no stack trace line, though the
                // trace still goes to the file.
                LogMsg(message, Color.yellow);
                _WriteLog(message, stackTrace, type);
            }
        }
        else if (type == LogType.Exception)
        {
            if (stackTrace == null)
            {
                stackTrace = string.Empty;
            }
            CibaLog.LogHandleMessageCheck(ref message, ref stackTrace);
            LogMsg(message, Color.red);
            LogMsg(stackTrace, Color.red);
            _WriteLog(message, stackTrace, type);
        }
        else if (type == LogType.Log)
        {
            // Plain logs are shown in white but are never written to the file.
            LogMsg(message, Color.white);
        }
    }

    private void _WriteLog(string message, string stackTrace, LogType type)
    {
        if (!logFile)
        {
            return;
        }
        string path = Application.persistentDataPath + "/error.log";
        try
        {
            // A file over 1 MiB is deleted so the log starts afresh. Any error while checking it,
            // such as the file not existing yet, is ignored.
            FileInfo f = new FileInfo(path);
            if (f.Length > (1024 * 1024)) //1mb
            {
                File.Delete(path);
            }
        }
        catch (Exception)
        {


        }

        // FileMode.Append creates the file if it is missing. Each entry is the type, the message,
        // a "Stack Trace:" header, the trace and a dashed separator.
        System.IO.FileStream fs = new System.IO.FileStream(path, FileMode.Append);
        System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
        writer.WriteLine(type.ToString() + " :");
        writer.Write(message);
        writer.WriteLine(string.Empty);
        writer.WriteLine("Stack Trace: ");
        writer.Write(stackTrace);
        writer.WriteLine(string.Empty);
        writer.WriteLine("-----------------------------------------");
        writer.Flush();
        writer.Close();
        fs.Close();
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

        string text = GetComponent<CibaTextList>().ToRichText();
        // Keeps only the first 4000 characters. New lines are added at the end, so it is the
        // newest lines that get cut.
        if (text.Length > charCountLimit)
        {
            text = text.Substring(0, charCountLimit);
        }
        uiText.text = text;

    }
}
