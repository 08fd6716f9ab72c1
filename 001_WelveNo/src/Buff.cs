/*
 * Base class for timed effects on a unit. The static factories take a name, falling back to the
 * source skill's name. They ask the target's BuffList whether a buff of that name may be added,
 * which may instead refresh an existing one. They then take an instance from BuffManager, Init it
 * and add it to the list. BuffList's AddBuff calls Start and BuffList.Update calls Update. Combat
 * events reach the virtual On* hooks that subclasses override.
 */
using System;
using UnityEngine;

public abstract class Buff
{
	public Unit CheckSrcSkillUnit()
	{
		if (this.srcSkill == null)
		{
			return null;
		}
		return this.srcSkill.CheckUnit();
	}

	public static T CreateAndAdd<T>(Unit unitOn, Skill srcSkill, string buffTypeName) where T : Buff, new()
	{
		if (buffTypeName == string.Empty && srcSkill != null)
		{
			buffTypeName = srcSkill.name;
		}
		if (buffTypeName == string.Empty)
		{
			Debug.LogError("CreateAndAdd: buffName is empty");
			return (T)((object)null);
		}
		// Without a skill the level defaults to 1, and this value is what the stacking check
		// compares.
		float genericLevel = (!(srcSkill != null)) ? 1f : srcSkill.genericLevel;
		if (!unitOn.buffList.CanAddBuffAndRefresh(buffTypeName, genericLevel))
		{
			return (T)((object)null);
		}
		T t = BuffManager.Get<T>(buffTypeName);
		t.Init(unitOn, srcSkill);
		unitOn.buffList.AddBuff(t);
		return t;
	}

	/// <summary>
	/// Runs the same name and stacking checks but returns the instance without Init or adding it.
	/// InitAndAdd performs those two steps.
	/// </summary>
	public static T Create<T>(Unit unitOn, Skill srcSkill, string buffTypeName) where T : Buff, new()
	{
		if (buffTypeName == string.Empty && srcSkill != null)
		{
			buffTypeName = srcSkill.name;
		}
		if (buffTypeName == string.Empty)
		{
			Debug.LogError("CreateAndAdd: buffName is empty");
			return (T)((object)null);
		}
		float genericLevel = (!(srcSkill != null)) ? 1f : srcSkill.genericLevel;
		if (!unitOn.buffList.CanAddBuffAndRefresh(buffTypeName, genericLevel))
		{
			return (T)((object)null);
		}
		return BuffManager.Get<T>(buffTypeName);
	}

	public static void InitAndAdd(Buff buff, Unit unitOn, Skill srcSkill)
	{
		buff.Init(unitOn, srcSkill);
		unitOn.buffList.AddBuff(buff);
	}

	public static Buff CreateAndAdd(Unit unitOn, Skill srcSkill, string buffTypeName)
	{
		if (buffTypeName == string.Empty && srcSkill != null)
		{
			buffTypeName = srcSkill.name;
		}
		if (buffTypeName == string.Empty)
		{
			Debug.LogError("CreateAndAdd: buffName is empty");
			return null;
		}
		float genericLevel = (!(srcSkill != null)) ? 1f : srcSkill.genericLevel;
		// For names starting with "Lua_", the stacking check uses the name after that 4-character
		// prefix, while BuffManager still receives the full name.
		if (buffTypeName.StartsWith("Lua_", StringComparison.Ordinal))
		{
			string buffName = buffTypeName.Substring(4);
			if (!unitOn.buffList.CanAddBuffAndRefresh(buffName, genericLevel))
			{
				return null;
			}
		}
		else if (!unitOn.buffList.CanAddBuffAndRefresh(buffTypeName, genericLevel))
		{
			return null;
		}
		Buff buff = BuffManager.Get(buffTypeName);
		buff.Init(unitOn, srcSkill);
		unitOn.buffList.AddBuff(buff);
		return buff;
	}

	/// <summary>
	/// buffTypeName selects the implementation from BuffManager, and buffName is the key for the
	/// stacking check.
	/// </summary>
	public static Buff CreateAndAdd(Unit unitOn, Skill srcSkill, string buffTypeName, string buffName)
	{
		if (buffTypeName == string.Empty && srcSkill != null)
		{
			buffTypeName = srcSkill.name;
		}
		if (buffTypeName == string.Empty)
		{
			Debug.LogError("CreateAndAdd: buffName is empty");
			return null;
		}
		float genericLevel = (!(srcSkill != null)) ? 1f : srcSkill.genericLevel;
		if (!unitOn.buffList.CanAddBuffAndRefresh(buffName, genericLevel))
		{
			return null;
		}
		Buff buff = BuffManager.Get(buffTypeName, buffName);
		buff.Init(unitOn, srcSkill);
		unitOn.buffList.AddBuff(buff);
		return buff;
	}

	public void New()
	{
		this.OnNew();
	}

	public void Delete()
	{
		this.OnDelete();
	}

	/// <summary>
	/// OnInit runs before leftTime is copied from duration, so a subclass can set duration in
	/// OnInit and it takes effect. A BuffLua gets the skill through SetSkill instead of the
	/// srcSkill field. Without a skill, star is 0 and level and genericLevel are 1.
	/// </summary>
	public void Init(Unit unitOn, Skill skill)
	{
		this.unitOn = unitOn;
		BuffLua buffLua = this as BuffLua;
		if (buffLua != null)
		{
			buffLua.SetSkill(skill);
		}
		else
		{
			this.srcSkill = skill;
		}
		if (skill != null)
		{
			this.star = skill.star;
			this.level = skill.level;
			this.genericLevel = this.srcSkill.genericLevel;
		}
		else
		{
			this.star = 0;
			this.level = 1;
			this.genericLevel = 1f;
		}
		this.OnInit();
		this.leftTime = this.duration;
		this.cancel = false;
	}

	public void Free(bool recycle = true)
	{
		this.OnFree();
	}

	public void Refresh()
	{
		this.leftTime = this.duration;
		this.OnRefresh();
	}

	/// <summary>
	/// Sets the flag so the next Update returns true without calling OnCancel again.
	/// </summary>
	public void Cancel()
	{
		this.cancel = true;
		this.OnCancel();
	}

	public void Start()
	{
		this.OnStart();
	}

	/// <summary>
	/// Returns true when BuffList should drop the buff. A duration of zero or less never expires.
	/// Otherwise leftTime counts down by frame time in seconds, is clamped to 0, and calls OnCancel
	/// when it runs out. Example: duration 3 at 60 fps ends after about 180 frames.
	/// </summary>
	public bool Update()
	{
		if (this.cancel)
		{
			return true;
		}
		if (this.duration > 0f)
		{
			this.leftTime -= Time.deltaTime;
			if (this.leftTime <= 0f)
			{
				this.leftTime = 0f;
				this.OnCancel();
				return true;
			}
		}
		if (this.cancel)
		{
			this.OnCancel();
			return true;
		}
		this.OnUpdate();
		return false;
	}

	public virtual void OnNew()
	{
	}

	public virtual void OnDelete()
	{
	}

	public virtual void OnInit()
	{
	}

	public virtual void OnFree()
	{
	}

	public virtual void OnUpdate()
	{
	}

	public virtual void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
	{
	}

	public virtual void OnFire()
	{
	}

	public virtual void OnDie()
	{
	}

	public virtual void OnAttackOn(TargetPick target, Vector3 attackFromPos, AttackInfo orignInfo, AttackInfo aeInfo, IDamageSource damageSource)
	{
	}

	public virtual void OnDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
	}

	public virtual void OnShieldDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
	}

	public virtual void OnArmorDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
	}

	public virtual void OnDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
	}

	public virtual void OnShieldDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
	}

	public virtual void OnArmorDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
	}

	public virtual void OnCancel()
	{
	}

	public virtual void OnStart()
	{
	}

	public virtual void OnRefresh()
	{
	}

	public BuffType buffType;

	public Unit unitOn;

	public Skill srcSkill;

	public float duration;

	public float leftTime;

	public int star;

	public int level;

	public float genericLevel;

	public string buffName;

	/// <summary>
	/// Lets several buffs with the same buffName coexist instead of refreshing or replacing each
	/// other.
	/// </summary>
	public bool multiple;

	private bool cancel;

	/// <summary>
	/// attackOnEffect and damageByEffect let BuffList skip forwarding attack or damage events when
	/// no buff uses them.
	/// </summary>
	public bool attackOnEffect;

	public bool damageByEffect;
}
