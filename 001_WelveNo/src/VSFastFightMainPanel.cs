/*
 * Modal dialog for a mission fast fight. Init blocks input, rolls every fight's rewards on the
 * client with VSFastFight.GenRecordReward and sends them in one request; on success it records the
 * wins and reveals one reward row per fight. Unlike the cruise version, the per-fight lists live
 * in this instance and the fight count is used as given.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class VSFastFightMainPanel : CibaModalDialog
{
    /// <summary>
    /// Per-fight reward lists, filled by GenRecordReward in Init and read by _ShowRewardList.
    /// </summary>
    private List<List<IReward>> recordRewardShow = new List<List<IReward>>();

    public GameObject mainPanel;
    public Text textMissionTitle;
    public GameObject goWaiting;
    public GameObject goResult;
    public ScrollRect scrollRect;

    private VSFastFightRecordPanel[] recordList;

    public static VSFastFightMainPanel ShowSubWindow(BattleEnterInfo data, int fightCount, int fastFightTokenCost, int fuelCost)
    {                     
        // 清空所有子窗口
        LobbyPageManager.CurPage.ChangeSubWindow(string.Empty);

        // 显示标题
        List<SPageLabelButtonInfo> list = new List<SPageLabelButtonInfo>();
        list.Add(new SPageLabelButtonInfo("Close", () => VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Custom3), null));
        LobbyPageManager.CurPage.ShowUIAuto(list, VSAccountStatePanel.State.BattleInfo);

        // 激活子窗口
        return VSLobbyMain.pageMDManager.Show("MessageBoxFastFight").SetExitCallback(ModalDialogExitCode.Custom3, LobbyPageManager.CurPage.OnSubWindowClose).Get<VSFastFightMainPanel>().Init(data, fightCount, fastFightTokenCost, fuelCost);
    }

    public override bool ExitEx(ModalDialogExitCode result)
    {
        return base.ExitEx(result);
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        shown = true;

        // Killing tweens first keeps a pending hide from deactivating the panel. From() slides it
        // in from x = -1080 over 0.25 s, ignoring Time.timeScale.
        mainPanel.transform.DOKill();
        mainPanel.transform.localPosition = Vector3.zero;
        mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetUpdate(true);
    }

    public override void Hide()
    {
        shown = false;

        mainPanel.transform.DOKill();
        mainPanel.transform.localPosition = Vector3.zero;
        mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).OnComplete(() => gameObject.SetActive(false));
    }

    void Awake()
    {
        // Rows are numbered from 1 in hierarchy order; _ShowRewardList indexes them by fight, so
        // there must be at least as many rows as fights.
        recordList = goResult.GetComponentsInChildren<VSFastFightRecordPanel>();
        for (int i = 0; i < recordList.Length; ++i)
        {
            recordList[i].Init(i+1);
        }
    }

    public VSFastFightMainPanel Init(BattleEnterInfo data, int fightCount, int fastFightTokenCost, int fuelCost)
    {
        FullScreenBlockController.instance.inputBlock.Show();

        textMissionTitle.text = VSUtils.GetGameModeText(data.mode, data.diffcult, data.id);

        for (int i = 0; i < recordList.Length; ++i)
        {
            recordList[i].Hide();
        }

        goResult.SetActive(false);
        goWaiting.SetActive(true);
        // Alpha is set back to 1 because a previous run's success faded this CanvasGroup to 0.
        goWaiting.GetComponent<CanvasGroup>().alpha = 1;

        List<IReward> totalList = new List<IReward>();
        // totalList collects every rolled reward for both the request and the win record.
        VSFastFight.GenRecordReward(data, fightCount, ref recordRewardShow, ref totalList);
        string missionStr = VSUtils.GetMissionStr(data.mode, data.diffcult, data.id);
        PlayerItemChange itemChange = new PlayerItemChange("FastFightToken", fastFightTokenCost);
        // fastFightTokenCost and fuelCost come from the caller and are sent unchanged.
        var request = DataAPI.Mission_FastFight(data.mode, data.id, data.diffcult, missionStr, fightCount, totalList, itemChange, fuelCost);
        request.AddRspSucc((r) => 
        {
            ShortcutExtensions46.DOFade(goWaiting.GetComponent<CanvasGroup>(), 0, 0.15f).SetUpdate(true).OnComplete(() =>
            {
                goWaiting.SetActive(false);
            });

            // Wins are applied only after the server accepts, using the same reward list that was
            // sent.
            VSWorldData.OnGameWin(data.mode, data.diffcult, data.id, 3, fightCount, totalList);

            StartCoroutine(_ShowRewardList());
        });
      
        // For Pirate mode, random missions are regenerated at the base level right away, without
        // waiting for the request's reply.
        if(data.mode == VSGameMode.Pirate)
        {
            VSMissionDefine.missionData.CreateRandom(3, VSWorldData.playerBase.level);
        }
        return this;
    }

    private IEnumerator _ShowRewardList()
    {
        // Waits one frame, then 0.15 s of real time, before rows start appearing 0.3 s apart with
        // the view pinned to the bottom.
        yield return null;
        goResult.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(0.15f);

        int i = 0;
        for (; i < recordRewardShow.Count; ++i)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem, 1.0f);
            recordList[i].Show(recordRewardShow[i]);
            scrollRect.normalizedPosition = new Vector2(0, 0);
            yield return new WaitForSecondsRealtime(0.3f);
        }

        scrollRect.normalizedPosition = new Vector2(0, 0);
        // Input is unblocked only here, after the last row.
        FullScreenBlockController.instance.inputBlock.Hide();
    }
}
