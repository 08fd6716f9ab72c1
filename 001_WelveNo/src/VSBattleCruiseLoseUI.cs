/*
 * Defeat screen for a cruise battle. Init stores the mode, mission and difficulty, writes the
 * mission and enemy fleet caption, and hides the panel. PrepareData passes these values to the
 * reward panel with 0 as the last argument. Show reveals the panel and fades in its first child
 * from a callback handed to the reward panel. OnClickReturn loads the lobby scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSBattleCruiseLoseUI : MonoBehaviour
{
    public VS2BattleRewardUI panelReward;
    public Text textMission;

    int _missionId;
    VSGameMode _mode;
    int _diffcult;

    public void Init(VSGameMode mode, int missionId, int diffcult)
    {
        _missionId = missionId;
        _mode = mode;
        _diffcult = diffcult;
        textMission.text = VSUtils.GetGameModeText(mode, diffcult, missionId) + "\n" + VSUtils.GetCruiseFleetName2l(VSSettingBattleCruise.enemyInfo.player.cruiseFleets.Get(VSSettingBattleCruise.player1FleetId), VSSettingBattleCruise.enemyInfo.player);
        gameObject.SetActive(false);
    }

    public void PrepareData()
    {
        panelReward.MissionCompletePrepareData(_mode, _missionId, _diffcult, 0);
    }    

    public void Show()
    {
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        // The first child must carry a CanvasGroup; its alpha is set to 0 so the later fade starts
        // from fully transparent.
        gameObject.transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 0;
        panelReward.Show(() =>
        {
            // SetUpdate(true) makes the fade ignore Time.timeScale, so it still plays if battle
            // time is stopped.
            gameObject.transform.GetChild(0).GetComponent<CanvasGroup>().DOFade(1, 0.15f).SetUpdate(true);
        });
    }

    public void OnClickReturn()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);
        // These static fields name the Cruise page, its CruiseFleetView sub-label and the player's
        // fleet id for the lobby scene that ScreenLoading loads next.
        VSLobbyMain.enterPage = "Cruise";
        VSLobbyMain.enterSubLabel = "CruiseFleetView";
        VSLobbyMain.enterData = VSSettingBattleCruise.player0FleetId;
        ScreenLoading.Load("VSLobby");
        VSLobbyMain.preloadPageScene = string.Empty;
    }
}
