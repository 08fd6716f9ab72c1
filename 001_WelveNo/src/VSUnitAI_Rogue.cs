/*
 * Gives a rogue a one-time ambush: once a short ready timer expires during the move tick, it
 * teleports 150 past the last unit in the other side's channel list. It then runs a cast command
 * that fires the Rogue skill and locks onto that unit if it is within attack distance. SkillCast
 * is registered in Awake, and hasCast is cleared on every enable, so each activation allows one
 * teleport. In versus battles the delay is 0.5 seconds, and the jump is skipped when that last
 * enemy lies beyond 1500 in the march direction.
 */
using UnityEngine;

public class VSUnitAI_Rogue : VSUnitAI
{
    public const int SkillCast = 101;

    private Unit skillTarget = null;
    private bool hasCast = false;
    private float castReadyTimer = 0.5f;

    public VSUnitAI_Rogue() { }

    protected override void Awake()
    {
        base.Awake();
        // Maps command id 101 to CmdUpdate_CastSkill so PushCmd(SkillCast, ...) reaches it.
        m_CmdList.Add(SkillCast, CmdUpdate_CastSkill);
    }

    protected override void OnEnable()
    {
        hasCast = false;
    }

    protected override void OnInit()
    {
        base.OnInit();
        if (!VSBattle.isBattleVS)
            castReadyTimer = 0f;
        else
            castReadyTimer = 0.5f;
    }

    protected bool CmdUpdate_CastSkill(Cmd cmd, bool firstIn)
    {
        // While a teleport is in progress, the tick returns true before casting or aiming.
        if (unit.inTelport)
            return true;

        var skill = unit.skillList.Get("Rogue");
        if (skill != null)
        {
            skill.Cast();
        }

        if (skillTarget == null)
        {
            // Without a remembered target, the nearest detection within attack distance is used.
            skillTarget = _DetectTarget(null, attackDistance);
        }

        if (skillTarget != null)
        {
            Vector3 delta = unit.transform.position - skillTarget.transform.position;
            if (delta.sqrMagnitude < attackDistance * attackDistance)
            {
                m_AttackTargetUnit = skillTarget;
                unit.targetLocked = m_AttackTargetUnit;
                unit.AimTarget(unit.targetLocked);
                unit.Fire(FireControl.Hold);
                unit.MoveTo(Vector3.zero);
            }
        }

        // Returns false after a single pass, whether or not the target was in range.
        return false;
    }

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        if (castReadyTimer > 0f)
        {
            castReadyTimer -= Time.deltaTime;
            if (castReadyTimer <= 0f)
                castReadyTimer = 0f;
        }

        if (firstIn)
        {
            // Entering the move command afresh drops the remembered target.
            skillTarget = null;
        }

        // 攻击最后一个单位
        if (!hasCast && castReadyTimer <= 0)
        {
            CibaLinkedList<VSUnitAI> cbl = VSBattle.chlUnits[(1 - player)][channel];
            if (cbl.Count > 0)
            {
                bool isAssaultGuard = false;
                if (VSBattle.isBattleVS)
                {
                    if (moveEndPosY > 0)
                    {
                        Vector3 pos = cbl.Last.Value.unit.transform.position;
                        // In versus, a last enemy above y 1500 (or below -1500 when marching down)
                        // is left alone and the normal march runs instead.
                        if (pos.y > 1500f)
                        {
                            isAssaultGuard = true;
                        }
                    }
                    else if (moveEndPosY < 0)
                    {
                        Vector3 pos = cbl.Last.Value.unit.transform.position;
                        if (pos.y < -1500f)
                        {
                            isAssaultGuard = true;
                        }
                    }
                }
                if (!isAssaultGuard)
                {
                    // Both commands are pushed before the teleport, and hasCast blocks this branch
                    // until the next enable.
                    PushCmd(SkillCast, 0f);
                    PushCmd(VSMove, 0f);
                    skillTarget = cbl.Last.Value.unit;
                    float posY = skillTarget.transform.position.y;
                    // The landing y is 150 past the enemy in the march direction: an enemy at y
                    // 800 marching up gives 950. In versus it is clamped to plus or minus
                    // |moveEndPosY|, and the facing is reversed via -faceDir.
                    if (moveEndPosY > 0)
                        posY += 150f;
                    else
                        posY -= 150f;
                    if (VSBattle.isBattleVS)
                        posY = Mathf.Clamp(posY, -Mathf.Abs(moveEndPosY), Mathf.Abs(moveEndPosY));
                    unit.Teleport(new Vector3(transform.position.x, posY, transform.position.z), CibaMath.Z(-unit.faceDir, 1f));
                    hasCast = true;
                    return false;
                }
            }
        }
        return base.CmdUpdate_VSMove(cmd, firstIn);
    }
}
