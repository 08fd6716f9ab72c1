/*
 * Keeps a medic linked to a boss of its own side and makes it march only until it has passed that
 * boss by more than 100 units. FindBoss runs at most every half second, keeps the current boss
 * while it is valid and within skill radius, and otherwise scans the medic's player's units for a
 * valid boss, handing it to the link skill. The move tick then lets a detected target, the enemy
 * base or an enemy turret override marching, and any of these stops the unit.
 */
using UnityEngine;

public class VSUnitAI_MedicToBoss : VSUnitAI
{
    private Unit boss;
    private SkillMedicLinkToBoss skill;
    float timer;

    public VSUnitAI_MedicToBoss() { }    

    public void SetBoss(Unit boss)
    {
        this.boss = boss;
        // SetBoss needs unit to be set and assigns skill.boss without a null check, so the
        // MedicLinkToBoss skill must be present.
        skill = unit.skillList.Get("MedicLinkToBoss") as SkillMedicLinkToBoss;
        skill.boss = boss;
    }

    void FindBoss()
    {
        timer -= Time.deltaTime;
        // The timer counts down by frame time; the scan runs only once it reaches zero or below,
        // then waits another 0.5 seconds.
        if (timer > 0f)
            return;
        timer = 0.5f;

        if (skill == null)
        {
            skill = unit.skillList.Get("MedicLinkToBoss") as SkillMedicLinkToBoss;
        }

        if (boss != null && boss.isValid)
        {
            var delta = boss.position - unit.position;
            if (delta.sqrMagnitude < skill.radius * skill.radius)
                return;
        }

        var units = UnitManager.GetUnits(unit.playerId);
        // The loop variable hides the unit field, hence this.unit for the medic. There is no
        // break, so when several units pass the test, the last one in the list becomes the boss.
        // Units sharing the medic's name are skipped as well.
        foreach (var unit in units)
        {
            if (unit == this.unit || unit.name == this.unit.name)
                continue;

            if (unit.isValid && VSUtils.IsBoss(unit))
            {
                boss = unit;
                skill.boss = unit;
            }
        }
    }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        FindBoss();

        bool canMove = false;

        if (boss != null)
        {
            // Marching toward positive y continues only while the medic is more than 100 below the
            // boss: with the boss at y 500 it moves until y 400. The negative case mirrors this.
            // With moveEndPosY exactly 0 and a boss present, canMove stays false.
            if (moveEndPosY > 0)
            {
                if (unit.position.y < boss.position.y - 100f)
                    canMove = true;
            }
            else if (moveEndPosY < 0)
            {
                if (unit.position.y > boss.position.y + 100f)
                    canMove = true;
            }
        }
        else
        {
            // Without a boss the medic marches freely, subject to the target checks below.
            canMove = true;
        }

        // 索敌
        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        if (m_AttackTargetUnit != null)
        {
            canMove = false;
        }
        else
        {
            // 可以打基地
            m_AttackTargetUnit = _CanAttckEnemyBase();
            if (m_AttackTargetUnit != null)
            {
                canMove = false;
            }
            else
            {
                m_AttackTargetUnit = _CanAttckEnemyTurret();
                if (m_AttackTargetUnit != null)
                {
                    canMove = false;
                }
            }
        }

        if (canMove)
        {
            unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
        }
        else
        {
            unit.MoveTo(Vector3.zero);
        }
        return true;
    }
}
