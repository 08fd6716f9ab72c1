/*
 * Shows the skill list of the shown item's Part for Unit, Turret and Base sources and hides it for
 * every other type; showCate and showLevel are passed straight through to the list.
 */
using UnityEngine;
using UnityEngine.UI;


public class VS2GenericInfo_UnitSkillList2Panel : MonoBehaviour
{
    public PartSkillListPanel panelSkillList;
    public bool showCate = true;
    public bool showLevel = true;

    // 消息来自面板总刷新
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.Unit || source.type == GenericType.Turret || source.type == GenericType.Base)
        {
            // Assumes the source's unit carries a Part component.
            var part = source.unit.GetComponent<Part>();
            panelSkillList.Show(part, showCate, showLevel);
        }
        else
        {
            panelSkillList.Hide();
        }
    }
}
