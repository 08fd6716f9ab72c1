/*
 * Battle pause dialog. The parameterless Show and Hide slide the panel and fade the backdrop using
 * DOTween tweens whose id is this component, so each call can kill the other's unfinished tweens.
 * The three-argument Show looks up the mission for a mode, id and difficulty, fills the quest,
 * lose-condition, title and help texts, and remembers the mode. The help button uses that
 * remembered mode to choose its prompt, and the quit button passes control to the battle's Quit.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VSMsgBoxPause : CibaModalDialog {

    public Text textTitle;
    public Text textHelp;
    /// <summary>
    /// Slots used below: 0 is the first quest, 1 and 2 are the extra quests, and 3 and 4 are the
    /// lose conditions, so the array needs at least five entries.
    /// </summary>
    public Text[] textQuest;             // 通关任务

    public Button quitButton;
    public Button helpButton;
      
    public GameObject mainPanel;
    public Image imageBackground;

    private VSGameMode _gameMode;

    public override void Show() {
        gameObject.SetActive(true);
        shown = true;
        // Stops a half-finished Hide first; otherwise Hide's OnComplete could deactivate the
        // dialog just after it reappears.
        DOTween.Kill(this);
        mainPanel.transform.localPosition = Vector3.zero;
        // From() starts the panel at x = -1080 and slides it to zero over 0.25 s. SetUpdate(true)
        // runs the tween on unscaled time, so it still moves when the time scale is 0.
        mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetId(this).SetUpdate(true);
        // Alpha is forced to 0 so the 0.15 s fade always rises from transparent to 0.5.
        imageBackground.color = CibaColor.Alpha(imageBackground.color, 0.0f);
        imageBackground.DOFade(0.5f, 0.15f).SetId(this).SetUpdate(true);
    }

    public override void Hide() {
        shown = false;
        DOTween.Kill(this);
        mainPanel.transform.localPosition = Vector3.zero;
        // Slides from the centre to x = 1080, and deactivates the object only after the slide
        // finishes.
        mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetId(this).SetUpdate(true).OnComplete(()=>gameObject.SetActive(false));
        imageBackground.DOFade(0.0f, 0.15f).SetId(this).SetUpdate(true);
    }

    void Start() {
        quitButton.onClick.AddListener(OnClickQuitButton);
        helpButton.onClick.AddListener(OnClickHelpButton);
    }

    // Update is called once per frame
    void Update() {
       
    }

    /// <summary>
    /// Fills the texts only; the parameterless Show does the slide-in.
    /// </summary>
    public void Show(VSGameMode gameMode, int missionId, int diffcult) {
        VSMissionData.Mission missionData = VSMissionDefine.missionData.Get(gameMode, missionId, diffcult);
        _gameMode = gameMode;
        
        textQuest[0].text = CibaLocalization.Format("QuestType", missionData.quest.quest1.ToString(), missionData.quest.questParam1.ToString());
        textQuest[3].text = CibaLocalization.Format(CibaLocalization.Common, "LoseQuestType", missionData.quest.loseQuest1.ToString(), missionData.quest.loseQuestParam1);
        // The second lose condition is hidden only when it is WinInTime with parameter 0; any
        // other type, or a non-zero parameter, is shown.
        if (missionData.quest.loseQuest2 != MissionLoseQuestType.WinInTime || missionData.quest.loseQuestParam2 != 0) {
            textQuest[4].text = CibaLocalization.Format(CibaLocalization.Common, "LoseQuestType", missionData.quest.loseQuest2.ToString(), missionData.quest.loseQuestParam2);
        }
        else {
            textQuest[4].gameObject.SetActive(false);
        }
        // Prelude missions hide both extra quest slots; Pirate and every other mode fill them with
        // quest2 and quest3.
        if (gameMode == VSGameMode.Mission && VSUtils.IsPreludeMission(missionId)) {
            textQuest[1].gameObject.SetActive(false);
            textQuest[2].gameObject.SetActive(false);
        }
        else if (gameMode == VSGameMode.Pirate) {
            textQuest[1].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", missionData.quest.quest2.ToString(), missionData.quest.questParam2);
            textQuest[2].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", missionData.quest.quest3.ToString(), missionData.quest.questParam3);
        }
        else {
            textQuest[1].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", missionData.quest.quest2.ToString(), missionData.quest.questParam2);
            textQuest[2].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", missionData.quest.quest3.ToString(), missionData.quest.questParam3);
        }
       
        if (gameMode == VSGameMode.Mission) {
            // The middle key is "M" plus missionId / 3 rounded up. For example, missionId 4 gives
            // 1.33, which rounds to 2 and gives "M2"; ids 1 to 3 all give "M1".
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
        else if(gameMode == VSGameMode.Pirate) {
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
        else if(gameMode == VSGameMode.Endless) {
            // Endless reads from VSWorldData.endless instead of missionData, and its title ends
            // with plantAgentId.
            textTitle.text = CibaLocalization.GetScene("VSLobby", "Endless") + VSWorldData.endless.plantAgentId;
            // Each non-blank entry becomes one localized line ending in a newline; the Trim check
            // skips whitespace-only entries.
            string[] msgs = VSWorldData.endless.enemyMsgList.Split(';');
            textHelp.text = string.Empty;
            foreach (string msg in msgs)
            {
                if (msg.Trim() != string.Empty)
                {
                    textHelp.text += CibaLocalization.Get(CibaLocalization.UI, "Endless", msg) + "\n";
                }
            }
            //特殊条件的说明
            string[] eventLists = VSWorldData.endless.mission.eventList.Split(';');
            foreach(string eventInfo in eventLists) {
                // The prefix test runs on the whole entry before splitting, so empty entries fail
                // it without a separate check.
                if (eventInfo.StartsWith("MEEn")) {
                    string[] currvaule = eventInfo.Split(',');
                    textHelp.text += CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", currvaule[0]);
                }
            }
            textHelp.GetComponent<TextKeyboardEffect>().Show(1.0f / 10.0f, 1.0f / 30.0f);        
        }
        else {           
            // Other modes get empty help text and keep the current title.
            textHelp.text = string.Empty;
            textHelp.GetComponent<TextKeyboardEffect>().Show(1.0f / 10.0f, 1.0f / 30.0f);
        }
    }
    void OnClickQuitButton() {
        VS2BattleMain.instance.Quit();
    }

    void OnClickHelpButton() {
        // The popup is fixed at 960 by 540. Pirate uses the key "Private", and any mode other than
        // Endless or Pirate falls back to the Mission prompt.
        Vector2 size = new Vector2(960, 540);
        if (_gameMode == VSGameMode.Mission) {
            CibaPopupFixWidthWindow.ShowMsg(CibaLocalization.GetUI("Prompt", "Mission"), size);
        }
        else if(_gameMode == VSGameMode.Endless) {
            CibaPopupFixWidthWindow.ShowMsg(CibaLocalization.GetUI("Prompt", "Endless"), size);
        }
        else if(_gameMode == VSGameMode.Pirate) {
            CibaPopupFixWidthWindow.ShowMsg(CibaLocalization.GetUI("Prompt", "Private"), size);
        }
        else {
            CibaPopupFixWidthWindow.ShowMsg(CibaLocalization.GetUI("Prompt", "Mission"), size);
        }
    }
}
