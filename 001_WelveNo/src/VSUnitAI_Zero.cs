/*
 * Summoned unit whose move command retargets on every call. It tries a detected enemy, then the
 * enemy base, then an enemy turret, while it zigzags forward.
 */
using UnityEngine;

public class VSUnitAI_Zero : VSUnitAI_Summoned
{
    private float timer;
    private float orignX;

    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
        if (firstIn)
        {
            orignX = transform.position.x;
        }

        // SEARCH for ENEMY
        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        if (m_AttackTargetUnit == null)
        {
            m_AttackTargetUnit = _CanAttckEnemyBase();
            if (m_AttackTargetUnit == null)
            {
                m_AttackTargetUnit = _CanAttckEnemyTurret();
            }
        }

        transform.up = moveEndPosY > 0 ? Vector3.up : Vector3.down;

        // Moving
        timer = Mathf.Repeat(timer + Time.deltaTime * 18, Mathf.PI * 2);
        // The phase advances 18 radians per second, wrapped to 0..2π, so x swings 20 units around
        // the first call's x about every 0.35 s. Meanwhile y moves at moveSpeed toward the sign of
        // moveEndPosY.
        transform.position = new Vector3(orignX + 20 * Mathf.Sin(timer), transform.position.y + unit.engine.moveSpeed * Time.deltaTime * (moveEndPosY > 0 ? 1 : -1), transform.position.z);

        return true;
    }
}
