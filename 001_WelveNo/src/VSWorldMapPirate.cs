/*
 * Map marker for pirate mode. Once login finishes, it shows or hides its icon, label, chapter
 * links and collider depending on whether pirate mode is open. A short tap stores the marker's
 * pirate mode on the info box, briefly locks the map camera and opens the pirate info window. A
 * static flag blocks further taps while that window is open. The flag is cleared by the window's
 * exit callback or when any marker is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class VSWorldMapPirate : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    public GameObject goIcon;
    public GameObject _name;
    public GameObject[] toChapter;
    public VSPirateMode pirateMode;

    private bool clickStart;

    private float clickTimer;

    private bool _locked;

    /// <summary>
    /// Shared by all instances, so one open window blocks taps on every pirate marker.
    /// </summary>
    private static bool clickDisable;

    private void Update()
    {
        if (clickStart)
        {
            clickTimer += Time.deltaTime;
        }
    }

    private void OnEnable()
    {
        clickDisable = false;
    }

    private IEnumerator Start()
    {
        // Nothing is shown or hidden until GameClient reports a finished login.
        yield return new WaitUntil(() => GameClient.isLoginOK);
        if (VSWorldData.missionPass.IsPirateModeOpen())
        {
            goIcon.SetActive(true);
            _name.SetActive(true);
            GameObject[] toChapterObjects = toChapter;
            for (int i = 0; i < toChapterObjects.Length; i++)
            {
                toChapterObjects[i].SetActive(true);
            }
            GetComponent<Collider2D>().enabled = true;
        }
        else
        {
            goIcon.SetActive(false);
            _name.SetActive(false);
            GameObject[] toChapterObjects = toChapter;
            for (int i = 0; i < toChapterObjects.Length; i++)
            {
                toChapterObjects[i].SetActive(false);
            }
            GetComponent<Collider2D>().enabled = false;
        }
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Counts as a tap only if held no more than 0.5 seconds and moved no more than 12 pixels
        // (144 is 12 squared). This keeps drags across the map from opening the window.
        if (!(clickTimer > 0.5f) && !((data.position - data.pressPosition).sqrMagnitude > 144f) && !clickDisable)
        {
            VSMsgBoxBattlePirateInfo.pirateMode = pirateMode;
            VSWorldMapCamera.current.LockForAMoment();
            ShowMsgBox();
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        clickStart = true;
        clickTimer = 0f;
    }

    public static void ShowMsgBox()
    {
        VSMsgBoxBattlePirateInfo msgBox = VSMsgBoxBattlePirateInfo.ShowSubWindow();
        msgBox.SetExitCallback(ModalDialogExitCode.ExitAll, delegate
        {
            LobbyPageManager.CurPage.OnSubWindowClose();
            clickDisable = false;
        });
        // Set after the exit callback is registered. The callback clears it and tells the current
        // lobby page that its sub window closed.
        clickDisable = true;
    }

    public static List<SPageLabelButtonInfo> GetBattleInfoSubLabelButtonInfo()
    {
        List<SPageLabelButtonInfo> labelButtonInfo = new List<SPageLabelButtonInfo>();
        // Builds two label buttons: Fleet opens the fleet page, and Close exits the pirate info
        // box with ExitAll.
        labelButtonInfo.Add(new SPageLabelButtonInfo("Fleet", delegate
        {
            LobbyPageManager.instance.Show("Fleet");
        }));
        labelButtonInfo.Add(new SPageLabelButtonInfo("Close", delegate
        {
            VSLobbyMain.pageMDManager.Exit("MessageBoxBattlePirateInfo", ModalDialogExitCode.ExitAll);
        }));
        return labelButtonInfo;
    }
}
