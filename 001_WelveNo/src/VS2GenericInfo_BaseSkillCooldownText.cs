/*
 * Shows a base skill's cooldown text, built from a SkillInfo made from the source's level and star
 * plus the player's level-up bonus for that skill; other source types leave the text as it was.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_BaseSkillCooldownText : MonoBehaviour
{
    public bool showLabel;

    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.BaseSkill)
        {
            VirtualPartProperty vpp = new VirtualPartProperty(source.levelBase, source.starBase, null);

            SkillInfo skillInfo = new SkillInfo(source.name, vpp, source.player.units.GetLevelUpAddForBaseSkill(source.name), 0);
            GetComponent<Text>().text = skillInfo.ToCDText(showLabel);
        }
    }
}
