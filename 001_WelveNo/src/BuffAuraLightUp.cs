/*
 * Boosts units whose defence type is Light. It scales their outgoing attack and crit values by a
 * configured percentage and adds defence, shield defence and move speed, all derived from stats
 * read at init. OnStart and OnCancel both check the defence type, so the flat bonuses are always
 * added and removed as a pair. The state label is shown to every unit regardless of type.
 */
using UnityEngine;

public class BuffAuraLightUp : Buff
{
    private float lightUpPercent;

    private int defenceAdd;

    private int shieldDefenceAdd;

    private int speedAdd;

    public override void OnInit()
    {
        lightUpPercent = srcSkill.attr.Get("lightUpPercent");
        // Example: lightUpPercent 20 and defence 50 give a defence add of 10. The shield and speed
        // amounts use the same percentage and are also cut to whole numbers.
        defenceAdd = (int)(unitOn.defence * lightUpPercent * 0.01f);
        shieldDefenceAdd = 0;
        if (unitOn.shield != null)
        {
            shieldDefenceAdd = (int)(unitOn.shield.defence * lightUpPercent * 0.01f);
        }
        speedAdd = (int)(unitOn.engine.moveSpeed * lightUpPercent * 0.01f);
        duration = 0.5f;
    }

    public override void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
    {
        if (unitOn.defenceType == DefenceType.Light)
        {
            // At 20 percent the scale is 1.2, so attack 55 becomes 66 and a crit probability of 12
            // becomes 14.4, rounded up to 15.
            float lightUpScale = 1f + lightUpPercent * 0.01f;
            buffedInfo.attack = Mathf.CeilToInt(orignInfo.attack * lightUpScale);
            buffedInfo.critProb = Mathf.CeilToInt(orignInfo.critProb * lightUpScale);
            buffedInfo.critAttackAddPercent = Mathf.CeilToInt(orignInfo.critAttackAddPercent * lightUpScale);
        }
    }

    public override void OnCancel()
    {
        if (unitOn.defenceType == DefenceType.Light)
        {
            unitOn.engine.moveSpeedBuffAdd -= speedAdd;
            unitOn.defenceBuffAdd -= defenceAdd;
            if (unitOn.shield != null)
            {
                unitOn.shield.defenceBuffAdd -= shieldDefenceAdd;
            }
        }
    }

    public override void OnStart()
    {
        if (unitOn.defenceType == DefenceType.Light)
        {
            unitOn.engine.moveSpeedBuffAdd += speedAdd;
            unitOn.defenceBuffAdd += defenceAdd;
            if (unitOn.shield != null)
            {
                unitOn.shield.defenceBuffAdd += shieldDefenceAdd;
            }
        }
        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("LightUp"), unitOn.faction, unitOn.transform.position + new Vector3(0f, unitOn.boundRadius * 2f, 0f), showOutline: true, unitOn.boundRadius);
    }
}
