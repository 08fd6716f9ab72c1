/*
 * Shows the localized description for a unit's name in a Text, blanking the text when the lookup
 * finds nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssembleUnitInfo_DescText : MonoBehaviour
{
    public UnityEngine.UI.Text text;

    void Awake()
    {
        // A Text assigned in the inspector wins, and otherwise the one on this object is used.
        if (text == null)
        {
            text = GetComponent<UnityEngine.UI.Text>();
        }
    }

    public void MC_Show(AssembleUnit unit)
    {
        string str = CibaLocalization.GetEmptyIfNull(CibaLocalization.Core, "AssembleUnitDesc", unit.unitName);
        // A null or empty result clears the text, so the previous unit's description does not
        // remain.
        if (string.IsNullOrEmpty(str))
        {
            if (text != null)
            {
                text.text = string.Empty;
            }
        }
        else
        {
            if (text != null)
            {
                text.text = str;
            }
        }
    }

}
