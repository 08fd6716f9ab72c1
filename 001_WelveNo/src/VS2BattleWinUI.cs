/*
 * Battle win panel. Init stores the mission and writes the quest descriptions while the panel is
 * briefly active; PrepareData forwards the mission-complete request to the reward panel; Show then
 * marks each quest with a star and colour and keeps the panel's first child transparent until the
 * reward panel reports ready, then fades it in. OnClickReturn stops the reward countdown and loads
 * the lobby at the page VSLobbyMain picks for this mission.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗获胜ui
/// </summary>
public class VS2BattleWinUI : MonoBehaviour {

    public Text[] textQuest;

    public Image[] imageQuest;

    public Sprite spriteStarOn;

    public Sprite spriteStarOff;

    public Text textMission;

    public VS2BattleRewardUI panelReward;
    
    int _missionId;
    VSGameMode _mode;
    int _diffcult;

    public void Init(VSGameMode mode, int missionId, int diffcult) {
        _missionId = missionId;
        _mode = mode;
        _diffcult = diffcult;

        // Active only while the texts are set; hidden again at the end of Init.
        gameObject.SetActive(true);
        textMission.text = VSUtils.GetGameModeText(mode, diffcult, missionId);
        VSMissionData.Mission mission = VSMissionDefine.missionData.Get(mode, missionId, diffcult);

        textQuest[0].text = CibaLocalization.Format("QuestType", mission.quest.quest1.ToString(), mission.quest.questParam1);

        //战役做特殊处理
        if (mode == VSGameMode.Mission && VSUtils.IsPreludeMission(missionId)) {
            //如果是战役的话 则不显示后面的任务
        }
        else {
            // Prelude missions in Mission mode get only the first quest text.
            textQuest[1].text = CibaLocalization.Format("QuestType", mission.quest.quest2.ToString(), mission.quest.questParam2);
            textQuest[2].text = CibaLocalization.Format("QuestType", mission.quest.quest3.ToString(), mission.quest.questParam3);
        }

        gameObject.SetActive(false);
    }

    //对上面的show拆分
    public void PrepareData(VSGameMode mode, int missionId, int diffcult, bool[] questComplete, int star) {
        // Must run before Show, since the reward panel waits on the request started here.
        panelReward.MissionCompletePrepareData(mode, missionId, diffcult, star);
    }
    
    public void Show(VSGameMode mode, int missionId, int diffcult, bool[] questComplete, int star) {
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        // The content stays invisible until the reward panel calls back, then fades in over 0.15 s
        // of unscaled time.
        gameObject.transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 0f;
        panelReward.Show(() => {
            gameObject.transform.GetChild(0).GetComponent<CanvasGroup>().DOFade(1, .15f).SetUpdate(true);
        });

        //战役做特殊处理
        if (mode == VSGameMode.Mission && VSUtils.IsPreludeMission(missionId)) {
            //如果是战役的话 则不显示后面的任务
            textQuest[1].gameObject.SetActive(false);
            textQuest[2].gameObject.SetActive(false);
            imageQuest[1].gameObject.SetActive(false);
            imageQuest[2].gameObject.SetActive(false);
        }

        // questComplete and both arrays need at least three entries. Completed quests past the
        // first get the PassMoneyStarAdd suffix appended to the text Init wrote, so a second Show
        // without Init appends it again.
        for (int i = 0; i < 3; i++) {
            if (questComplete[i] && i != 0) {
                textQuest[i].text += CibaLocalization.GetUI("PassMoneyStarAdd");
            }
            textQuest[i].color = !questComplete[i] ? Color.grey : Color.green;
            imageQuest[i].sprite = !questComplete[i] ? spriteStarOff : spriteStarOn;
        }
    }
    
    public void OnClickReturn() {
        // Stopped first so the countdown cannot claim the reward while the scene is leaving.
        panelReward.StopAutoGetVideoReward();
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        bool preload;

        string enterPage;
        string enterSubLabel;
        object enterData;

        VSLobbyMain.Utils_GetBattlePage(_mode, _missionId, _diffcult, false, true, out preload, out enterPage, out enterSubLabel, out enterData);
        VSLobbyMain.enterPage = enterPage;
        VSLobbyMain.enterSubLabel = enterSubLabel;
        VSLobbyMain.enterData = enterData;

        // With preload the page goes to the loader and is remembered; otherwise the remembered
        // preload page is cleared.
        if (preload) {            
            ScreenLoading.Load("VSLobby", enterPage);
            VSLobbyMain.preloadPageScene = enterPage;
        } else {
            ScreenLoading.Load("VSLobby");
            VSLobbyMain.preloadPageScene = string.Empty;
        }
    }
}
