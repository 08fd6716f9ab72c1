/*
 * Lobby page that hosts the world map. Show prepares the map camera, rebuilds the main label
 * buttons and, when asked for that sub label, reopens the pirate info box. SceneShowFirstGameRun
 * plays the camera's first-run scene and resets the enabled background layers.
 */
using DG.Tweening;
using UnityEngine;

public class VSWorldPage : LobbyPagePanel
{
    public static VSWorldPage instance;

    public VSWorldMapCamera worldCamera;

    private void Awake()
    {
        instance = this;
    }

    public void SceneShowFirstGameRun()
    {
        worldCamera.SceneShowFirstGameRun();
        // GetComponentsInChildren without arguments skips inactive objects, and disabled movers
        // are skipped below.
        VSWorldMapBackgroundLayerMover[] componentsInChildren = GetComponentsInChildren<VSWorldMapBackgroundLayerMover>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            if (componentsInChildren[i].enabled)
            {
                componentsInChildren[i].InitPosition();
            }
        }
    }

    public override void Show(string subLabel, object data, bool newOpenOrGoBack)
    {
        // Stays true for the whole setup and is cleared at the end.
        inPageInitShow = true;
        ClearSubWindowBackupStack();
        _ShowPageGO();
        worldCamera.GetComponent<VSWorldMapCameraScreenAdjust>().Init();
        worldCamera.SetCurrent();
        // data must be null or a BattleEnterInfo, because any other type makes the cast throw.
        worldCamera.WorldFirstFocus((BattleEnterInfo)data);
        // Cleared first, so repeated Show calls do not stack duplicate buttons.
        mainLabelButtonInfo.Clear();
        mainLabelButtonInfo.Add(new SPageLabelButtonInfo("More", OnClickMore, ToDoCheckMore));
        MainLabelAddGoBack();
        if (subLabel == "BattlePirateInfo")
        {
            // subWindow and data are reset before the pirate box is opened on top of the default
            // page UI.
            subWindow = string.Empty;
            this.data = null;
            _ShowDefaultPageUI();
            // On a fresh open, input is blocked for 1.25 seconds before the box appears. When
            // returning to the page, it opens at once.
            if (newOpenOrGoBack)
            {
                FullScreenBlockController.instance.inputBlock.Show();
                DOVirtual.DelayedCall(1.25f, delegate
                {
                    FullScreenBlockController.instance.inputBlock.Hide();
                    VSMsgBoxBattlePirateInfo.ShowSubWindow();
                });
            }
            else
            {
                VSMsgBoxBattlePirateInfo.ShowSubWindow();
            }
        }
        else
        {
            _ShowDefaultPageUI();
        }
        GlobalPlayer.InitDefault();
        // Resets the time scale to normal speed on every show.
        Time.timeScale = 1f;
        inPageInitShow = false;
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnClickMore()
    {
        CibaModalDialogManager.ShowWindow("MessageBoxMore");
    }

    private ToDoTipsType ToDoCheckMore()
    {
        // The More button shows a normal tip only while there is new mail.
        if (VSWorldData.HasNewMail())
        {
            return ToDoTipsType.Normal;
        }
        return ToDoTipsType.None;
    }
}
