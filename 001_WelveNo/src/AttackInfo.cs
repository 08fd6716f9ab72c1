/*
 * Holds the parameters of one attack and applies them to a picked target. AttackOn is the entry
 * point: it skips dead, missing or ignored targets, lets AttackCalc roll dodge and may swap in the
 * buff-modified infoAE. It then routes damage through the shield, the armor and the unit in that
 * order, with each stage's result feeding the next. Crit is rolled once, at whichever stage first
 * needs an amount, and damage carried over from a shield never counts as crit. UnitTypeNumber maps
 * defence types to small indices.
 */
using UnityEngine;

internal class UnitTypeNumber
{
    /// <summary>
    /// Light and any unlisted type both return 0; Middle, Heavy and Super return 1, 2 and 3.
    /// </summary>
    public static int Get(DefenceType dt)
    {
        if (dt == DefenceType.Light)
        {
            return 0;
        }
        else if (dt == DefenceType.Middle)
        {
            return 1;
        }
        else if (dt == DefenceType.Heavy)
        {
            return 2;
        }
        else if (dt == DefenceType.Super)
        {
            return 3;
        }
        else
        {
            return 0;
        }
    }
}

/// <summary>
/// pvp 实时战斗基本攻击信息
/// </summary>
public class AttackInfo
{
	/// <summary>
	/// Percent bonuses per defence type, indexed by DefenceType in AttackCalc.
	/// </summary>
	public AntiList	antiList = new AntiList();
	public DamageType damageType = DamageType.None;			//将一伤害类型
	public DamageMode damageMode = DamageMode.Simple;			//将一伤害模式
	public const float DEFAULT_DSC = 0.50f;
	public float dsc = 0.50f;
	public int attack;											//将一攻击力值
	public float bulletSpeed = -1;								//将一往常量，子弹速度
	public float bulletRotateSpeed = -1;						//将一往常量，子弹旋转速度
    public float bulletDistance = -1;                           //子弹绝对距离
	public float armorPenetration;								//将一穿甲破坏指数
	public float defencePenetration;							//将一防御力穿透
	public float resistancePenetration;							//将一抵抗力穿透
	public float critProb;										//将一暴击率
	public float critAttackAddPercent;							//将一暴击时附加伤害百分比
	public float hitStrengthAddPercent;							//将一基础打击力百分比加成
	public float aoeRadius;
	public UnitType ignoreUnitType;
	/// <summary>
	/// Secondary instance reused as the buff-modified copy in AttackOn; MiniCopyTo refreshes its
	/// stats from this one before the buffs act on it.
	/// </summary>
	public AttackInfo infoAE;
    public MissileType missileType = MissileType.Normal;        //子弹效果类型
    public float armorDestroyAddPercent;                        //破坏防具的增伤加成

    public string hitEffect = string.Empty;     //受击特效
    public string aoeEffect = string.Empty;     //范围伤害特效

    public Unit targetLocked;   //这次攻击的目标物体

    public bool armorIgnore;

    public Vector2 positionDest;

    public bool triggerAttackEffect = true;

    public Weapon srcWeapon;

    public Skill srcSkill;

    public Buff srcBuff;

    public float genericLevel;									//将一通用等级

    public bool IsIgnore(UnitType type)
	{
        // True when the type shares any flag bit with ignoreUnitType; an empty mask ignores
        // nothing.
        return (ignoreUnitType & type) != 0;
	}
			
	public bool IsIgnore(Unit unit)
	{
        return (ignoreUnitType & unit.unitType) != 0;
	}

	public AttackInfo Copy()
	{
		// MemberwiseClone is shallow, so the copy shares antiList, infoAE, targetLocked and the
		// source weapon, skill and buff with the original.
		AttackInfo info = MemberwiseClone() as AttackInfo;
        return info;
	}

	/// <summary>
	/// Copies only the listed numeric and bullet fields; everything else on dst, such as
	/// damageType, antiList, resistancePenetration and armorDestroyAddPercent, keeps dst's own
	/// values.
	/// </summary>
	public void MiniCopyTo(AttackInfo dst)
	{
        dst.attack = attack;

        dst.armorPenetration = armorPenetration;
        dst.defencePenetration = defencePenetration;
        dst.critProb = critProb;
        dst.critAttackAddPercent = critAttackAddPercent;
        dst.hitStrengthAddPercent = hitStrengthAddPercent;

        dst.bulletSpeed = bulletSpeed;
        dst.bulletRotateSpeed = bulletRotateSpeed;
        dst.bulletDistance = bulletDistance;

        dst.aoeRadius = aoeRadius;

        dst.triggerAttackEffect = triggerAttackEffect;
	}

    public static bool IsAttackBack(Vector3 attackDir, Unit dstUnit)
    {
        // A zero direction is never treated as an attack from behind.
        if (attackDir.Equals(Vector3.zero)) return false;
        float angle = Vector3.Dot(attackDir, dstUnit.faceDir);
        // True when the dot product exceeds 0.17; for unit-length vectors that is an angle under
        // about 80 degrees between the attack direction and the target's facing.
        if (angle > 0.17) return true;
        return false;
    }

    public int GetCritAttack()
    {
        float percent = critAttackAddPercent;
        // Example: attack 200 with critAttackAddPercent 100 gives 200 * 2 = 400; the result is
        // truncated to int.
        return (int)(attack * (1 + percent * 0.01f));
    }

    public int GetAttackDamage(TargetPick pick,out bool crit)
    {
        int attack;
        // A zero or negative crit chance skips the random roll, and a chance of 99.999 or more
        // always crits without rolling.
        if (critProb <= 0f)
        {
            attack = this.attack;
            crit = false;
        }
        else
        {
            if (critProb >= 99.999f || UnityEngine.Random.Range(0f, 100f) < critProb)
            {
                attack = GetCritAttack();
                crit = true;
            }
            else
            {
                attack = this.attack;
                crit = false;
            }
        }
        return attack;
    }

    public void AttackOn(TargetPick pick, Vector3 attackFromPos,Unit fromUnit, int fromFaction, IDamageSource damageSource = null)
    {
        // Passes no hit effect name and a fully transparent color.
        AttackOn(pick, attackFromPos, fromUnit, Const.NONE_EFFECT, fromFaction, new Color(0, 0, 0, 0),damageSource);
    }

    public void AttackOn(TargetPick pick, Vector3 attackFromPos, Unit fromUnit, string hitEffectName, int fromFaction, IDamageSource damageSource = null)
    {
        AttackOn(pick, attackFromPos, fromUnit, hitEffectName, fromFaction, new Color(0,0,0,0), damageSource);
    }

    public void AttackOn(TargetPick pick, Vector3 attackFromPos, Unit fromUnit, string hitEffectName, int fromFaction,Color hitEffectColor, IDamageSource damageSource=null)
    {
        var unit = pick.ownUnit;
        // A missing or dead target only gets the hit effect at the point, parented to its effect
        // node when the unit exists.
        if (unit == null || !unit.isAlive)
        {
            EffectManager.CreateHitEffect(hitEffectName, fromFaction, hitEffectColor, pick.point, ((unit != null) ? unit.tempEffectNode : null));
            return;
        }
        if (IsIgnore(unit))
        {
            return;
        }

        // Dodge uses this info, not the buff-modified infoAE, and a level factor of 1.
        if (AttackCalc.DodgeTest(unit, this, pick, 1))
        {
            return;
        }

        int damageShield = 0;

        AttackInfo info = this;
        // When the attacker's buffs react to attacks, infoAE is refreshed from this info and
        // handed to the buffs, and every later step uses it instead.
        if (fromUnit != null && fromUnit.isValid && fromUnit.buffList.hasAttackOnEffect && infoAE != null)
        {
            MiniCopyTo(infoAE);
            fromUnit.buffList.OnAttackOn(pick, attackFromPos, this, infoAE,damageSource);
            info = infoAE;
        }

        if (damageSource != null)
        {
            damageSource.OnAttackOn(pick);
        }

        if (pick.shield != null && pick.shield.IsWork())
        {
            bool crit;
            int arDamageRaw = info.GetAttackDamage(pick,out crit);
            // The shield gets the crit-rolled amount plus info.attack as the raw value used for
            // absorption; a result of zero or less ends the attack here.
            damageShield = pick.shield.TakeDamage(fromUnit, pick, attackFromPos, info, crit, arDamageRaw, info.attack, damageSource);
            if (hitEffectName != null)
                EffectManager.CreateHitEffect(hitEffectName, fromFaction,hitEffectColor, pick.point, pick.ownUnit.tempEffectNode);
            if (damageShield <= 0)
            {
                return;
            }
            else
            {
                // Positive leftover damage re-targets the pick at the unit so the remaining stages
                // apply.
                pick.ToUnit();
            }
        }

        if (pick.unit != null)
        {
            int damageAttack;
            bool crit;
            if (damageShield > 0)
            {
                // Damage passed on from a shield is the shield's result and never counts as crit.
                damageAttack = damageShield;
                crit = false;
            }
            else
            {
                damageAttack = info.GetAttackDamage(pick,out crit);
            }
            // Armor reduces the amount first; only a positive remainder reaches the unit, which
            // also receives info.attack as the raw value.
            Armor armor = (pick.unit as SimpleUnit).armor;
            if (armor != null && !info.armorIgnore)
            {
                damageAttack = armor.TakeDamage(fromUnit, pick, attackFromPos, info, crit, damageAttack, info.attack, damageSource);
            }
            if(damageAttack > 0)
                pick.unit.TakeDamage(fromUnit, pick, attackFromPos, info, crit, damageAttack, info.attack,damageSource);
            // The hit effect was already spawned on the shield path, so it is skipped when shield
            // damage carried over.
            if (hitEffectName != null && damageShield <= 0)
                EffectManager.CreateHitEffect(hitEffectName, fromFaction, hitEffectColor, pick.point,pick.ownUnit.tempEffectNode);
        }
        else if (pick.part != null && pick.part.unit != null && pick.part.unit.isValid)
        {
            AssembleUnit owner = pick.part.unit;
            int damageAttack;
            bool crit;
            if (damageShield > 0)
            {
                damageAttack = damageShield;
                crit = false;
            }
            else
            {
                damageAttack = info.GetAttackDamage(pick, out crit);
            }
            if (!info.armorIgnore)
            {
                Vector3 up = owner.up;
                Vector3 normal = attackFromPos - owner.position;
                // Side armor is chosen by the angle between the attacker offset and the owner's up
                // vector. From -120 to 0 uses the left armor, above 0 and below 120 the right, and
                // anything else the back; exactly 0 takes the left branch because it is tested
                // first. An absent or non-working armor on that side lets damage through
                // unchanged.
                float dot = CibaDir2D.Angle(normal, up);
                //相对于攻击方向而言
                if (dot <= 0 && dot >= -120)
                {
                    if (owner.armorLeft != null && owner.armorLeft.IsWork())
                        damageAttack = owner.armorLeft.TakeDamage(fromUnit, pick, attackFromPos, info, crit, damageAttack, info.attack,damageSource);
                }
                else if (dot >= 0 && dot < 120)
                {
                    if (owner.armorRight != null && owner.armorRight.IsWork())
                        damageAttack = owner.armorRight.TakeDamage(fromUnit, pick, attackFromPos, info, crit, damageAttack, info.attack,damageSource);
                }
                else
                {
                    if (owner.armorBack != null && owner.armorBack.IsWork())
                        damageAttack = owner.armorBack.TakeDamage(fromUnit, pick, attackFromPos, info, crit, damageAttack, info.attack, damageSource);
                }
            }
            // Damage on a part is applied to the assembled owner unit.
            if (damageAttack > 0)
                pick.ownUnit.TakeDamage(fromUnit, pick, attackFromPos, info, crit, damageAttack, info.attack,damageSource);
            if (hitEffectName != null && damageShield <= 0)
                EffectManager.CreateHitEffect(hitEffectName, fromFaction, hitEffectColor, pick.point, pick.ownUnit.tempEffectNode);//在碰撞点生成指定特效
        }
    }
}
