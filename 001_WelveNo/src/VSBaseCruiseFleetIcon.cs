/*
 * Shows one cruise fleet's status on a lobby icon, and opens that fleet's view when the icon is
 * clicked. _SetState runs when the icon is enabled and again from Update through a repeat
 * executor. It reads the fleet record for fleetId, loads its sprite, and picks a localized status
 * text, a tips marker and an icon position. A fleet with no record or at level 0 counts as locked,
 * and clicking it pops up the VIP level it needs instead of opening a page. Awake runs before
 * OnEnable and saves the sprite's designed position, which every state reuses.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VSBaseCruiseFleetIcon : MonoBehaviour, IPointerClickHandler {

    public TextMesh textState;
    public ToDoTipsPoint goBattleTips;
    public SpriteRenderer spriteFleetIcon;

    public int fleetId;
    /// <summary>
    /// Designed local position of the fleet sprite, captured once in Awake. Warning states restore
    /// it; the other states move the sprite to x = 0 and keep y and z from here.
    /// </summary>
    protected Vector3 iconPosition;

    protected CibaRepeatExecutor _reUpdate = new CibaRepeatExecutor(true);

    void Awake()
    {
        iconPosition = spriteFleetIcon.transform.localPosition;
    }

    void Start()
    {

    }

    void OnEnable()
    {
        _SetState();
    }


    void _SetState()
    {
        var c = VSWorldData.player.cruiseFleets.Get(fleetId);
        spriteFleetIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "CruiseFleetIcon/" + fleetId);
        // A missing record and level 0 both count as locked; OnPointerClick applies the same test.
        if (c == null || c.level == 0)
        {
            textState.text = CibaLocalization.GetUI("Cruise", "FleetLocked");
            goBattleTips.Show(() => ToDoTipsType.None);
            spriteFleetIcon.transform.localPosition = new Vector3(0, iconPosition.y, iconPosition.z);
        }
        else
        {
            if (c.isInCruising)
            {
                // States 1 and 3 are checked before battleCount, so they show the fail-return text
                // even when battleCount is above zero.
                if (c.battlePlayState == 1 || c.battlePlayState == 3)
                {
                    textState.text = CibaLocalization.FormatUIType("Cruise", "StateFailReturn", c.battleCount);
                    goBattleTips.Show(() => ToDoTipsType.Warn);
                    spriteFleetIcon.transform.localPosition = iconPosition;
                }
                else if (c.battleCount > 0)
                {
                    textState.text = CibaLocalization.FormatUIType("Cruise", "StateBattle", c.battleCount);
                    goBattleTips.Show(() => ToDoTipsType.Warn);
                    spriteFleetIcon.transform.localPosition = iconPosition;
                }
                else
                {
                    textState.text = CibaLocalization.GetUI("Cruise", "StateNoBattle");
                    goBattleTips.Show(() => ToDoTipsType.None);
                    spriteFleetIcon.transform.localPosition = new Vector3(0, iconPosition.y, iconPosition.z);
                }
            }
            else
            {
                textState.text = CibaLocalization.GetUI("Cruise", "StateNoCruise");
                // Only this branch turns off the tips GameObject itself, as well as asking for no
                // tips.
                goBattleTips.gameObject.SetActive(false);
                goBattleTips.Show(() => ToDoTipsType.None);
                spriteFleetIcon.transform.localPosition = new Vector3(0, iconPosition.y, iconPosition.z);
            }
        }
    }

    // Update is called once per frame
    public void Update()
    {
        // Hands _SetState to the executor every frame; the executor's arguments decide how often
        // the refresh actually runs.
        _reUpdate.Update(0.5f, 1, () => _SetState());
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        var c = VSWorldData.player.cruiseFleets.Get(fleetId);

        if (c == null || c.level == 0)
        {
            // Indexes the unlock table directly by fleetId, so every clickable fleetId must be a
            // valid index into CruiseFleetUnlockVipLevelRequire.
            var s = CibaLocalization.FormatSceneType("Msg", "VipLevelRuquire", ConfigMisc.@_.CruiseFleetUnlockVipLevelRequire[fleetId].value);
            CibaPopupTextWindow.ShowMsg(s, eventData.position, 3f);
            VSAudioPlayer.PlayOneShot(VSAudio.UIError, 1f);
            return;
        }

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse, 1f);
        // Unlocked fleets open the Cruise page on its CruiseFleetView sub-label, with fleetId
        // passed as the page data.
        VSLobbyMain.instance.ui.pageManager.Show("Cruise", "CruiseFleetView", fleetId);
    }
}
