/*
 * Renders a base skill's full description: a VirtualPartProperty built from the source's level and
 * star gets global character effects, then a SkillInfo built from it is passed to GetCharSkillGain
 * before it is formatted.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_BaseSkillDescText : MonoBehaviour
{
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.BaseSkill)
        {
            VirtualPartProperty vpp = new VirtualPartProperty(source.levelBase, source.starBase, null);
            vpp.ApplyGlobalChar(source.player, source.name);

            SkillInfo skillInfo = new SkillInfo(source.name, vpp, source.player.units.GetLevelUpAddForBaseSkill(source.name), 0);
            // Called after the SkillInfo exists and before ToInfoText, so the formatting step
            // receives the instance that went through it.
            vpp.charList.GetCharSkillGain(skillInfo);

            GetComponent<Text>().text = skillInfo.ToInfoText(false, false, false);
        }
    }
}
