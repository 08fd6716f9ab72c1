/*
 * Flies a summoned mini fighter in straight legs between random waypoints and fires whenever its
 * target is within attack distance in y. CalcPoint picks the next waypoint: in versus battles, a
 * random x near the channel's x position and a y band ahead of the unit or short of the target;
 * otherwise, a point along the line to the target (or the unit's up axis) with a random sideways
 * offset. The move tick recomputes the waypoint on entry and whenever the unit is within one step
 * of it, and free attack reuses the same tick.
 */
using UnityEngine;

public class VSUnitAI_MiniFighter : VSUnitAI_Summoned
{
    public const int Return = 101;

    private Vector3 _dir;
    private Vector3 _point;

    public VSUnitAI_MiniFighter()
    {
    }

    protected override bool CmdUpdate_FreeAttack(Cmd cmd, bool firstIn)
    {
        return CmdUpdate_VSMove(cmd, firstIn);
    }

    /// <summary>
    /// Returns the first valid enemy in this channel whose |y| is within battleFaraway, in list
    /// order rather than by distance.
    /// </summary>
    protected Unit _DetectFirstTarget()
    {
        // 1 - player selects the other side's channel lists, which only works with player being 0
        // or 1.
        CibaLinkedList<VSUnitAI> cbl = VSBattle.chlUnits[1 - player][channel];

        foreach (VSUnitAI AI in cbl)
        {
            if (null == AI || null == AI.unit || !AI.unit.isValid)
            {
                continue;
            }
            // 水平面外的unit不索敌
            if (Mathf.Abs(AI.unit.position.y) > VSConst.battleFaraway)
            {
                continue;
            }
            return AI.unit;
        }

        return null;
    }

    protected void CalcPoint()
    {
        if (VSBattle.isBattleVS)
        {
            m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
            if (m_AttackTargetUnit == null)
            {
                m_AttackTargetUnit = _CanAttckEnemyBaseOrTurret();
            }
            float minY = 0f;
            float maxY = 0f;
            // Without a target, the waypoint y lies 300 to 600 ahead of the unit in the march
            // direction.
            if (m_AttackTargetUnit == null)
            {
                if (moveEndPosY > 0)
                {
                    minY = unit.position.y + 300f;
                    maxY = unit.position.y + 600f;
                }
                else
                {
                    minY = unit.position.y - 300f;
                    maxY = unit.position.y - 600f;
                }
            }
            else
            {
                if (moveEndPosY > 0)
                {
                    // When the target is less than 600 ahead, the waypoint y lies 400 to 600 short
                    // of it: a target at y 1000 gives 400 to 600. Otherwise the unit advances 300
                    // to 600 from where it is.
                    if (unit.position.y > m_AttackTargetUnit.position.y - 600f)
                    {
                        minY = m_AttackTargetUnit.position.y - 600f;
                        maxY = m_AttackTargetUnit.position.y - 400f;
                    }
                    else
                    {
                        minY = unit.position.y + 300f;
                        maxY = unit.position.y + 600f;
                    }
                }
                else
                {
                    if (unit.position.y < m_AttackTargetUnit.position.y + 600f)
                    {
                        minY = m_AttackTargetUnit.position.y + 400f;
                        maxY = m_AttackTargetUnit.position.y + 600f;
                    }
                    else
                    {
                        minY = unit.position.y - 300f;
                        maxY = unit.position.y - 600f;
                    }

                }
            }

            // x is the channel's x position plus or minus 300, and z is 0.
            _point = new Vector3(VSConst.battleVSmoveChannelPosX[channel] + Random.Range(-300f, 300f),
               Random.Range(minY, maxY), 0);
            // The unnormalized vector sets the facing, and _dir is normalized only after that for
            // use as the travel direction.
            transform.up = _dir = _point - unit.position;
            _dir.Normalize();
        }
        else
        {
            m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, VSConst.battleAllSearchDis);
            float minDis = 300f;
            float maxDis = 600f;
            Vector3 dir;
            if (m_AttackTargetUnit == null)
            {
                dir = unit.up;
            }
            else
            {
                dir = m_AttackTargetUnit.position - unit.position;

                float distance = dir.magnitude;
                // Within 600 of the target, both distances become target distance minus 600 to
                // 400, so the waypoint sits 400 to 600 short of the target along the line. At
                // distance 500 the range is -100 to 100, which can put it slightly behind the
                // unit.
                if (distance < (600f))
                {
                    minDis = distance - 600f;
                    maxDis = distance - 400f;

                }
                dir.Normalize();
            }
            // Crossing with plus or minus z gives a perpendicular in the x/y plane.
            // Random.Range(0, 2) on ints yields 0 or 1, so the side is a coin toss, and the int
            // overload gives an offset of 100 to 299.
            Vector3 side = Vector3.Cross(dir, new Vector3(0f, 0f, Random.Range(0, 2) == 1 ? 1 : -1));
            _point = dir * Random.Range(minDis, maxDis) + side * Random.Range(100, 300) + unit.position;

            transform.up = _dir = _point - unit.position;
            _dir.Normalize();
        }
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        if (firstIn)
        {
            CalcPoint();
        }

        // The reach threshold is five times this frame's smoothed travel: at speed 200 and 0.02 s
        // it is 20 units.
        float movedis = Time.smoothDeltaTime * 5f * unit.engine.moveSpeedBuffed;
        var offset = transform.position - _point;

        if (offset.sqrMagnitude < movedis * movedis)
        {
            CalcPoint();
        }

        // Position is moved directly along _dir instead of through MoveTo.
        transform.position += _dir * unit.engine.moveSpeedBuffed * Time.deltaTime;

        if (m_AttackTargetUnit != null)
        {
            // Only the vertical gap to the target is compared with attackDistance, not the full
            // distance.
            if (Mathf.Abs(transform.position.y - m_AttackTargetUnit.position.y) < attackDistance)
            {
                unit.AimTarget(m_AttackTargetUnit);
                unit.Fire(FireControl.Hold);
            }
            else
            {
                unit.AimTarget(null);
                unit.Fire(FireControl.Release);
            }
        }
        else
        {
            unit.AimTarget(null);
            unit.Fire(FireControl.Release);
        }

        return true;
    }
}
