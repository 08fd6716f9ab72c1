/*
 * Runs a server data check before a battle. CheckBattleVS first validates endless missions locally
 * and stops, setting isError, if that fails. Otherwise both entry points reach _Check, which
 * resets the flags, builds the pull request and attaches the CheckData handlers of the world data.
 * It then attaches a success handler that sets isRsp, hides the waiting block and calls onSucc. A
 * failure handler sets isError instead, so callers can poll isRsp and isError.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VSBattleDataChecker
{
    public static bool isRsp = false;
    public static bool isError = false;

    public static void CheckBattleCruise(Action onSucc)
    {
        _Check(true, onSucc);
    }

    public static void CheckBattleVS(VSMissionData.Mission mission, VSGameMode mode, int id, int diffcult, Action onSucc)
    {
        if (mode == VSGameMode.Endless)
        {
            bool succ;
            string err;
            succ = VSWorldData.endless.BattelCheck(mission, id, diffcult, out err);
            if (!succ)
            {
                // On this path onSucc is never called and no request is built.
                isError = true;
                GameClient.SetClientDataLogicError("BattleDataChecker: Endless.BattleCheck fail: " + err);
                return;
            }
        }
        _Check(false, onSucc);
    }

    private static void _Check(bool isCruise, Action onSucc)
    {
        isRsp = false;
        isError = false;

        WelveNo.CibaRequest req;
        if (!isCruise)
        {
            req = DataAPI.BattleCheck_Pull();
        }
        else
        {
            req = DataAPI.BattleCruiseCheck_Pull();
        }
        // These handlers are added before the callback that calls onSucc.
        req.AddRspSucc(VSWorldData.units.CheckData);
        req.AddRspSucc(VSWorldData.playerBase.CheckData);
        req.AddRspSucc(VSWorldData.parts.CheckData);
        req.AddRspSucc(VSWorldData.talentTech.CheckData);
        req.AddRspSucc(VSWorldData.customUnits.CheckData);

        var succReq = req.AddRspSucc(r => {
                isRsp = true;
                CibaLog.Debug2("BattDataChecker: pull ok");
                if (FullScreenBlockController.instance.rspWaitingDelay.shown)
                    FullScreenBlockController.instance.rspWaitingDelay.Hide(false, 0.3f, 0);
                onSucc();
            });
        // The failure handler is built once and reused across checks.
        if(jzb == null)
        jzb = r => {
                if (FullScreenBlockController.instance.rspWaitingDelay.shown)
                    FullScreenBlockController.instance.rspWaitingDelay.Hide(true, -1f, -1f);
                GameClient.SetClientDataLogicError("BattleDataChecker: pull-tasks fail");

                isError = true;
            };
        succReq.AddRspFail(jzb);

        // The waiting block is shown after the request is set up, and the success handler hides it
        // only if it is shown.
        FullScreenBlockController.instance.rspWaitingDelay.Show(1f, false, 0.3f, 5f);
    }

    private static Action<WelveNo.CibaRequest> jzb;
}
