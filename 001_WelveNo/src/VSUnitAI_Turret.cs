/*
 * Turret AI that derives from MonoBehaviour directly and carries its own target search. Each frame
 * it keeps or replaces its target. It then aims and holds fire, or releases fire and faces the
 * enemy side.
 */
using UnityEngine;

[RequireComponent(typeof(Unit))]
public class VSUnitAI_Turret : MonoBehaviour
{
    public Unit unit;
    public int channel;
    public int player;

    protected Unit m_AttackTarget = null;

    private float _detectTimer;

    static GameObject hpBarType;

    /// <summary>
    /// Range is 0 while the weapon has no weaponInfo, which leaves only the two bound radii as
    /// reach.
    /// </summary>
    protected float attackDistance
    {
        get
        {
            if (unit.GetComponent<Weapon>().weaponInfo == null)
            {
                return 0f;
            }

            return unit.GetComponent<Weapon>().fireDistanceBuffed;
        }
    }

    public void Init(int player, int chl)
    {
        this.channel = chl;
        this.player = player;

        hpBarType = CibaResourceLoad.LoadAsset<GameObject>("Prefab/HpBar/UnitHpBarNoShield");
        var go = GameObject.Instantiate(hpBarType);
        go.GetComponent<UnitHpBarNoShield>().Init(unit, player);
    }

    void Awake()
    {
        unit = GetComponent<Unit>();
    }

    void Update()
    {
        if (VSBattle.isGameStop)
        {
            unit.MoveTo(Vector3.zero);
            unit.Fire(FireControl.Release);
            return;
        }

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
            Vector3 dir = m_AttackTarget.transform.position - unit.transform.position;

            unit.AimTarget(unit.targetLocked);
            unit.Fire(FireControl.Hold);
        }
        else
        {
            unit.Fire(FireControl.Release);
            unit.AimTarget(null);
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

    protected Unit _DetectTarget(Unit curTarget, float searchRange)
    {
        // A still-valid target is kept without checks until the 0.25 s timer expires. After that
        // it is kept as long as it stays in range, measured edge to edge through both bound radii.
        if (curTarget != null && curTarget.isValid)
        {
            if (_detectTimer > 0)
                return curTarget;

            // do not swit target if found
            if (CibaDir2D.DistanceLessThan(curTarget.position, unit.position, searchRange + curTarget.boundRadius + unit.boundRadius))
            {
                _detectTimer = 0.25f;
                return curTarget;
            }
        }

        // The timer only gates the kept-target path, so without a target the scan below runs every
        // frame.
        _detectTimer = 0.25f;
        // Enemies come from the other player's list for the same channel, so player must be 0 or
        // 1.
        var allUnits = VSBattle.chlUnits[1 - player][channel];
        Unit foundUnit = null;
        // A huge starting distance lets the first unit in range win, and later only a strictly
        // closer unit replaces it. Null is returned when nothing is in range.
        float distSqrFoundout = VSConst.battleFaraway * VSConst.battleFaraway * 10 * 10 * 10;
        foreach (var uai in allUnits)
        {
            // 失效的不作为目标
            if (!uai.unit.isValid)
                continue;
            // y坐标上不用再考虑了，只有在本方TOWER影响范围内的敌人才会进行攻击
            if (Mathf.Abs(uai.unit.position.y) > VSConst.battleFaraway)
                continue;

            float distMax = searchRange + uai.unit.boundRadius + unit.boundRadius;
            float distSqr = CibaDir2D.DistanceSqr(uai.unit.position, unit.position);
            if (distSqr < distMax * distMax && distSqr < distSqrFoundout)
            {
                distSqrFoundout = distSqr;
                foundUnit = uai.unit;
            }
        }
        return foundUnit;
    }
}
