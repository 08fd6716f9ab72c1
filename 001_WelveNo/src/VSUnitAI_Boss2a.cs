/*
 * Summoning boss that summons on a timer and advances only to a fixed y line. Each VSMove update
 * advances t1 and summons during part of the cycle. It engages a nearby target unless it is inside
 * the VS start band. Otherwise it moves toward moveEndPosY until it passes ±300.
 */
using UnityEngine;

public class VSUnitAI_Boss2a : VSUnitAI_Summoner
{
    public float t1;

    protected override void OnEnable()
    {
        VSAudioPlayer.BossIn();
        VSBattle.Enemy1BossCreate();
    }

    protected override void OnDisable()
    {
        VSAudioPlayer.BossOut();
        VSBattle.Enemy1BossDead();
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        // t1 wraps into [0, 8), so summoning runs for the first 3 seconds of each 8-second cycle;
        // e.g. 7.9 + 0.2 wraps to 0.1, and summoning starts again.
        t1 = Mathf.Repeat(t1 + Time.deltaTime, 8f);
        if(t1 < 3)
        {
            _Summon();
        }

        // Moving up stops once y exceeds -300, and moving down stops once y drops below 300; only
        // nearby units are targeted here, not the base or turrets.
        float endY = moveEndPosY > 0 ? -300 : 300;
        bool hit = false;

        if(VSBattle.isBattleVS)
        {
            if(moveEndPosY > 0 && unit.position.y < -VSConst.battleVSStartPosY + 150)
            {
                hit = true;
            }
            else if(moveEndPosY < 0 && unit.position.y > VSConst.battleVSStartPosY - 150)
            {
                hit = true;
            }
        }

        if(!hit)
        {
            m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
            if(m_AttackTargetUnit != null)
            {
                unit.MoveTo(Vector3.zero);
                unit.Fire(FireControl.Hold);
                return true;
            }
        }

        bool arrived = false;
        if(moveEndPosY > 0)
        {
            if(unit.transform.position.y > endY)
            {
                arrived = true;
            }
        }
        else if(moveEndPosY < 0)
        {
            if(unit.transform.position.y < endY)
            {
                arrived = true;
            }
        }

        if(arrived)
        {
            unit.MoveTo(Vector3.zero);
        }
        else
        {
            unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
        }

        unit.Fire(FireControl.Release);
        return true;
    }
}
