/*
 * Connects the game to the CibaTPProtector base class. When the verify loop starts, it verifies
 * the two data bundles. On a reload request, it reloads those bundles and the numerical base
 * config, then marks the wait done. On detected tampering, it records a cheat error in GameClient
 * and sends one report with a filtered stack trace.
 */
using UnityEngine;
using System.Diagnostics;
using System;

public class GameTPProtector : CibaTPProtector
{
    /// <summary>
    /// Limits tamper reports to one per instance; later detections still call SetClientCheatError,
    /// which keeps the first error.
    /// </summary>
    private int reportCount = 1;

    protected override void OnStartVerifyLoop()
    {
        StartCoroutine(URDataFileVerifyAsync(new string[]{ "data/define", "data/info" }));
    }

    protected override void OnReloadBasicConfig(CibaTPWait wait)
    {
        StartCoroutine(_ReloadBasicConfigAsync(wait));
    }

    /// <summary>
    /// Drops every stack line that contains any keyword, and trims the rest with each ending in a
    /// newline; an empty keyword array keeps all lines.
    /// </summary>
    private static string _SkipLogStack(string trace, string[] keywords)
    {
        string[] arr = trace.Split('\n');
        trace = string.Empty;
        for (int i = 0; i < arr.Length; ++i)
        {
            bool isskip = false;
            for (int j = 0; j < keywords.Length; ++j)
            {
                if (arr[i].Contains(keywords[j]))
                {
                    isskip = true;
                    break;
                }
            }
            if (isskip)
            {
                continue;
            }
            trace = trace + arr[i].Trim() + "\n";
        }
        return trace;
    }

    protected override void OnDataTamper(string dataType, string msg)
    {
        GameClient.SetClientCheatError(dataType, msg);
        if (reportCount > 0)
        {
            StackTrace sTrace = new StackTrace(true);
            string sTraceStr = _SkipLogStack(sTrace.ToString(), new string[] { "OnDataTamper", "CibaTP" });
            HelperAPI.Tamper(dataType, msg, sTraceStr);
            --reportCount;
        }
    }

    private System.Collections.IEnumerator _ReloadBasicConfigAsync(CibaTPWait wait)
    {
        yield return StartCoroutine(CibaAssetBundleManager.instance.ReloadBasic(new string[] { "data/define", "data/info" }));
        yield return StartCoroutine(Common.ReloadNumericalValueBasicConfig());
        // The wait is marked done only after both reloads have finished, one after the other.
        wait.isDone = true;
    }

    public void CheckAllData()
    {
        VSWorldData.parts.TP_Check();
        VSWorldData.units.TP_Check();
        VSWorldData.account.TP_Check();
        VSWorldData.talentTech.TP_Check();
        VSWorldData.customUnits.TP_Check();
    }
}
