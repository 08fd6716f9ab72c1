/*
 * One stat row of a unit info panel. The GameObject's name picks the stat, and Show fills the
 * Value text and a tooltip string, or hides the row when the stat does not apply. Pressing the row
 * pops that tooltip up at the pointer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VS2GenericInfo_CharInfoItem : MonoBehaviour, IPointerDownHandler
{
    private Text textValue;
    private GameObject icon;

    /// <summary>
    /// Tooltip text from the last Show; it is only overwritten for stats that stay visible.
    /// </summary>
    private string info = string.Empty;

    public float barLength = 200;

    void Awake()
    {
        // Expects child objects named Value and Icon; if Value is missing, Find returns null and
        // the GetComponent call throws.
        textValue = transform.Find("Value").GetComponent<Text>();
        icon = transform.Find("Icon").gameObject;
    }

    public void EnableItem()
    {
        gameObject.SetActive(true);
    }

    public void DisableItem()
    {
        gameObject.SetActive(false);
    }

    public void Show(Unit unit, bool isHighHp = false)
    {
        EnableItem();

        PartInfoCollector partinfo = new PartInfoCollector();

        Weapon weapon = unit.GetComponent<Weapon>();

        // A name that matches no case leaves the row enabled, with its text and tooltip unchanged.
        switch (name)
        {
            case "Score":
                int score = unit.score;

                textValue.text = score.ToString();

                info = CibaLocalization.Get("Score") + " " + score;
                break;
            case "HP":
                textValue.text = unit.hp.ToString();

                unit.mainInfo.ToInfoText(partinfo);

                info = partinfo.ToString();
                break;
            case "MoveSpeed":
                // Speeds of 1 or less hide the row; this break leaves the switch, so the text
                // below is skipped.
                if (unit.engine.moveSpeed <= 1)
                {
                    DisableItem();
                    break;
                }

                textValue.text = unit.engine.moveSpeed.ToString();

                unit.engineInfo.ToInfoText(partinfo);

                info = partinfo.ToString();
                break;
            case "ShieldHP":
                // The row is hidden for units with no shield, a zero shield, or any name
                // containing Turret.
                if (unit.shield == null || unit.shield.hp == 0 || unit.name.Contains("Turret"))
                {
                    DisableItem();
                }
                else
                {
                    textValue.text = unit.shield.hp.ToString();

                    unit.shieldInfo.ToInfoText(partinfo);

                    info = partinfo.ToString();
                }
                break;
            case "Attack":
                if (weapon == null || weapon.attackInfo.attack == 0)
                {
                    DisableItem();
                }
                else
                {
                    // Shows damage per second rounded by f0, so 12.6 becomes 13, while the tooltip
                    // lists the weapon's full info.
                    textValue.text = weapon.dps.ToString("f0");

                    weapon.weaponInfo.ToInfoText(weapon, partinfo);

                    info = partinfo.ToString();
                }
                break;
            case "FireDistance":
                // Uses the same visibility rule as Attack, so both rows appear or vanish together.
                if (weapon == null || weapon.attackInfo.attack == 0)
                {
                    DisableItem();
                }
                else
                {
                    textValue.text = weapon.weaponInfo.fireDistance.ToString("f0");

                    info = weapon.weaponInfo.ToFireDistanceText();
                }
                break;
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1.0f);
        RectTransform rt = GetComponent<RectTransform>();
        CibaPopupTextWindow.ShowMsg(info, data.position, 60);
    }
}
