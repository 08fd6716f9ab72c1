/*
 * Drives the world map scene. It registers a static instance, then on start plays the map music
 * and, outside hard mode, decides which popup to open first. A first-visit dialog comes first. If
 * there is none, a story box opens for a passed milestone mission whose story has not played, and
 * otherwise _ShowDialog runs. _ShowDialog also runs once that story box is accepted, and it opens
 * a mission unlock or mission pass dialog if one applies. Reload refreshes the random mission
 * level and then every tracked mission and pirate marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class VSWorldMapMain : MonoBehaviour
{
    public static VSWorldMapMain instance;

    public const int misssionCount = 40;

    private void _OnCloseMB()
    {
    }

    public VSWorldMapUI ui;
    public GameObject tutorialShowPanel;

    private float _refreshTimer;

    private List<VSMissionIcon> missionIcons = new List<VSMissionIcon>();
    private List<VSMissionPirate> missionPirate = new List<VSMissionPirate>();

    public const float worldMapLockPos = 10000f;
    private int _chapterNum = 1;
    private static float[] _chapterLockPos = new float[2] { 2000f, 10000f };

    public static int RandomMissionShowSub;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        // Flips between 0 and 1 each time the map is destroyed, as long as it starts at 0 or 1.
        RandomMissionShowSub = 1 - RandomMissionShowSub;
    }

    private void _ShowDialog()
    {
        VSAudioPlayer.PlayBGM(5);
        VSDialogStage dialogStage = null;
        // Covers indices 0 through misssionCount inclusive, 41 in all.
        for (int i = 0; i <= misssionCount; i++)
        {
            // Only missions with a negative star count are checked for an unlock dialog.
            if (VSWorldData.missionPass.GetStarCount(i) >= 0)
            {
                continue;
            }
            dialogStage = VSDialog.Find(VSDialogCondition.WorldMapMissionUnlock, i);
            // The window check stops a second dialog box from opening while one is already shown.
            // The return then skips the pass-dialog scan.
            if (dialogStage != null && !CibaModalDialogManager.IsWindowInShown("MessageBoxVSDialog"))
            {
                CibaModalDialog dialog = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
                dialog.GetComponent<VSMsgBoxDialog>().Init(dialogStage, tutorialShowPanel);
                return;
            }
        }
        for (int j = 0; j <= misssionCount; j++)
        {
            // Only missions with at least one star are checked for a pass dialog, and the break
            // shows just the first one found.
            if (VSWorldData.missionPass.GetStarCount(j) <= 0)
            {
                continue;
            }
            dialogStage = VSDialog.Find(VSDialogCondition.WorldMapMissionPass, j);
            if (dialogStage != null && !CibaModalDialogManager.IsWindowInShown("MessageBoxVSDialog"))
            {
                CibaModalDialog dialog = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
                dialog.GetComponent<VSMsgBoxDialog>().Init(dialogStage, tutorialShowPanel);
                break;
            }
        }
    }

    private void Start()
    {
        VSAudioPlayer.PlayBGM(5);
        if (VSSetting.isHard)
        {
            return;
        }
        VSDialogStage dialogStage = VSDialog.Find(VSDialogCondition.WorldMapFirst, -1);
        if (dialogStage != null)
        {
            CibaModalDialog dialog = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
            dialog.GetComponent<VSMsgBoxDialog>().Init(dialogStage, tutorialShowPanel);
            return;
        }
        bool storyShown = false;
        // Checks missions 15, 30, 45 and so on up to VSMissionDefine.misssionCount. Story keys are
        // "S" followed by the index.
        for (int i = 15; i <= VSMissionDefine.misssionCount; i += 15)
        {
            if (VSWorldData.missionPass.IsPass(i) && !VSWorldData.dialogPlay.IsStoryPlayed("S" + i))
            {
                VSAudioPlayer.StopBGM();
                storyShown = true;
                // Recorded as played before the box opens, so this story is not offered again
                // later. The break limits each visit to one story.
                VSWorldData.dialogPlay.AddStoryPlay("S" + i);
                Dictionary<ModalDialogExitCode, ModalDialogExitCallback> callbacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
                // Accepting the story box continues with _ShowDialog. When no story is shown, the
                // storyShown flag makes _ShowDialog run right away instead.
                callbacks.Add(ModalDialogExitCode.Accept, delegate
                {
                    _ShowDialog();
                });
                GameObject storyBox = CibaModalDialogManager.ShowOld("MessageBoxStory", callbacks);
                storyBox.GetComponent<VSMsgBoxStory>().Init("S" + i);
                break;
            }
        }
        if (!storyShown)
        {
            _ShowDialog();
        }
    }

    public void Reload()
    {
        // The random level is set from the player base level before each marker's Reload is
        // called.
        VSMissionDefine.missionData.SetRandomLevel(WorldData.playerBase.level);
        missionIcons.ForEach(delegate (VSMissionIcon m)
        {
            m.Reload();
        });
        missionPirate.ForEach(delegate (VSMissionPirate m)
        {
            m.Reload();
        });
    }
}
