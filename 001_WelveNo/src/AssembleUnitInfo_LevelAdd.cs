/*
 * Shows the root part's level bonus in the Text on this object, formatted by
 * AttributeValueFmt.IntAddOnly.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssembleUnitInfo_LevelAdd : MonoBehaviour
{
    Text text;
    void Awake()
    {
        this.text = GetComponent<Text>();
    }

    public void MC_Show(AssembleUnit unit)
    {
        this.text.text = AttributeValueFmt.IntAddOnly(unit.rootPart.levelAdd);
    }
}
