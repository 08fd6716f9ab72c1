/*
 * Modal dialog that runs a cruise fast fight and replays its results. Init blocks input and starts
 * VSCruiseFastFight.FastFight; on success it fades out the waiting view and starts a coroutine
 * that reveals one numbered record per fight. If fewer fights ran than were asked for, a stop
 * marker follows the records. The input block is lifted only at the end of that coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

public class VSCruiseFastFightMainPanel : CibaModalDialog
{
    public GameObject mainPanel;
    public Text textMissionTitle;
    public GameObject goWaiting;
    public GameObject goResult;
    public ScrollRect scrollRect;
    public VSCruiseFastFightStopPanel panelFastFightStopRecord;

    private VSCruiseFastFightRecordPanel[] recordList;

    public static VSCruiseFastFightMainPanel ShowSubWindow(DataCruiseFleet playerFleet, VSCruiseEnemyInfo curEnemyInfo, int fightCount)
    {                     
        // 清空所有子窗口
        LobbyPageManager.CurPage.ChangeSubWindow(string.Empty);

        // 显示标题
        List<SPageLabelButtonInfo> list = new List<SPageLabelButtonInfo>();
        // Clears sub-windows, then adds a Close button that exits the dialog with Custom3.
        list.Add(new SPageLabelButtonInfo("Close", () => VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Custom3), null));
        LobbyPageManager.CurPage.ShowUIAuto(list, VSAccountStatePanel.State.BattleInfo);

        // 激活子窗口
        return VSLobbyMain.pageMDManager.Show("MessageBoxFastFightCruise").SetExitCallback(ModalDialogExitCode.Custom3, LobbyPageManager.CurPage.OnSubWindowClose).Get<VSCruiseFastFightMainPanel>().Init(playerFleet, curEnemyInfo, fightCount);
    }

    public override bool ExitEx(ModalDialogExitCode result)
    {
        return base.ExitEx(result);
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        shown = true;

        // Killing running tweens first stops an unfinished hide from deactivating the object
        // mid-show. From() slides the panel in from x = -1080 to 0 over 0.25 s, and
        // SetUpdate(true) makes it ignore Time.timeScale.
        DOTween.Kill(mainPanel.transform);
        mainPanel.transform.localPosition = Vector3.zero;
        mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetUpdate(true);
    }

    public override void Hide()
    {
        shown = false;

        DOTween.Kill(mainPanel.transform);
        mainPanel.transform.localPosition = Vector3.zero;
        // Slides out to x = 1080 and deactivates the object only when the tween completes.
        mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).OnComplete(() => gameObject.SetActive(false));
    }

    void Awake()
    {
        // Record panels are found once and numbered from 1 in hierarchy order. The coroutine
        // indexes them by fight, so there must be at least as many panels as fights.
        recordList = goResult.GetComponentsInChildren<VSCruiseFastFightRecordPanel>();
        for (int i = 0; i < recordList.Length; ++i)
        {
            recordList[i].Init(i + 1);
        }
    }

    public VSCruiseFastFightMainPanel Init(DataCruiseFleet playerFleet, VSCruiseEnemyInfo curEnemyInfo, int fightCount)
    {
        // Blocks input for the whole run; _ShowRewardList hides the block after the last record.
        FullScreenBlockController.instance.inputBlock.Show();
        panelFastFightStopRecord.Hide();

        textMissionTitle.text = VSUtils.GetGameModeText(VSGameMode.Cruise, 0, 0);

        for (int i = 0; i < recordList.Length; ++i)
        {
            recordList[i].Hide();
        }

        goResult.SetActive(false);
        goWaiting.SetActive(true);

        // The static result lists are filled synchronously inside FastFight, before this request's
        // callback can read them.
        var request = VSCruiseFastFight.FastFight(playerFleet, curEnemyInfo, fightCount);
        request.AddRspSucc((r) =>
        {
            ShortcutExtensions46.DOFade(goWaiting.GetComponent<CanvasGroup>(), 0, 0.15f).SetUpdate(true).OnComplete(() =>
            {
                goWaiting.SetActive(false);
            });
            StartCoroutine(_ShowRewardList());
        });
      
        return this;
    }

    private IEnumerator _ShowRewardList()
    {
        // Waits one frame before activating the results, then 0.15 s of real time, matching the
        // 0.15 s fade of the waiting view.
        yield return null;
        goResult.gameObject.SetActive(true);
        yield return new WaitForSecondsRealtime(0.15f);

        int i = 0;
        // Records appear 0.3 s apart in real time with a sound, and the scroll view is pinned to
        // the bottom so the newest entry stays in view.
        for (; i < VSCruiseFastFight.recordRewardShowList.Count; ++i)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem, 1.0f);
            recordList[i].Show(VSCruiseFastFight.recordRewardShowList[i], VSCruiseFastFight.fleetNameKeyList[i]);
            scrollRect.normalizedPosition = new Vector2(0, 0);
            yield return new WaitForSecondsRealtime(0.3f);
        }

        // 如果没执行完成，那就显示上次报错
        if (VSCruiseFastFight.realFightCount < VSCruiseFastFight.requireFightCount)
        {
            // SetAsLastSibling places the marker after the records in the layout.
            panelFastFightStopRecord.transform.SetAsLastSibling();
            // The marker is numbered with the first fight that did not run: asking for 5 and
            // running 3 shows #4.
            panelFastFightStopRecord.Show(VSCruiseFastFight.realFightCount + 1);
            scrollRect.normalizedPosition = new Vector2(0, 0);
            yield return new WaitForSecondsRealtime(0.2f);
        }

        scrollRect.normalizedPosition = new Vector2(0, 0);
        FullScreenBlockController.instance.inputBlock.Hide();
    }
}
