/*
 * Pre-battle quest dialog. It fills the quest, lose-condition, title and help texts from the
 * mission data for a mode, id and difficulty, then slides in after a half-second real-time delay.
 * Awake disables the OK button and dims its text. Update enables the button once the battle
 * reports initBattleOK with no data-checker error, and restores the saved alpha. If the checker
 * reports an error while the dialog is shown, Update calls Exit with the Abort code. Hide slides
 * the panel out to the right and deactivates the object when the slide ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class VSMsgBoxQuest : CibaModalDialog {

    public Text textTitle;
    public Text textHelp;
    public Text[] textQuest;             // 通关任务

    public Button buttonOK;
    private Text textButtonOK;
    /// <summary>
    /// Alpha of the OK text as set in the scene, saved in Awake so Update can restore it after
    /// dimming to 0.5.
    /// </summary>
    private float textButtonOKAlpha;

    public GameObject mainPanel;

    public override void Show() {
        gameObject.SetActive(true);
        shown = true;
        // Kills tweens targeting the panel's transform, such as an unfinished Hide slide whose
        // OnComplete would otherwise deactivate the dialog again.
        DOTween.Kill(mainPanel.transform);
        mainPanel.transform.localPosition = new Vector3(-1080, mainPanel.transform.localPosition.y);
        StartCoroutine(StartMove());
    }

    /// <summary>
    /// Moves the panel by hand on unscaled time at 1080 * 4 = 4320 units per second, so after the
    /// 0.5 s wait the 1080-unit slide from x = -1080 takes 0.25 s.
    /// </summary>
    IEnumerator StartMove() {
        yield return new WaitForSecondsRealtime(0.5f);
        while (true) {
            Vector3 pos = mainPanel.transform.localPosition;
            float x = pos.x;
            float delta = Time.unscaledDeltaTime;
            // A zero or negative delta would leave the panel still, so about 1/30 s is used
            // instead, moving 144 units that step.
            if (delta <= 0.0f)
                delta = 0.033333335f;
            x = Mathf.MoveTowards(x, 0.0f, delta * 1080 * 4);
            mainPanel.transform.localPosition = new Vector3(x, mainPanel.transform.localPosition.y);
            // MoveTowards lands exactly on 0 without overshooting, so this exact comparison is
            // enough to end the loop.
            if (x == 0.0f)
                break;
            yield return null;
        }
    }

    public override void Hide() {
        shown = false;
        DOTween.Kill(this);
        mainPanel.transform.localPosition = Vector3.zero;
        // Slides from the centre to x = 1080 over 0.25 s on unscaled time, then deactivates the
        // object.
        mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).OnComplete(() => gameObject.SetActive(false));
    }

    void Awake() {
        textButtonOK = buttonOK.GetComponentInChildren<Text>();
        // OK stays disabled, with its text at half alpha, until Update sees the battle ready.
        buttonOK.interactable = false;
        if (textButtonOK != null) {
            this.textButtonOKAlpha = this.textButtonOK.color.a;
            textButtonOK.color = CibaColor.Alpha(this.textButtonOK.color, 0.5f);
        }
    }

    void Update() {
        // A data-checker error while the dialog is up aborts it instead of letting the player
        // continue.
        if (VSBattleDataChecker.isError && shown) {
            Exit(ModalDialogExitCode.Abort);
        }

        // 当作弊检测结束
        if (VS2BattleMain.instance.initBattleOK && !VSBattleDataChecker.isError && !buttonOK.interactable) {
            buttonOK.interactable = true;
            if (textButtonOK != null) {
                textButtonOK.color = CibaColor.Alpha(this.textButtonOK.color, this.textButtonOKAlpha);
            }
        }
    }

    public void Show(VSGameMode gameMode, int missionId, int diffcult) {
        VSMissionData.Mission missionData = VSMissionDefine.missionData.Get(gameMode, missionId, diffcult);

        textQuest[0].text = CibaLocalization.Format("QuestType", missionData.quest.quest1.ToString(), missionData.quest.questParam1.ToString());
        textQuest[3].text = CibaLocalization.Format(CibaLocalization.Common, "LoseQuestType", missionData.quest.loseQuest1.ToString(), missionData.quest.loseQuestParam1);
        // The second lose condition stays hidden only for WinInTime with parameter 0.
        if (missionData.quest.loseQuest2 != MissionLoseQuestType.WinInTime || missionData.quest.loseQuestParam2 != 0) {
            textQuest[4].text = CibaLocalization.Format(CibaLocalization.Common, "LoseQuestType", missionData.quest.loseQuest2.ToString(), missionData.quest.loseQuestParam2);
        }
        else {
            textQuest[4].gameObject.SetActive(false);
        }
        // Prelude missions hide both extra quest slots and write slot 3 again with the first lose
        // condition; other modes fill slots 1 and 2 with quest2 and quest3.
        if (gameMode == VSGameMode.Mission && VSUtils.IsPreludeMission(missionId)) {
            textQuest[1].gameObject.SetActive(false);
            textQuest[2].gameObject.SetActive(false);
            textQuest[3].text = CibaLocalization.Format(CibaLocalization.Common, "LoseQuestType", missionData.quest.loseQuest1.ToString(), missionData.quest.loseQuestParam1);
        }
        else if(gameMode == VSGameMode.Pirate) {
            textQuest[1].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", missionData.quest.quest2.ToString(), missionData.quest.questParam2);
            textQuest[2].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", missionData.quest.quest3.ToString(), missionData.quest.questParam3);
        }
        else {
            textQuest[1].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", missionData.quest.quest2.ToString(), missionData.quest.questParam2);
            textQuest[2].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", missionData.quest.quest3.ToString(), missionData.quest.questParam3);
        }

        if (gameMode == VSGameMode.Mission) {              
            // The middle key is "M" plus missionId / 3 rounded up, so missionId 7 gives 2.33 and
            // the key "M3".
            textTitle.text = VSUtils.GetMissionIdDesc(diffcult, missionId) + " " + CibaLocalization.GetScene("VSLobby", "M" + (Mathf.CeilToInt(missionId / 3f))) + " " + VSUtils.GetStageName(missionId);          
            textHelp.text = CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", missionData.quest.missionMode);
            //特殊条件的说明
            string[] eventLists = missionData.eventList.Split(';');
            foreach (string eventInfo in eventLists) {
                if (eventInfo != string.Empty) {
                    string[] currvaule = eventInfo.Split(',');
                    if (currvaule[0].StartsWith("MEEn") && currvaule != null) {
                        textHelp.text += CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", currvaule[0]);
                    }
                }
            }
            textHelp.GetComponent<TextKeyboardEffect>().Show(1.0f / 10.0f, 1.0f / 30.0f);
        }
        else if (gameMode == VSGameMode.Pirate) {
            textTitle.text = CibaLocalization.GetScene("VSLobby", "Pirate");            
            textHelp.text = CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", "HelpPirate");
            //特殊条件的说明
            string[] eventLists = missionData.eventList.Split(';');
            foreach (string eventInfo in eventLists) {
                if (eventInfo != string.Empty) {
                    string[] currvaule = eventInfo.Split(',');
                    if (currvaule[0].StartsWith("MEEn") && currvaule != null) {
                        textHelp.text += CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", currvaule[0]);
                    }
                }
            }
            textHelp.GetComponent<TextKeyboardEffect>().Show(1.0f / 10.0f, 1.0f / 30.0f);
        }
        else if (gameMode == VSGameMode.Endless) {
            // Endless takes its title suffix (levelId), its enemy messages and its event list from
            // VSWorldData.endless instead of missionData.
            textTitle.text = CibaLocalization.GetScene("VSLobby", "Endless") + VSWorldData.endless.levelId;
            string[] msgs = VSWorldData.endless.enemyMsgList.Split(';');
            textHelp.text = string.Empty;
            foreach (string msg in msgs) {
                // Whitespace-only entries are skipped; every other message adds one localized
                // line.
                if (msg.Trim() != string.Empty) {
                    textHelp.text += CibaLocalization.Get(CibaLocalization.UI, "Endless", msg) + "\n";
                }
            }
            //特殊条件的说明
            string[] eventLists = VSWorldData.endless.mission.eventList.Split(';');
            foreach (string eventInfo in eventLists) {
                // Checking the prefix on the whole entry also rejects empty entries.
                if (eventInfo.StartsWith("MEEn")) {
                    string[] currvaule = eventInfo.Split(',');
                    textHelp.text += CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", currvaule[0]);
                }
            }
            textHelp.GetComponent<TextKeyboardEffect>().Show(1.0f / 10.0f, 1.0f / 30.0f);
        }
        else {
            // Unlisted modes clear the help text and keep the title as it was.
            textHelp.text = string.Empty;
            textHelp.GetComponent<TextKeyboardEffect>().Show(1.0f / 10.0f, 1.0f / 30.0f);
        }
    }
}
