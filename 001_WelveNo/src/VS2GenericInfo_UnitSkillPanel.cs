/*
 * Maps a unit's skills onto this object's existing children, one skill per child in order, and
 * hides any children left over. Children are reused and never created, so the child count caps how
 * many skills can show.
 */
using UnityEngine;
using UnityEngine.UI;


public class VS2GenericInfo_UnitSkillPanel : MonoBehaviour
{
    // 消息来自面板总刷新
    public void Show(Unit unit)
    {
        Part p = unit.GetComponent<Part>();
        int count = 0;
        foreach (var skillInfo in p.skillInfoList.skillInfos)
        {
            transform.GetChild(count).gameObject.SetActive(true);
            transform.GetChild(count).GetComponent<VS2GenericInfo_UnitSkillIcon>().Init(unit, skillInfo);

            count++;
            // Skills past the last child are dropped. For example, with 5 children and 3 skills,
            // children 0 to 2 are shown and 3 to 4 are hidden; with 7 skills, all 5 children show
            // and the last 2 skills are skipped.
            if (count >= transform.childCount)
                break;
        }
        for (; count < transform.childCount; ++count)
        {
            transform.GetChild(count).gameObject.SetActive(false);
        }
    }

    // 消息来自面板转发
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.Unit || source.type == GenericType.Turret || source.type == GenericType.Base)
        {
            Show(source.unit);
        }
        else
        {
            // Types without a Part skill list hide every child.
            for (int i = 0; i < transform.childCount; ++i)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
