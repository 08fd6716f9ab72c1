/*
 * Writes the level of the unit's root part into the Text on this object. When showLabel is set,
 * the localized "Level" label is put in front, giving label + " 5" instead of "5".
 */
using UnityEngine;
using UnityEngine.UI;

public class AssembleUnitInfo_Level : MonoBehaviour
{
    public bool showLabel = false;

    private Text text;
    void Awake()
    {
        this.text = GetComponent<Text>();
    }

    public void MC_Show(AssembleUnit unit)
    {
        if (this.showLabel)
        {
            this.text.text = CibaLocalization.Get("Level") + " " + unit.rootPart.level.ToString();
        }
        else
        {
            this.text.text = unit.rootPart.level.ToString();
        }
    }
}
