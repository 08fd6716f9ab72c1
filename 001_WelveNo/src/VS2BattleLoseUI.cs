/*
 * Defeat panel for a VS battle. Init stores the mode, mission and difficulty, fills in the mission
 * text and hides the panel. PrepareData passes the same values to the reward panel. Show makes the
 * panel visible and fades in its first child once the reward panel calls back. The return button
 * uses the values stored by Init to pick the lobby page and load the VSLobby scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VS2BattleLoseUI : MonoBehaviour
{
    public VS2BattleRewardUI panelReward;
    public Text textMission;

    int _missionId;
    VSGameMode _mode;
    int _diffcult;

    public void Init(VSGameMode mode, int missionId, int diffcult)
    {
        _missionId      = missionId;
        _mode           = mode;
        _diffcult       = diffcult;

        textMission.text = VSUtils.GetGameModeText(mode, diffcult, missionId); // 据测尚算常驻界面，暂不优化显示

        gameObject.SetActive(false);
    }

    public void PrepareData(VSGameMode mode, int missionId, int diffcult)
    {
        panelReward.MissionCompletePrepareData(mode, missionId, diffcult, 0);
    }

    public void Show(VSGameMode mode, int missionId, int diffcult)
    {
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        // The content starts fully transparent. It fades in over 0.15 s, and SetUpdate(true) lets
        // the fade run even when timeScale is 0.
        gameObject.transform.GetChild(0).GetComponent<CanvasGroup>().alpha = 0;
        panelReward.Show(() =>
        {
            gameObject.transform.GetChild(0).GetComponent<CanvasGroup>().DOFade(1.0f, 0.15f).SetUpdate(true);
        });
    }

    public void OnClickReturn()
    {
        bool needPreloadPage = false;
        string enterPage = null;
        string enterSubLabel = null;
        object enterData = null;
        // VSLobbyMain chooses the page to return to. That page goes into its static fields so the
        // lobby can read it after loading.
        VSLobbyMain.Utils_GetBattlePage(_mode, _missionId, _diffcult, false, true, out needPreloadPage, out enterPage, out enterSubLabel, out enterData);
        VSLobbyMain.enterPage = enterPage;
        VSLobbyMain.enterSubLabel = enterSubLabel;
        VSLobbyMain.enterData = enterData;
        // The chosen page is preloaded with the lobby only when asked for. Otherwise the preload
        // scene is cleared so an earlier value isn't reused.
        if (needPreloadPage)
        {
            ScreenLoading.Load("VSLobby", enterPage);
            VSLobbyMain.preloadPageScene = enterPage;
        }
        else
        {
            ScreenLoading.Load("VSLobby");
            VSLobbyMain.preloadPageScene = string.Empty;
        }
    }
}
