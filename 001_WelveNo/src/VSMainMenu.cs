/*
 * Runs the main menu scene. Awake shows the loading overlay, sets up scene state and difficulty,
 * and starts ads (unless topUp.contract1 is set) and in-app purchases. Start hides the overlay,
 * starts music, matches the mute icon to the sound setting, and may schedule a first-run dialog.
 * Button handlers play a click, then either load a scene or open a modal dialog. Opening a dialog
 * swaps mainMenu for panelState, and the dialog's Close callback swaps them back through
 * _OnCloseMB. Each frame, Update moves the units in _units toward their destinations, then
 * refreshes world time and the shop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class VSMainMenu : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; VSMissionSelectButton reaches loadingShow through it,
    /// so it is only usable while this scene is alive.
    /// </summary>
    public static VSMainMenu instance = null;

    public GameObject mainMenu;
    public GameObject panelState;
    public GameObject loadingShow;

    public Image imageMute;
    public Sprite spriteMuteOff;
    public Sprite spriteMuteOn;

    public GameObject tutorialPanel;

    public RectTransform rtEndlessButton;

    internal List<Unit> _units = new List<Unit>();
    /// <summary>
    /// Parallel to _units: entry i is the target of _units[i], so both lists must stay the same
    /// length or Update indexes past the end.
    /// </summary>
    internal List<Vector3> _unitsDest = new List<Vector3>();

    public void OnClickStartGame ()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        ScreenLoading.Load("VSWorldMap");
    }

    public void OnClickEndless()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        ScreenLoading.Load("VSEndless");
    }
    public void OnClickDailySign()
    {
        // When network time is not in an OK state, only an error sound plays and no dialog opens.
        if (!CibaNetworkTime.isStateOK)
        {
            VSAudioPlayer.PlayOneShot(VSAudio.UIError, 1f);
            return;
        }
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        var dict = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
        dict.Add(ModalDialogExitCode.Close, (CibaModalDialog md) => { _OnCloseMB(); });
        var mb = CibaModalDialogManager.ShowOld("MessageBoxDailySign", dict);

        // Panels are swapped only if a dialog came back; otherwise the menu stays as it was and no
        // Close callback will restore it.
        if (mb)
        {
            panelState.SetActive(true);
            mainMenu.SetActive(false);
        }
    }

    public void OnClickShop()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        var dict = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
        dict.Add(ModalDialogExitCode.Close, (CibaModalDialog md) => { _OnCloseMB(); });
        var mb = CibaModalDialogManager.ShowOld("MessageBoxShop", dict);

        if (mb)
        {
            panelState.SetActive(true);
            mainMenu.SetActive(false);
        }
    }

    /// <summary>
    /// Close callback for dialogs opened from this menu; undoes the panel swap made when they
    /// opened.
    /// </summary>
    internal void _OnCloseMB()
    {
        panelState.SetActive(false);
        mainMenu.SetActive(true);
    }

    public void OnClickMute()
    {
        // Toggles first and then reads the new state, so the icon reflects the setting now in
        // effect.
        VSAudioPlayer.EnableSound(!VSAudioPlayer.IsEnable());
        if (VSAudioPlayer.IsEnable())
            imageMute.sprite = spriteMuteOff;
        else
            imageMute.sprite = spriteMuteOn;

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
    }

    public void OnClickRestore()
    {
        CibaAppTool.IAPRestore();
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
    }

    public void OnClickEffectTest()
    {
    }

	void Awake ()
	{
        instance = this;
        Common.InitScene(GameState.MainMenu);
        VSMissionDefine.SetDiffcult();

        // The overlay shown here is hidden again in Start, so it covers only the setup done in
        // Awake.
        loadingShow.SetActive(true);
        panelState.SetActive(false);
        if (!VSWorldData.topUp.contract1)
        {
            CibaAppTool.AutoAdsInit();
        }

        ShopMain.InitIAPAndAds();
    }
    internal void BuildUnit()
    {
    }

	internal void Start ()
    {
        VSAudioPlayer.PlayBGM(5);

        mainMenu.SetActive(true);
        loadingShow.SetActive(false);
        BuildUnit();
        if (VSAudioPlayer.IsEnable())
            imageMute.sprite = spriteMuteOff;
        else
            imageMute.sprite = spriteMuteOn;

        CibaAppTool.InitSystemUtils();
        CibaAppTool.AnalyticsInit();
        CibaAppTool.AutoAdsInit();

        if (!VSWorldData.topUp.contract1)
        {
            CibaAppTool.AutoAdsPrepareInterstitial();
            CibaAppTool.AutoAdsPrepareRewardedVideo();
        }

        // Invoke calls the method by its string name after 0.45 s, so renaming _ShowMainMenuFirst
        // stops it silently.
        if (!VSWorldData.missionPass.IsPass(1, 0))
        {
            Invoke("_ShowMainMenuFirst",0.45f);
        }
    }
    private void _ShowMainMenuFirst()
    {
        // If no dialog stage matches MainMenuFirst, nothing is shown.
        var stage = VSDialog.Find(VSDialogCondition.MainMenuFirst);
        if (stage != null)
        {
            var mb = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
            mb.GetComponent<VSMsgBoxDialog>().Init(stage, tutorialPanel);
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }
    internal void Update()
    {
        bool allDoneCome = true;
        // A unit counts as arrived once its x is within 0.1 of the target x or past it; y and z
        // are not checked. Example: target x 10, x 9.95 arrives, x 9.85 does not.
        for (int i=0; i<_units.Count; i++)
        {
            _units[i].mainFrame.flameCtrl.Start(0);
            _units[i].MoveTo(_unitsDest[i]);

            var pos = _units[i].transform.position;
            if (pos.x < _unitsDest[i].x - 0.1f)
            {
                allDoneCome = false;
            }
        }

        // With an empty _units list the flag stays true, so BuildUnit runs every frame.
        if (allDoneCome)
        {
            for (int i = 0; i < _units.Count; i++)
            {
                DestroyObject(_units[i].gameObject);
            }
            _units.Clear();
            BuildUnit();
        }

        // Both refreshes run every frame, whatever the units are doing.
        VSWorldData.TimeRefresh();
        ShopMain.Update();
    }
}
