/*
 * Drives a summoned escort that fades in and then holds a slot relative to its summoner while
 * travelling along y. Init records the spawn offset from the summoner, adds a large defence bonus
 * and starts a half-second iTween alpha fade. The fade's completion callback removes that bonus
 * again. Each VSMove update compares the unit's y with the summoner's y plus that offset. A unit
 * behind the slot pushes forward, a unit ahead of it stops to fight or wait, and a unit within 100
 * units takes on the summoner's speed.
 */
using UnityEngine;

public class VSUnitAI_Attacker1 : VSUnitAI_Summoned
{
    /// <summary>
    /// Spawn position minus summoner position, set in Init; only its y is used, to locate the slot.
    /// </summary>
    private Vector3 initOffset;
    private SpriteRenderer sprite;

    void _OnUpdateAlpha(float v)
    {
        if(sprite != null)
        {
            sprite.color = CibaColor.Alpha(sprite.color, v);
        }
    }

    /// <summary>
    /// Runs when the fade reaches 1 and subtracts exactly the amount Init added, so the two
    /// constants must stay equal.
    /// </summary>
    void _OnCompleteAlpha()
    {
        sprite.color = CibaColor.Alpha(sprite.color, 1);
        unit.defenceBuffAdd -= 999999;
    }

    protected override void OnDestroy()
    {
        // Stops any running fade so no tween keeps calling into this component after destruction.
        iTween.Stop(gameObject);
        base.OnDestroy();
    }

    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        base.Init(enemyBase, player, chl, summoner);

        initOffset = unit.position - summoner.position;

        unit.defenceBuffAdd += 999999;

        sprite = GetComponent<SpriteRenderer>();
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "onupdate", "_OnUpdateAlpha", "oncomplete", "_OnCompleteAlpha"));
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        // With no live summoner there is no slot to hold, so the inherited movement takes over.
        if(_summoner == null || _summoner.unit == null || !_summoner.unit.isValid)
        {
            return base.CmdUpdate_VSMove(cmd, firstIn);
        }

        // delay is -1 behind the slot, 1 ahead of it, and 0 within ±100 or when moveEndPosY is 0.
        // Example moving up: summoner y 200 and initOffset.y 50 give checkY 250; y 120 is below
        // 150, so delay is -1, and y 380 is above 350, so delay is 1.
        int delay = 0;
        if(moveEndPosY > 0)
        {
            float checkY = _summoner.unit.position.y + initOffset.y;
            checkY = _summoner.unit.position.y + initOffset.y;
            if(unit.position.y < checkY - 100)
            {
                delay = -1;
            }
            else if(unit.position.y > checkY + 100)
            {
                delay = 1;
            }
        }
        else if(moveEndPosY < 0)
        {
            float checkY = _summoner.unit.position.y + initOffset.y;
            checkY = _summoner.unit.position.y + initOffset.y;
            if(unit.position.y > checkY + 100)
            {
                delay = -1;
            }
            else if(unit.position.y < checkY - 100)
            {
                delay = 1;
            }
        }

        Vector3 offset = _summoner.unit.position - unit.position;
        if(delay < 0)
        {
            unit.engine.moveSpeedBuffAdd = 0;
            unit.MoveTo(new Vector3(unit.position.x, moveEndPosY, 1));
            unit.Fire(FireControl.Release);
        }
        else if(delay > 0)
        {
            unit.engine.moveSpeedBuffAdd = 0;
            // When ahead of the slot, targets are tried in order: nearby unit, then enemy base,
            // then enemy turret, and the first found is locked.
            m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
            if(m_AttackTargetUnit != null)
            {
                unit.MoveTo(Vector3.zero);
                unit.targetLocked = m_AttackTargetUnit;
                unit.Fire(FireControl.Hold);
            }
            else
            {
                m_AttackTargetUnit = _CanAttckEnemyBase();
                if(m_AttackTargetUnit != null)
                {
                    unit.MoveTo(Vector3.zero);
                    unit.targetLocked = m_AttackTargetUnit;
                    unit.Fire(FireControl.Hold);
                }
                else
                {
                    m_AttackTargetUnit = _CanAttckEnemyTurret();
                    if(m_AttackTargetUnit != null)
                    {
                        unit.MoveTo(Vector3.zero);
                        unit.targetLocked = m_AttackTargetUnit;
                        unit.Fire(FireControl.Hold);
                    }
                    else
                    {
                        unit.MoveTo(Vector3.zero);
                        unit.Fire(FireControl.Release);
                        unit.FaceTo(moveEndPosY > 0 ? Vector3.up : Vector3.down);
                    }
                }
            }
        }
        else
        {
            // Within the band the bonus is the summoner's speed minus this unit's, e.g. 120 − 100
            // gives 20; the other branches reset it to 0.
            unit.engine.moveSpeedBuffAdd = (_summoner.unit.engine.moveSpeed - unit.engine.moveSpeed);
            unit.MoveTo(new Vector3(unit.position.x, moveEndPosY, 1));
            unit.Fire(FireControl.Release);
        }

        return true;
    }
}
