/*
 * Drives the previous and next buttons that step through the player's unitIdList in the unit
 * editor. Each unit change stores the id and disables Next on the last entry and Prev on the
 * first. A click finds the current index and raises UnitChange for the neighbouring id, keeping
 * the current slot layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSUnitEditorUnitSelect : MonoBehaviour, ICibaSceneInit
{
    public Button buttonNext;
    public Button buttonPrev;

    private int curUnitId;

    public void SceneInit()
    {
        VSUnitEditorUIEvent.onUnitChange += OnUnitChange;
    }

    private void Awake()
    {
        buttonPrev.onClick.AddListener(OnClickPrev);
        buttonNext.onClick.AddListener(OnClickNext);
    }

    private void OnUnitChange(int unitId)
    {
        curUnitId = unitId;

        _Set();
    }

    private void Update()
    {
    }

    private void _Set()
    {
        // Example: with ids [7, 9, 12], id 9 gives index 1 and enables both buttons, while id 12
        // disables Next; a missing id gives -1, which leaves both enabled but makes the click
        // handlers return.
        int index = WorldData.player.customUnits.unitIdList.FindIndex((int id) =>
        {
            return id == curUnitId;
        });
        buttonNext.interactable = index != WorldData.player.customUnits.unitIdList.Count - 1;
        buttonPrev.interactable = index != 0;
    }

    private void OnClickPrev()
    {
        int index = WorldData.player.customUnits.unitIdList.FindIndex((int id) =>
        {
            return id == curUnitId;
        });
        if (index == -1 || index == 0)
        {
            return;
        }
        index--;
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        int unitId = WorldData.player.customUnits.unitIdList[index];
        VSUnitEditorUIEvent.UnitChange(unitId, VSUnitEditorUIEvent.curSlotLayer);
    }

    private void OnClickNext()
    {
        int index = WorldData.player.customUnits.unitIdList.FindIndex((int id) =>
        {
            return id == curUnitId;
        });
        if (index == -1 || index == WorldData.player.customUnits.unitIdList.Count - 1)
        {
            return;
        }
        index++;
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        int unitId = WorldData.player.customUnits.unitIdList[index];
        VSUnitEditorUIEvent.UnitChange(unitId, VSUnitEditorUIEvent.curSlotLayer);
    }
}
