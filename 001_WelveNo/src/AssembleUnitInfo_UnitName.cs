/*
 * Shows the localized unit name. When showLevel is set, which is the default, it appends the
 * localized Level label and the unit level in parentheses, for example name + "(" + label + " 3)".
 */
using UnityEngine;
using UnityEngine.UI;

public class AssembleUnitInfo_UnitName : MonoBehaviour
{
    Text text;
    public bool showLevel = true;
    void Awake()
    {
        this.text = GetComponent<Text>();
    }

    public void MC_Show(AssembleUnit unit)
    {
        if (this.showLevel)
        {
            this.text.text = CibaLocalization.GetCore("AssembleUnit", unit.unitName) + "(" + CibaLocalization.Get("Level") + " " + unit.level.ToString() + ")";
        }
        else
        {
            this.text.text = CibaLocalization.GetCore("AssembleUnit", unit.unitName);
        }
    }
}
