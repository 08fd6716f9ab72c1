/*
 * One stat cell of a unit info panel, whose GameObject name chooses which statistic of an
 * AssembleUnit it shows. MC_Show writes a short value into the "Value" child Text and builds a
 * longer multi-line description in info. Pressing the cell plays the click sound and, when info
 * has text, pops that description up at the pointer. A name that matches no case leaves both the
 * text and info as they were.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AssembleUnitInfo_CharItem : MonoBehaviour
    , IPointerDownHandler
{
    /// <summary>
    /// An empty string means "nothing to explain", and OnPointerDown then only plays the sound.
    /// </summary>
    string info = string.Empty;
    private Text textValue;

    void Awake()
    {
    }

    public void MC_Show(AssembleUnit unit)
    {
        // The child is looked up on every call, so a child named "Value" holding a Text must
        // exist.
        textValue = transform.Find("Value").GetComponent<UnityEngine.UI.Text>();
        switch (this.name)
        {
            case "HP":
                {
                    float h = unit.hp;
                    // The cast truncates, so an hp of 152.7 shows as "152".
                    textValue.text = ((int)h).ToString();

                    this.info = unit.mainInfo.ToHpText() + '\n';
                    this.info += unit.mainInfo.ToDefenceText();
                    break;
                }
            case "MoveSpeed":
                {
                    float h = unit.engine.moveSpeed;
                    textValue.text = unit.engine.moveSpeed.ToString();

                    this.info = unit.engineInfo.ToMoveSpeedText();
                    break;
                }
            // Shield details appear only when a shield exists and its hp is above zero. Otherwise
            // the cell shows "0" and info is cleared, so a press gives no popup.
            case "ShieldHP":
                if (unit.shield != null && unit.shield.hp > 0)
                {
                    float h = unit.shield.hp;
                    textValue.text = ((int)h).ToString();
                    this.info = unit.shieldInfo.ToHpText() + '\n';
                    this.info += unit.shieldInfo.ToDefenceText() + '\n';
                    this.info += unit.shieldInfo.ToRpsText();
                }
                else
                {
                    textValue.text = "0";
                    this.info = string.Empty;
                }
                break;
            case "Attack":
                // The cell value and the first popup line read the same summaryAttr entry by its
                // AttrId index, and the second popup line adds DPH.
                textValue.text = unit.summaryAttr[(int)AttrId.AttCoeff_ePSDPS].ToString();

                this.info = CibaLocalization.GetCore("UnitSummaryAttr", "Dps")
                    + " " + unit.summaryAttr[(int)AttrId.AttCoeff_ePSDPS].ToString() + '\n';

                this.info += CibaLocalization.GetCore("UnitSummaryAttr", "Dph")
                    + " " + unit.summaryAttr[(int)AttrId.DPH].ToString();
                break;
            case "Power":
                // Shows power used over supply, for example "12/20".
                textValue.text = unit.curPowerUsed + "/" + unit.powerSupply;

                this.info = unit.mainInfo.ToPowerSupplyText() + '\n'
                    + Const.AttributeText("PowerUsed", unit.curPowerUsed.ToString());
                break;
            case "Armor":
                textValue.text = unit.summaryAttr[(int)AttrId.amr_fPSArmor].ToString();

                this.info = CibaLocalization.GetCore("UnitSummaryAttr", "Armor")
                    + " " + unit.summaryAttr[(int)AttrId.amr_fPSArmor].ToString() + '\n';
                this.info += CibaLocalization.GetCore("UnitSummaryAttr", "ArmorHp")
                    + " " + unit.summaryAttr[(int)AttrId.ArmorHP].ToString();
                break;
            case "Score":
                {
                    int s = unit.score;
                    textValue.text = s.ToString();

                    this.info = CibaLocalization.Get("Score") + " " + s;
                    break;
                }
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        // Cells whose info was cleared, such as one for a missing shield, skip the popup.
        if (info != string.Empty)
        {
            RectTransform rt = GetComponent<RectTransform>();
            CibaPopupTextWindow.ShowMsg(info, data.position, 60.0f);
        }
    }
}
