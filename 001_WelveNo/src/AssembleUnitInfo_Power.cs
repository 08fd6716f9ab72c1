/*
 * Shows the unit's power used over power supply, such as "12/20", in the Text on this object.
 */
using UnityEngine.UI;
using UnityEngine;
public class AssembleUnitInfo_Power : MonoBehaviour
{
    Text text;

    void Awake()
    {
        this.text = GetComponent<Text>();
    }

    public void MC_Show(AssembleUnit unit)
    {
        this.text.text = unit.curPowerUsed + "/" + unit.powerSupply;
    }
}
