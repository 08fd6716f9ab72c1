/*
 * One stat-point row, whose object name is parsed as the stat index. MC_Show reads the unit's
 * total for that index, fills the name, growth and tooltip texts, and refreshes the add button.
 * Update then moves the shown number toward that total through CibaGradientNumber. The optional
 * "Button" child spends free points: OnCheckAdd gates it, OnClickAdd adds points and recalculates
 * the unit, and OnClickError shows the refusal reason. Update writes to textValue, which is found
 * in MC_Show, so MC_Show must run before the first Update.
 */
using WelveNo;
using AlviTec;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AssembleUnitInfo_StatPoint : MonoBehaviour
    , IPointerDownHandler
{
    Text textName;
    Text textValue;
    Text textValueAdd;

    CibaNetButton button;
    string info = string.Empty;
    /// <summary>
    /// Set in Awake from the object name. A name of "2" reads statPoints[2], and a name that is not
    /// an integer makes int.Parse throw.
    /// </summary>
    int index;
    int statPointTotal = 0;
    /// <summary>
    /// Remembered so that a new unit can be told apart from the same unit being shown again.
    /// </summary>
    AssembleUnit curUnit;

    CibaGradientNumber _gn = new CibaGradientNumber(0, 5, 0.25f);

    void Awake()
    {
        Transform tr = transform.Find("Button");
        if (tr != null)
        {
            button = tr.GetComponent<CibaNetButton>();
            button.AddListener(OnClickAdd, OnCheckAdd, OnClickError);
        }
        // Parsed after the button is wired, so the row name is the only source of the stat index.
        index = int.Parse(this.name);
    }

    public void MC_Show(AssembleUnit unit)
    {
        textName = transform.Find("Name").GetComponent<UnityEngine.UI.Text>();
        textValue = transform.Find("Value").GetComponent<UnityEngine.UI.Text>();
        textValueAdd = transform.Find("ValueAdd").GetComponent<UnityEngine.UI.Text>();

        statPointTotal = unit.statPoint.statPoints[index];

        textName.text = CibaLocalization.Get("StatPointShort", "i" + index.ToString());
        textValueAdd.text = unit.statPointGrowth.ToValueAddText(index);

        // Init receives 0 when a different unit is shown and the current total when the same unit
        // is shown again.
        if (curUnit != unit)
        {
            _gn.Init(0);
        }
        else
        {
            _gn.Init(statPointTotal);
        }
        curUnit = unit;

        // The tooltip holds a localized title with the highlighted short stat name, then the
        // growth info, a blank line, and the gain summary for this index.
        info = CibaLocalization.Get("StatPoint")
            + " " + AttributeValueFmt.Highlight2(CibaLocalization.Get("StatPointShort", "i" + index)) + '\n'
            + unit.statPointGrowth.ToInfoText(index) + '\n' + '\n'  
            + unit.statPoint.GetGainTextTotal(index);

        if (button != null)
        {
            button.UpdateState();
        }
    }

    private void Update()
    {
        // Each frame sets the target, shows the current value truncated to int, and then advances
        // by unscaled time.
        _gn.Set(statPointTotal);
        textValue.text = ((int)_gn.Get()) + "";
        _gn.Update(Time.unscaledDeltaTime);
    }

    public void OnPointerDown(PointerEventData data)
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (info != string.Empty)
        {
            RectTransform rt = GetComponent<RectTransform>();
            CibaPopupTextWindow.ShowMsg(info, data.position, 60.0f);
        }
    }

    bool OnCheckAdd(CibaButton button)
    {
        CustomUnit u = (CustomUnit)this.curUnit;
        // With no unit shown yet, the add is refused with a null message, which OnClickError then
        // skips.
        if (u == null)
        {
            button.errorMsg = null;
            return false;
        }
        if (u.statPointGrowth.freeLeft <= 0)
        {
            button.errorMsg = CibaLocalization.GetScene("Msg", "StatPointNoLeft");
            return false;
        }
        return true;
    }

    void OnClickAdd(CibaButton button)
    {
        CustomUnit u = (CustomUnit)this.curUnit;
        // With the option on, the count is the smaller of freeLeft and 10, so 7 left adds 7 and 25
        // left adds 10. With the option off, one point is added.
        int count = (bool)VSOption.customUnitStatPointAdd10 ? Mathf.Min(u.statPointGrowth.freeLeft, 10) : 1;
        u.AddStatPoint(index, count);
        // After the points are added, the unit is recalculated and the editor's UnitRecalc event
        // is raised.
        u.Recalc();
        VSUnitEditorUIEvent.UnitRecalc();
    }

    void OnClickError(CibaButton button)
    {
        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0, 1), 0);
        // Only a non-empty message produces a popup.
        if (button.errorMsg != null && button.errorMsg != string.Empty)
        {
            CibaPopupTextWindow.ShowMsg(button.errorMsg, point, 3.0f);
        }
    }
}
