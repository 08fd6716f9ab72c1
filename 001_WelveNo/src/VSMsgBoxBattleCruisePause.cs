/*
 * Pause dialog for a cruise battle. Show slides the main panel in from x = -1080 and fades the
 * background to half alpha. Hide slides the panel out to x = 1080 and deactivates it once the
 * slide ends. Init fills the mission caption and the localized help text, and the quit button
 * calls Quit on the battle's main instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSMsgBoxBattleCruisePause : CibaModalDialog
{
    public Button quitButton;
    public Button helpButton;
    public Text textHelp;
    public Text textMission;
    public GameObject mainPanel;
    public Image imageBackground;

    public override void Show()
    {
        gameObject.SetActive(true);
        shown = true;
        // Every tween is tagged with this dialog as its id. Killing them first stops an unfinished
        // Hide, so its OnComplete cannot deactivate the dialog that is now being shown.
        DOTween.Kill(this);
        mainPanel.transform.localPosition = Vector3.zero;
        // From() makes -1080 the start value and the current x of 0 the end. SetUpdate(true) keeps
        // the slide moving while the game is paused.
        mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetUpdate(true).SetId(this);
        imageBackground.color = CibaColor.Alpha(imageBackground.color, 0);
        imageBackground.DOFade(0.5f, 0.15f).SetUpdate(true).SetId(this);
    }

    public override void Hide()
    {
        shown = false;
        DOTween.Kill(this);
        // Snaps the panel to the centre first, so a half-finished slide-in still exits from x = 0.
        mainPanel.transform.localPosition = Vector3.zero;
        mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).SetId(this).OnComplete(() =>
        {
            // Deactivates only after the slide ends; a later Show kills this tween before the
            // callback can run.
            gameObject.SetActive(false);
        });
        imageBackground.DOFade(0, 0.15f).SetUpdate(true).SetId(this);
    }

    void Start()
    {
        quitButton.onClick.AddListener(OnClickQuitButton);
        helpButton.onClick.AddListener(OnClickHelpButton);
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void Init()
    {
        textMission.text = VSUtils.GetGameModeText(VSBattle.gameMode, VSBattle.diffcult, VSBattle.missionId) + "\n" + VSUtils.GetCruiseFleetName2l(VSSettingBattleCruise.enemyInfo.player.cruiseFleets.Get(VSSettingBattleCruise.player1FleetId), VSSettingBattleCruise.enemyInfo.player);
        textHelp.text = CibaLocalization.GetUI("BattleCruise", "PauseHelp");

    }

    void OnClickQuitButton()
    {
        VSBattleCruiseMain.instance.Quit();
    }

    void OnClickHelpButton()
    {
        
    }
}
