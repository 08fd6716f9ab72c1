/*
 * Icon button that displays one unit from a mission or pirate definition. An Init method builds a
 * VS2GenericSource for unit idx, using a freshly created PlayerData set by LoadNone and the
 * invisible exhibit node. It then broadcasts the source as MC_Show to this object and its
 * children. A click opens a popup info window chosen by the source type, placed according to which
 * screen half the icon is in. OnClick reads source, so one Init call must come first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSMissionComptuerUnitIcon : MonoBehaviour
{
    private VS2GenericSource source;

    private void Awake()
    {
        // The Button is added at runtime, so the prefab does not need one.
        gameObject.AddComponent<Button>().onClick.AddListener(OnClick);
    }

    public void InitFromMission(int missionId, int idx)
    {
        var mission = VSMissionDefine.missionData.Get(VSGameMode.Mission, missionId, VSSetting.diffcultShown);

        string unitName = mission.units[idx].name;

        PlayerData player = new PlayerData();
        player.LoadNone();

        // Names known to VSUnitConfigDefine become Unit sources; any other name goes through the
        // constructor that takes no GenericType.
        if (VSUnitConfigDefine.Has(unitName))
        {
            source = new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, player, GenericType.Unit, unitName);
        }
        else
        {
            // Removes the five-character "_Boss" suffix from Human_ names, so "Human_X_Boss"
            // becomes "Human_X" before the lookup.
            if (unitName.EndsWith("_Boss") && unitName.StartsWith("Human_"))
            {
                unitName = unitName.Substring(0, unitName.Length - 5);
            }
            source = new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, player, unitName);
        }

        // DontRequireReceiver avoids an error when no component on this object or its children
        // handles MC_Show.
        BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
    }
    public void InitFromPirate(int missionId, int idx)
    {
        var mission = VSMissionDefine.missionData.Get(VSGameMode.Pirate, missionId, VSSetting.diffcultShown);

        string unitName = mission.units[idx].name;

        PlayerData player = new PlayerData();
        player.LoadNone();

        source = new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, player, GenericType.Unit, unitName);

        BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
    }

    public void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        // A null camera converts the position as for a screen-space overlay canvas.
        Vector2 screenOffset = RectTransformUtility.WorldToScreenPoint(null, transform.position);

        // Icons in the top half pass dirUp true with offset (0, −1); icons in the lower half pass
        // false with (0, 1).
        bool dirUp = screenOffset.y > Screen.height / 2 ? true : false;
        Vector2 position = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, dirUp ? new Vector2(0f, -1f) : new Vector2(0f, 1f));

        // Sources of any other type open no window.
        if (source.type == GenericType.Unit)
        {
            var windowName = "PopupComputerUnitInfoWindow";
            CibaModalDialogManager.ShowWindow(windowName).SetId(this)
                .Get<CibaModalDialogPopup>().Show(position, dirUp)
                .GetComponent<VS2GenericInfoMainPanel>().Show(source, null);
        }
        else if (source.type == GenericType.PrefabUnit)
        {
            var windowName = "PopupComputerPrefabUnitInfoWindow";
            CibaModalDialogManager.ShowWindow(windowName).SetId(this)
                .Get<CibaModalDialogPopup>().Show(position, dirUp)
                .GetComponent<VS2GenericInfoMainPanel>().Show(source, null);
        }
    }
}
