/*
 * Tower AI that stays in place and locks a target through the inherited _DetectTarget, holding
 * fire while it has one. Init must run after Awake, since it binds the health bar to the unit that
 * Awake fetches.
 */
using UnityEngine;

[RequireComponent(typeof(Unit))]
public class VSUnitAI_Tower : VSUnitAI
{
    protected Unit m_AttackTarget = null;

    static GameObject hpBarType;
    public void Init(int player, int chl)
    {
        this.channel = chl;
        this.player = player;

        // The prefab is cached in a static field, so it loads once and is shared by every tower.
        if (hpBarType == null)
        {
            hpBarType = CibaResourceLoad.LoadAsset<GameObject>("Prefab/HpBar/UnitHpBarNoShield");
        }
        var go = GameObject.Instantiate(hpBarType);
        go.GetComponent<UnitHpBarNoShield>().Init(unit, player);
    }

    protected override void Awake()
    {
        unit = GetComponent<Unit>();
    }

    protected override void Update()
    {
        if (VSBattle.isGameStop)
        {
            unit.MoveTo(Vector3.zero);
            unit.Fire(FireControl.Release);
            return;
        }

        // The detection countdown is clamped so it stops at exactly 0.
        if (_detectTimer > 0)
        {
            _detectTimer -= Time.deltaTime;
            if (_detectTimer < 0)
                _detectTimer = 0;
        }

        m_AttackTarget = _DetectTarget(m_AttackTarget, attackDistance);
        unit.targetLocked = m_AttackTarget;
        if (m_AttackTarget != null)
        {
            unit.AimTarget(unit.targetLocked);
            unit.Fire(FireControl.Hold);
        }
        else
        {
            unit.AimTarget(null);
            unit.Fire(FireControl.Release);
            // With no target, player 0 aims up and the other player aims down, facing the enemy
            // side.
            if (player == 0)
            {
                unit.AimTo(VSUtils.Z1(Vector3.up));
            }
            else
            {
                unit.AimTo(VSUtils.Z1(Vector3.down));
            }
        }
    }
}
