/*
 * Shows a custom unit's nickname in the Text on this object. The unit must be a CustomUnit, or the
 * cast throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssembleUnitInfo_NickName : MonoBehaviour
{
    Text text;
    void Awake()
    {
        this.text = GetComponent<Text>();
    }
    public void MC_Show(AssembleUnit unit)
    {
        var customUnit = (CustomUnit)unit;
        text.text = customUnit.nickName;
    }
}
