/*
 * Runs a part's armor layer. Attributes are loaded from XML base and level-up data, then
 * characteristics and stat points are applied. During battle the armor absorbs damage through
 * AttackCalc.DamageOnArmor, and its current HP regenerates on a fixed half-second cycle. When
 * current HP reaches zero the armor breaks, stops absorbing, and enters repair, regenerating at a
 * boosted rate until it is full. MC_CalAttributeAtPart reads the part definition by transform name
 * and registers sub-info with the part's unit; MC_CalAttributeAtUnit reads the simple-unit
 * document instead.
 */
using System.Xml;
using UnityEngine;


public class Armor : PartImp
{
    [HideInInspector]
    public int armor;
    [HideInInspector]
    public int armorBuffAdd;
    [HideInInspector]
	public int armorHp;
    [HideInInspector]
    public int armorRps;
    [HideInInspector]
    public int armorRpsBuffAdd;
    [HideInInspector]
    public float genericLevel;

    /// <summary>
    /// This is the live armor pool that damage and regeneration change, capped by armorHp. Start
    /// fills it to armorHp.
    /// </summary>
    [HideInInspector]
    public int curArmorHp;

    [HideInInspector]
    public PartAttributeInt armorAttr = new PartAttributeInt("armor", "Armor");
    [HideInInspector]
    public PartAttributeInt armorHpAttr = new PartAttributeInt("armorHp", "ArmorHp");
    [HideInInspector]
    public PartAttributeInt armorRpsAttr = new PartAttributeInt("armorRps", "ArmorRps");
    [HideInInspector]
    public ResistanceList resistanceList = new ResistanceList();



    public int armorBuffed
    {
        get
        {
            return armor + armorBuffAdd;
        }
    }

    public int armorRpsBuffed
    {
        get
        {
            return armorRps + armorRpsBuffAdd;
        }
    }


	/// <summary>
	/// 机甲使用
	/// </summary>
	private Unit m_myUnit;

    protected ResistanceListInfo resistanceListInfo = new ResistanceListInfo();

    //是否在修复
    public bool inRepiar;
	private UnitSubInfo unitSubInfo = new UnitSubInfo();
	private ShieldSubInfo shieldSubInfo = new ShieldSubInfo();
    /// <summary>
    /// Regeneration ticks every 0.5 s. Each tick adds RECOVERY_CYCLE times the per-second rate,
    /// truncated to an int.
    /// </summary>
    const float RECOVERY_CYCLE = 0.5f;
    //受到伤害后多久恢复
    const float RECOVERY_STOP_ON_DAMAGE = 3f;
    //维修中恢复倍数
    const float RECOVERY_FACTOR_IN_REPAIR = 1.5f;
    /// <summary>
    /// Counts down to the next regeneration tick. Positive damage sets it to
    /// RECOVERY_STOP_ON_DAMAGE, which pushes the next tick about 3 s away.
    /// </summary>
    private float m_RTimer;

    void Start()
	{
        curArmorHp = armorHp;
    }


	private void _Load(XmlElement e_base, XmlElement e_levelup, Part part, Unit unit)
	{
		armorAttr.LoadBase(part, e_base, e_levelup, 0);
		armorHpAttr.LoadBase(part, e_base, e_levelup, 0);
		armorRpsAttr.LoadBase(part, e_base, e_levelup, 0);
		armorAttr.LoadChar(part, CharType.ArmorAdd, CharType.ArmorAddPercent);
		armorHpAttr.LoadChar(part, CharType.ArmorHpAdd, CharType.ArmorHpAddPercent);
		armorRpsAttr.LoadChar(part, CharType.ArmorRpsAdd, CharType.None, CharType.ArmorRpsAddMaxPercent);

		if (unit != null && unit.statPoint != null)
		{
			armorAttr.LoadSp(unit, StatGainType.Armor);
			armorHpAttr.LoadSp(unit, StatGainType.ArmorHp);
		}
		// Characteristics and stat points must be loaded before summing. Armor HP is summed before
		// armor rps because the rps sum takes the HP total as input for its max-percent
		// characteristic.
		armorAttr.SumChar();
		armorHpAttr.SumChar();
		armorRpsAttr.SumChar(armorHpAttr.total);

		resistanceListInfo.LoadArmor(part);
		resistanceListInfo.Apply(resistanceList);

		// The totals are copied into the plain fields, which Update and TakeDamage read.
		armor = armorAttr.total;
		armorHp = armorHpAttr.total;
		armorRps= armorRpsAttr.total;
	}

	public void MC_CalAttributeAtPart()
	{
		var part = GetComponent<Part>();
		m_myUnit = part.unit;
		genericLevel = part.genericLevel;

		var e_base = PartDefine.GetInfoBaseAttr(transform.name);
		var e_levelup = PartDefine.GetInfoLevelUpAdd(transform.name);
		_Load(e_base, e_levelup, part, m_myUnit);

		unitSubInfo.Load(e_base, e_levelup, part);
		shieldSubInfo.Load(e_base, e_levelup, part);

		// Without a unit, the sub-infos are loaded but not registered anywhere.
		if (m_myUnit != null)
		{
			m_myUnit.mainInfo.Add(unitSubInfo, false);
			m_myUnit.shieldInfo.Add(shieldSubInfo, false);
		}
	}

	public void MC_CalAttributeAtUnit(XmlDocument doc)
	{
		m_myUnit = GetComponent<Unit>();
		var part = GetComponent<Part>();
		genericLevel = part.genericLevel;

		var e_base = SimpleUnitDefine.GetBaseAttrInfo(doc, PartType.Armor);
		var e_levelup = SimpleUnitDefine.GetLevelUpAdd(doc, PartType.Armor);
		_Load(e_base, e_levelup, part, m_myUnit);
	}

	public void MC_WriteInfoText(PartInfoCollector pi)
	{
		var pac = new PartAttributeTextIcon("DefenceType");
		pac.type = "DefenceType";
		pac.key = DefenceType.Armor.ToString();
		pi.Add(pac);

		resistanceListInfo.ToInfoText(pi);

		if (armorAttr.total > 0)
		{
			pi.AddMainAttr(armorAttr);
		}
		if (armorHpAttr.total > 0)
		{
			pi.AddMainAttr(armorHpAttr);
		}

        if (armorRpsAttr.total > 0)
        {
			pi.Add(armorRpsAttr);
		}

		unitSubInfo.ToInfoText(pi);
		shieldSubInfo.ToInfoText(pi);
	}

	public string ToArmorText()
	{
		return armorAttr.ToTextString();
	}

	public string ToArmorHpText()
	{
		return armorHpAttr.ToTextString();
	}

	public string ToArmorRpsText()
	{
		return armorRpsAttr.ToTextString();
	}

	public void Update()
    {
		if (Common.pause || !Common.isInBattle)
		{
			return;
		}

		// While repairing, a non-positive rate is replaced by 5 so that repair can finish. A rate
		// of 10 gives (int)(0.5×10×1.5) = 7 HP per tick.
		if (inRepiar)
        {
            m_RTimer -= Time.deltaTime;
            if (m_RTimer < 0)
            {
                var armorRpsBuf = armorRpsBuffed;
                if (armorRpsBuf <= 0)
                {
                    armorRpsBuf = 5;
                }

                m_RTimer += RECOVERY_CYCLE;
                curArmorHp += (int)(RECOVERY_CYCLE * armorRpsBuf * RECOVERY_FACTOR_IN_REPAIR);
                // Repair ends on reaching the cap, and RepairComplete sets HP to exactly armorHp,
                // discarding any overshoot.
                if (curArmorHp >= armorHp)
                {
                    RepairComplete();
                }
            }
        }
        else
        {
            // Normal regeneration runs only with a positive rate. A rate of 6 adds 3 HP per tick,
            // clamped to armorHp.
            if (armorRpsBuffed > 0)
            {
                m_RTimer -= Time.deltaTime;
                if (m_RTimer < 0)
                {
                    m_RTimer += RECOVERY_CYCLE;
                    curArmorHp += (int)(RECOVERY_CYCLE * armorRpsBuffed);
                    if (curArmorHp > armorHp)
                    {
                        curArmorHp = armorHp;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the damage that passes on beyond the armor. Outside battle nothing passes, and
    /// broken or repairing armor passes everything. Otherwise DamageOnArmor decides the
    /// pass-through and reports the armor HP change through broken.
    /// </summary>
    public int TakeDamage(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool crit, int damage, int damageRaw, IDamageSource damageSource)
    {
        if (!Common.isInBattle)
        {
            return 0;
        }

        if (inRepiar || curArmorHp <= 0)
        {
            return damage;
        }
        if (damage <= 0) return 0;
        var broken = 0;
        var returnDamage = AttackCalc.DamageOnArmor(m_myUnit, this, attacker, target, attackFromPos, info, crit, damage, damageRaw, ref broken, damageSource);

        // A zero change leaves the armor HP and the regeneration timer as they were.
        if (broken == 0)
        {
            return returnDamage;
        }
        else if (broken > 0)
        {
            // A positive change is HP lost. It delays regeneration and breaks the armor at zero or
            // below.
            m_RTimer = RECOVERY_STOP_ON_DAMAGE;
            curArmorHp -= broken;
            if (curArmorHp <= 0)
            {
                Broken(target.point);
            }
        }
        else if (broken < 0)
        {
            // A negative change restores HP, because subtracting a negative adds. HP is capped at
            // armorHp and regeneration is not delayed.
            curArmorHp -= broken;
            if (curArmorHp > armorHp)
            {
                curArmorHp = armorHp;
            }

        }
        return returnDamage;
    }

    /// <summary>
    /// 装甲被摧毁
    /// </summary>
    public void DestoryArmor()
    {
        curArmorHp = 0;
    }

    /// <summary>
    /// The popup uses m_myUnit, so one of the MC_CalAttribute calls must have run first.
    /// </summary>
    public void RepairComplete()
    {
        inRepiar = false;
        m_RTimer = RECOVERY_CYCLE;
        curArmorHp = armorHp;
        BattleTextPopManager.DrawGoodState(CibaLocalization.GetScene("ArmorRepair"),m_myUnit.faction,transform.position,false, m_myUnit.boundRadius);
    }

    public void Broken(Vector3 attackPos)
    {
        // Entering repair makes TakeDamage pass all damage through and IsWork return false until
        // RepairComplete.
        curArmorHp = 0;
        BattleTextPopManager.DrawBadState(CibaLocalization.GetScene("ArmorBroken"), m_myUnit.faction, attackPos, true, m_myUnit.boundRadius);
        inRepiar = true;
        m_RTimer = RECOVERY_CYCLE;
    }
    public bool IsWork()
    {
        return curArmorHp > 0 && inRepiar == false;
    }
}
