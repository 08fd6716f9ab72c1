/*
 * Sends client diagnostics to the server over the game's socket connection: a version query as a
 * tracked request, and bug and tamper reports as notices. Bug and Tamper share one cleaning path.
 * _SkipLogStack drops logging frames from stack traces, then quotes and backslashes are replaced
 * and line breaks are flattened into " [N] " markers. The cleaned fields go into a request JSON
 * built without a token, so errors raised before login can still be reported. Both reports are
 * dropped without any message when GameClient.isConnectionOK is false.
 */
using System;
using SocketIO;
using UnityEngine;

/// <summary>
/// 辅助服务端
/// </summary>
static class HelperAPI
{
    /// <summary>
    /// 跳过Bug记录中的UnityEngine与CibaLog
    /// </summary>
    private static string _SkipLogStack(string trace)
    {
        //因为unity会在错误信息处理呢过再抛出一个错误
        //导致调用层次结构不正确
        //故此处手动删除冗余条目
        string[] s = trace.Split('\n');
        // The result is rebuilt from the split pieces. Splitting is on '\n' only, so a trailing
        // '\r' on a piece is removed by the Trim below.
        trace = string.Empty;

        for (int i = 0; i < s.Length; i++)
        {
            // Frames from the error-catching and logging layers are skipped, so the reported stack
            // starts at the code that raised the error.
            if (s[i].Contains("CibaErrorCatch")
                || s[i].Contains("UnityEngine.Application.CallLogCallback")
                || s[i].Contains("UnityEngine.Debug")
                || s[i].Contains("UnityEngine.Logger")
                || s[i].Contains("UnityEngine.DebugLogHandler")
                || s[i].Contains("CibaLog"))
            {
                continue;
            }

            // Each kept line is trimmed and followed by " [N] ". For example, "A\n  B" becomes "A
            // [N] B [N] ", and an empty line still adds a bare marker.
            trace += s[i].Trim() + " [N] ";
        }

        return trace;
    }

    public static WelveNo.CibaRequest Verison()
    {
        WelveNo.CibaRequest req = new WelveNo.CibaRequest();

        // The version query carries the app version in a JSON without an id. The returned request
        // is started under "helper.version", so the caller reads the reply from it.
        var json = GameClient.GenReqJsonWithoutId();
        json.SetField("appVer", Application.version);

        req.Start("helper.version", json);
        return req;
    }

    public static void Bug(string type, string msg, string trace)
    {
        if (GameClient.isConnectionOK)
        {
            // A message that embeds its own stack trace is filtered the same way as the trace. Its
            // newlines are already turned into markers here, so the Replace calls below find none
            // left.
            if (msg.Contains("[StackTrace]"))
            {
                msg = _SkipLogStack(msg);
            }

            // Double and single quotes become '*', backslashes become '/', CR is removed and LF
            // becomes " [N] ". The text therefore reaches the JSON as a single line with no quote
            // or escape characters.
            msg = msg.Replace("\"", "*");
            msg = msg.Replace("'", "*");
            msg = msg.Replace("\\", "/");
            msg = msg.Replace("\r", string.Empty);
            msg = msg.Replace("\n", " [N] ");

            // The trace is always filtered, whether or not it contains "[StackTrace]", and then
            // gets the same character replacement as msg.
            trace = _SkipLogStack(trace);
            trace = trace.Replace("\"", "*");
            trace = trace.Replace("'", "*");
            trace = trace.Replace("\\", "/");
            trace = trace.Replace("\r", string.Empty);
            trace = trace.Replace("\n", " [N] ");

            //NOTE 登录前的错误也需要记录 不可带Token
            var json = GameClient.GenReqJsonWithoutToken();
            json.SetField("type", type);
            json.SetField("msg", msg);
            json.SetField("trace", trace);
            json.SetField("appVer", Application.version);

            // Sent under the "helper.bug" event, with type, msg, trace and app version as fields.
            GameClient.IOClient.Notice("helper.bug", json);
        }
    }

    public static void Tamper(string dataType, string msg, string trace)
    {
        // Tamper follows Bug step for step, except that it sends the field "dataType" and uses the
        // event "helper.tamper".
        if (GameClient.isConnectionOK)
        {
            if (msg.Contains("[StackTrace]"))
            {
                msg = _SkipLogStack(msg);
            }

            msg = msg.Replace("\"", "*");
            msg = msg.Replace("'", "*");
            msg = msg.Replace("\\", "/");
            msg = msg.Replace("\r", string.Empty);
            msg = msg.Replace("\n", " [N] ");

            trace = _SkipLogStack(trace);
            trace = trace.Replace("\"", "*");
            trace = trace.Replace("'", "*");
            trace = trace.Replace("\\", "/");
            trace = trace.Replace("\r", string.Empty);
            trace = trace.Replace("\n", " [N] ");

            //NOTE 登录前的错误也需要记录 不可带Token
            var json = GameClient.GenReqJsonWithoutToken();
            json.SetField("dataType", dataType);
            json.SetField("msg", msg);
            json.SetField("trace", trace);
            json.SetField("appVer", Application.version);
            
            GameClient.IOClient.Notice("helper.tamper", json);
        }
    }
}
