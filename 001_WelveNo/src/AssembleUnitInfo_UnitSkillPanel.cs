/*
 * Fills the child icon slots, in order, with the skills from the unit's Part and hides any
 * children left over. With 3 skills and 5 children, slots 0 to 2 are shown and slots 3 and 4 are
 * hidden. Skills beyond the child count are dropped.
 */
using UnityEngine;
using UnityEngine.UI;
public class AssembleUnitInfo_UnitSkillPanel : MonoBehaviour
{
    public void Show(AssembleUnit unit)
    {
        var p = unit.GetComponent<Part>();
        int index = 0;
        foreach (var skillInfo in p.skillInfoList.skillInfos)
        {
            transform.GetChild(index).gameObject.SetActive(true);
            transform.GetChild(index).GetComponent<AssembleUnitInfo_UnitSkillIcon>().Init(unit, skillInfo);
            index++;
            // Stops before GetChild would be asked for an index past the last child.
            if (index >= transform.childCount)
            {
                break;
            }
        }
        for (; index < transform.childCount; index++)
        {
            transform.GetChild(index).gameObject.SetActive(false);
        }
    }

    public void MC_Show(AssembleUnit source)
    {
        this.Show(source);
    }
}
