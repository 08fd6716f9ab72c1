/*
 * Shows a pirate mission marker only when the map's RandomMissionShowSub equals showSub and, if
 * conditionMission is positive, that mission has at least one star; otherwise the marker
 * deactivates itself.
 */
using UnityEngine;

public class VSMissionPirate : MonoBehaviour
{
    public int conditionMission;
    public int showSub;
    /// <summary>
    /// Static, so the pirate-appear dialog opens at most once across all pirates, never in hard
    /// mode, and not while a dialog window is already shown.
    /// </summary>
    static bool showMB;

    public void Reload()
    {
        if (VSWorldMapMain.RandomMissionShowSub != showSub)
        {
            gameObject.SetActive(false);
            return;
        }

        // With conditionMission at zero or below, the object's active state is left as it was.
        if (conditionMission > 0)
        {
            if (VSWorldData.missionPass.GetStarCount(conditionMission) <= 0)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
        }

        if (!showMB && !VSSetting.isHard)
        {
            VSDialogStage condtionDialog = VSDialog.Find(VSDialogCondition.WorldMapPirateAppear);
            if (condtionDialog != null && !CibaModalDialogManager.IsWindowInShown("MessageBoxVSDialog"))
            {
                CibaModalDialog condtionMD = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
                condtionMD.GetComponent<VSMsgBoxDialog>().Init(condtionDialog);
                showMB = true;
            }
        }
    }

    private void Start()
    {
        Reload();
    }
}
