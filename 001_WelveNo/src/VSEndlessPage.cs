/*
 * Runs the lobby page for endless mode. Show resets time scale and unit updates, builds the label
 * bar, and sets which buttons appear: Start while battles remain, Reset when none remain, Jump
 * when the endless data allows it, and Give Up once the run is not new. A story dialog plays the
 * first time the page opens and hides the main panel until it closes. Jump and Reset send
 * requests, run a switch mask tied to the reply, and call Show again on success to rebuild the
 * page. Update drives any units in _units toward their destinations and destroys them all once
 * they have arrived.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AlviTec;
using WelveNo;
using UnityEngine.Events;

#pragma warning disable 0649
#pragma warning disable 0414

public class VSEndlessPage : LobbyPagePanel
{
    public static VSEndlessPage instance;

    public GameObject panelMain;
    public VSEndlessPlanetState panelState;
    public CibaNetButton buttonReset;
    public CibaNetButton buttonJump;
    public CibaNetButton buttonGiveUp;
    public CibaNetButton buttonStart;

    /// <summary>
    /// _units and _unitsDest are paired by index, so each unit heads for the destination at the
    /// same position.
    /// </summary>
    private List<Unit> _units=new List<Unit>();
    private List<Vector3> _unitsDest = new List<Vector3>();

    public override void Show(string subLabel, object data, bool newOpenOrGoBack)
    {
        inPageInitShow                  = true;
        Time.timeScale                  = 1;
        Common.enableUnitUpdate         = true;
        inPageInitShow                  = true;
        base.subWindow                  = subLabel;
        base.data                       = data;
        ClearSubWindowBackupStack();

        GlobalPlayer.InitDefault();

        _ShowPageGO();

        mainLabelButtonInfo.Clear();
        mainLabelButtonInfo.Add(new SPageLabelButtonInfo("Fleet", () => LobbyPageManager.instance.Show("Fleet"), null));

        MainLabelAddGoBack();
        _ShowDefaultPageUI();

        Time.timeScale                  = 1;
        // Start and Reset are shown for opposite ranges of battleCounter, so exactly one of them
        // is visible.
        buttonStart.gameObject.SetActive(VSWorldData.endless.battleCounter > 0);
        buttonReset.gameObject.SetActive(VSWorldData.endless.battleCounter <= 0);
        buttonJump.gameObject.SetActive(VSWorldData.endless.CanJump());
        buttonGiveUp.gameObject.SetActive(!VSWorldData.endless.IsNew());

        // OnCheckStart fills the cost text and sets errorMsg, and OnClickError pops that errorMsg
        // up over the button.
        buttonStart.AddListener(OnClickStart, OnCheckStart, OnClickError);
        buttonReset.AddListener(OnClickReset);
        buttonJump.AddListener(OnClickJump);
        buttonGiveUp.AddListener(OnClickGiveUp);

        buttonStart.UpdateState();

        panelState.Show();

        // The endless-start dialog shows at most once, because the flag is set and saved even when
        // no dialog stage is found.
        if (!VSProgressSetting.instance.endlessDialogShown)
        {
            VSDialogStage stage = VSDialog.Find(VSDialogCondition.EndlessStart);
            if (stage != null)
            {
                panelMain.SetActive(false);
                CibaModalDialog aDialog = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog").SetExitCallback((m) =>
                {
                    panelMain.SetActive(true);
                });
                aDialog.Get<VSMsgBoxDialog>().Init(stage, null);
            }

            VSProgressSetting.instance.endlessDialogShown = true;
            VSProgressSetting.Save();
        }

        inPageInitShow                  = false;
    }

    public override void Hide()
    {
        Common.enableUnitUpdate         = false;
        base.Hide();
    }

    void Update()
    {
        bool allArrived = true;
        for (int i=0;i<_units.Count;i++)
        {
            _units[i].mainFrame.flameCtrl.Start(0);
            _units[i].MoveTo(CibaMath.Z(_unitsDest[i], 1f));

            Vector3 p = _units[i].transform.position;
            // A unit counts as arrived once its x is no more than 0.1 right of its destination,
            // and any unit still further right keeps the whole group alive.
            if (p.x > _unitsDest[i].x+0.1f)
            {
                allArrived = false;
            }
        }

        // With an empty list allArrived stays true, and the loop and clear do nothing.
        if (allArrived)
        {
            for (int i = 0; i < _units.Count; i++)
            {
                Destroy(_units[i].gameObject);
            }

            _units.Clear();
        }
    }

    private bool OnCheckStart(CibaButton button)
    {
        // The cost label uses the configured fuel cost and is marked as an error when the player's
        // fuel is below it.
        CibaAmount v = new CibaAmount((int)ConfigMisc._.BattleEndlessFuelCost);
        v.ErrorCheck(VSWorldData.playerInfo.fuel < (int)ConfigMisc._.BattleEndlessFuelCost);
        v.Prefix(ConfigInlineIcon.Get("Fuel"));
        if (button.textTips != null)
        {
            button.textTips.text = v.ToString();
        }

        // Start is refused when fuel is short or the parts storage is full, and because fuel is
        // checked first, its message wins when both apply.
        if (VSWorldData.playerInfo.fuel < (int)ConfigMisc._.BattleEndlessFuelCost)
        {
            button.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughFuel");
            return false;
        }

        if(WorldData.parts.isFull)
        {
            button.errorMsg = CibaLocalization.GetScene("Msg", "PartCapacityLimit");
            return false;
        }

        return true;
    }

    private void OnClickStart(CibaButton b)
    {
        // StartBattle is called before the fuel-cost request is sent, and the battle is only
        // entered in the success callback, with the endless level id and difficulty 0.
        VSWorldData.endless.StartBattle();

        CibaNetButton button = b as CibaNetButton;
        button.RTRequestMode(DataAPI.PlayerInfo_FuelCost((int)ConfigMisc._.BattleEndlessFuelCost).AddRspSucc((r)=> 
        {
            VSLobbyMain lobbyMain = VSLobbyMain.instance;
            BattleEnterInfo enterInfo = new BattleEnterInfo();
            enterInfo.diffcult      = 0;
            enterInfo.id            = VSWorldData.endless.levelId;
            enterInfo.mode          = VSGameMode.Endless;
            lobbyMain.EnterBattle(enterInfo);
        }));
    }

    private void OnClickJump(CibaButton b)
    {
        CibaNetButton button = b as CibaNetButton;

        if (VSWorldData.endless.CanJump())
        {
            LobbyPageManager.instance.HideLabels();
            CibaRequest req = VSWorldData.endless.JumpOver();
            button.ClickRspMode_Request(req);

            // On success, Show runs again with no sub-window, which refreshes the buttons and
            // planet panel for the new state.
            req.AddRspSucc((r) =>
            { 
                Show(string.Empty, null, true);
            });

            // The mask coroutine is given a check on req.isRsp, which ties it to the reply of this
            // request.
            StartCoroutine(VSLobbyMain.pageManager.ShowSwitchMask(()=>req.isRsp));
        }
    }

    private void OnClickReset(CibaButton b)
    {
        CibaNetButton button = b as CibaNetButton;
        LobbyPageManager.instance.HideLabels();
        CibaRequest req = VSWorldData.endless.Reset();
        button.ClickRspMode_Request(req);

        req.AddRspSucc((r) =>
        {
            Show(string.Empty, null, true);
        });

        StartCoroutine(VSLobbyMain.pageManager.ShowSwitchMask(() => req.isRsp));
    }

    private void OnClickGiveUp(CibaButton button)
    {
        // The request returned by Reset gets no handlers here, so the page reopens through the
        // mask callback and not on a reply.
        VSWorldData.endless.Reset();
        LobbyPageManager.instance.HideLabels(-1f,0f);
        VSLobbyMain.pageManager.ShowSwitchMask(() =>
        {
            Show(string.Empty, null, true);
        }, -1);
    }


    private void OnClickError(CibaButton button)
    {
        // The pop-up position comes from the button's RectTransform, and nothing appears unless
        // OnCheckStart set an errorMsg.
        Vector2 popPos = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0, 1));
        if (button.errorMsg != null)
        {
            CibaPopupTextWindow.ShowMsg(button.errorMsg, popPos);
        }
    }
}
