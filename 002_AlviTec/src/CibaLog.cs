/*
 * Wraps Unity's Debug calls with level filtering and coloured rich-text tags. Debug2, Debug, Info2
 * and Info each have a fixed threshold from 0 to 3 and log only when that threshold is at least
 * the static level. Warning and Error always log with a tag and can append a stack trace after an
 * InMsgStackTraceTag line. The log handlers call LogHandleMessageCheck to remove those tags again
 * and to supply a stack trace when none came with the message.
 */
using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Forwards to CibaLog.Info with no context object.
/// </summary>
public class CibaDebug
{
    public static void Log(string s)
    {
        CibaLog.Info(s,null);
    }
}
public class CibaLog
{
    const string warnTag = "<color=#FFEF00FF>[Warn]</color>";
    const string errorTag = "<color=#FF5900FF>[Error]</color>";
    /// <summary>
    /// Shared by all callers. For example, with a level whose int value is 2, Info2 and Info pass
    /// while Debug and Debug2 are skipped.
    /// </summary>
    public static CibaLogLevel level = CibaLogLevel.DebugLog;
    /// <summary>
    /// The Error and Warning levels both go to Debug.LogError. The level check below is separate,
    /// so one call can also add a plain Debug.Log entry, giving two.
    /// </summary>
    public static void Log(CibaLogLevel level, string s,UnityEngine.Object context =null)
    {
        if (level == CibaLogLevel.Error)
        {
            UnityEngine.Debug.LogError(s, context);
        }
        else if (level == CibaLogLevel.Warning)
        {
            UnityEngine.Debug.LogError(s, context);
        }
        if (level >= CibaLog.level)
        {
            UnityEngine.Debug.Log(s, context);
        }
    }
    public static void Debug2(string s,UnityEngine.Object context = null)
    {
        if (0 >= (int)level)
        {
            UnityEngine.Debug.Log("<color=#0B66CBFF>[Debug2]</color>" + s,context);
        }
    }
    public static void Debug(string s, UnityEngine.Object context = null)
    {
        if (1 >= (int)level)
        {
            UnityEngine.Debug.Log("<color=#83BFFBFF>[Debug]</color>" + s,context);
        }
    }
    public static void Info2(string s, UnityEngine.Object context = null)
    {
        if (2 >= (int)level)
        {
            UnityEngine.Debug.Log("<color=#00B000FF>[Info2]</color>" + s,context);
        }
    }
    public static void Info(string s, UnityEngine.Object context = null)
    {
        if (3 >= (int)level)
        {
            UnityEngine.Debug.Log("<color=#60FF60FF>[Info]</color>" + s,context);
        }
    }
    public const string InMsgStackTraceTag="[StackTrace]";
    public static void Warning(string s, UnityEngine.Object context = null)
    {
        UnityEngine.Debug.LogWarning(warnTag + s,context);
    }
    /// <summary>
    /// Builds the tag and message, a newline, "[StackTrace]", a newline, then the trace; an empty
    /// trace gives just the tagged message.
    /// </summary>
    public static void Warning(string s, string stackTrace ,UnityEngine.Object context=null)
    {
        if (stackTrace==null || stackTrace == string.Empty)
        {
            UnityEngine.Debug.LogWarning(warnTag + s, context);
        }
        else
        {
            UnityEngine.Debug.LogWarning(warnTag + s + "\n" + InMsgStackTraceTag + "\n" + stackTrace, context);
        }
    }
    public static void Error(string s, UnityEngine.Object context = null)
    {
        UnityEngine.Debug.LogError(errorTag + s, context);
    }
    public static void Error(string s, string stackTrace, UnityEngine.Object context = null)
    {
        if (stackTrace == null || stackTrace == string.Empty)
        {
            UnityEngine.Debug.LogError(errorTag + s, context);
        }
        else
        {
            UnityEngine.Debug.LogError(errorTag + s + "\n" + InMsgStackTraceTag + "\n" + stackTrace, context);
        }
    }
    /// <summary>
    /// StackTrace(true) captures the current call chain with file details, which at this point is
    /// the log handler's own chain. Only the exact warnTag and errorTag strings are removed; other
    /// colour tags stay in the message.
    /// </summary>
    public static void LogHandleMessageCheck(ref string message, ref string stackTrace)
    {
        if (stackTrace == null || stackTrace == string.Empty)
        {
            StackTrace st = new StackTrace(true);
            stackTrace = st.ToString();
        }
        message = message.Replace(errorTag, string.Empty);
        message = message.Replace(warnTag, string.Empty);
    }
}
