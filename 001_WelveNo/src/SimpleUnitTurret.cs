/*
 * Builds a turret unit that ignores all damage while invincible, which is its starting state. For
 * player 0 with the CommonTurretGetSkillPoint talent, kills and assists deduct the victim's build
 * points from one static counter shared by all turrets. When the counter reaches zero, the
 * battle's player 0 building gains one skill point and a popup is shown.
 */
using System;
using UnityEngine;

public class SimpleUnitTurret : SimpleUnit
{
    static int skillPoinGetCounter;
    public static void ClearSkillPointGetCounter()
    {
        // Random.Range with int bounds excludes the upper bound, so the counter restarts at 3, 4
        // or 5.
        skillPoinGetCounter = UnityEngine.Random.Range(3, 6);
    }

    public override void OnKillEnemy(Unit unitKilled)
    {
        if(this.playerId == 0)
        {
            int commonTurretGetSkillPoint = VSWorldData.talentTech.GetTech(VSTalentTechType.CommonTurretGetSkillPoint);
            if (commonTurretGetSkillPoint > 0 && unitKilled != null)
            {
                if(VSUnitConfigDefine.Has(unitKilled.unitName))
                {
                    // Example: a counter at 4 and two kills worth 2 build points each reaches 0,
                    // which grants one point and rerolls the counter.
                    skillPoinGetCounter -= VSUnitConfigDefine.Get(unitKilled.unitName).buildPoint;
                }

                if(skillPoinGetCounter <= 0)
                {
                    skillPoinGetCounter = UnityEngine.Random.Range(3, 6);
                    var battle = VS2BattleMain.instance;
                    battle.player0Building.skillPoint += 1;
                    string t = CibaLocalization.FormatScene("ItemSkillPoint", 1);
                    BattleTextPopManager.Draw(t, Color.white, unitKilled.transform.position, true, -1f);
                }
            }
        }
    }

    public override void OnKillAssist(Unit unitKilled)
    {
        // an assist counts toward the skill point as a kill does, where there is a battle to give it to
        if (VS2BattleMain.instance != null)
        {
            OnKillEnemy(unitKilled);
        }
    }

    bool invincible = true;
    /// <summary>
    /// Also forwards the flag to the shield, so the shield must already exist.
    /// </summary>
    public void Invincible(bool yes)
    {
        shield.Invincible(yes);
        invincible = yes;
    }

    public override void TakeDamage(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool crit, int damage, int damageRaw, IDamageSource damageSource)
    {
        if(invincible)
        {
            return;
        }

        base.TakeDamage(attacker, target, attackFromPos, info, crit, damage, damageRaw, damageSource);
    }
}
