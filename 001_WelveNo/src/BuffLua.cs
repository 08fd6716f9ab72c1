/*
 * Bridges a buff to a Lua script. The constructor runs Buff/<clazz>.lua, calls the global table's
 * New to make a per-buff Lua object, and caches its combat hooks. Every override then forwards to
 * the matching Lua function, passing the Lua object as self and this buff as the second argument.
 * An override does nothing when the object or the function is missing. In the damage hooks, the
 * Lua return value replaces realDamageModify. SetSkill attaches the source skill and, for Lua
 * skills, that skill's Lua table.
 */
using LuaInterface;
using UnityEngine;

public class BuffLua : Buff
{
	/// <summary>
	/// Lua table of the source skill; only SetSkill sets it, and only when the skill is a SkillLua.
	/// </summary>
	public LuaTable srcSkillLua;

	private string clazz = string.Empty;

	private CibaLua.CibaLuaManager luaMgr;

	/// <summary>
	/// Per-buff Lua object returned by New; while it is null every hook returns at once and the
	/// buff has no effect.
	/// </summary>
	private LuaTable tableObject;

	/// <summary>
	/// These hooks are resolved once in the constructor, and a null entry makes the matching
	/// override skip. OnNew, OnDelete, OnInit, OnDie, OnCancel, OnStart and OnRefresh are instead
	/// fetched from the object on every call.
	/// </summary>
	private LuaFunction funcOnFire;

	private LuaFunction funcOnCalcAttackInfo;

	private LuaFunction funcOnAttackOn;

	private LuaFunction funcOnUpdate;

	private LuaFunction funcOnDamageOn;

	private LuaFunction funcOnShieldDamageOn;

	private LuaFunction funcOnArmorDamageOn;

	private LuaFunction funcOnDamageBy;

	private LuaFunction funcOnShieldDamageBy;

	private LuaFunction funcOnArmorDamageBy;

	public BuffLua(string clazz)
	{
		this.luaMgr = CibaLua.CibaLuaManager.instance;
		// The script runs first, then the global table is looked up by the same clazz name, so the
		// script's table must carry that name.
		this.luaMgr.DoFile("Buff/" + clazz + ".lua");
		this.clazz = clazz;
		LuaTable table = CibaLua.CibaLuaManager.instance.lua.GetTable(clazz, true);
		// A missing table or New function leaves tableObject null, which makes every hook a no-op
		// rather than an error.
		if (table == null)
		{
			return;
		}
		LuaFunction luaFunction = table.GetLuaFunction("New");
		if (luaFunction == null)
		{
			return;
		}
		// New is called with the class table as its argument, the Lua colon-call convention, and
		// its result becomes this buff's own instance.
		this.tableObject = luaFunction.Invoke<LuaTable, LuaTable>(table);
		if (this.tableObject != null)
		{
			this.funcOnFire = this.tableObject.GetLuaFunction("OnFire");
			this.funcOnAttackOn = this.tableObject.GetLuaFunction("OnAttackOn");
			this.funcOnCalcAttackInfo = this.tableObject.GetLuaFunction("OnCalcAttackInfo");
			this.funcOnUpdate = this.tableObject.GetLuaFunction("OnUpdate");
			this.funcOnDamageOn = this.tableObject.GetLuaFunction("OnDamageOn");
			this.funcOnShieldDamageOn = this.tableObject.GetLuaFunction("OnShieldDamageOn");
			this.funcOnArmorDamageOn = this.tableObject.GetLuaFunction("OnArmorDamageOn");
			this.funcOnDamageBy = this.tableObject.GetLuaFunction("OnDamageBy");
			this.funcOnShieldDamageBy = this.tableObject.GetLuaFunction("OnShieldDamageBy");
			this.funcOnArmorDamageBy = this.tableObject.GetLuaFunction("OnArmorDamageBy");
		}
	}

	/// <summary>
	/// Setting the skill through here is what fills srcSkillLua; a null or non-Lua skill sets
	/// srcSkill but keeps any earlier srcSkillLua.
	/// </summary>
	public void SetSkill(Skill skill)
	{
		this.srcSkill = skill;
		if (skill != null && this.srcSkill is SkillLua)
		{
			this.srcSkillLua = ((SkillLua)this.srcSkill).lua;
		}
	}

	public override void OnNew()
	{
		if (this.tableObject == null)
		{
			return;
		}
		// Unlike the cached hooks, this one is read from the instance at call time, so it reflects
		// whatever the instance holds now.
		LuaFunction luaFunction = this.tableObject.GetLuaFunction("OnNew");
		if (luaFunction != null)
		{
			// The call passes (self, buff) and reads no return value.
			luaFunction.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnDelete()
	{
		if (this.tableObject == null)
		{
			return;
		}
		LuaFunction luaFunction = this.tableObject.GetLuaFunction("OnDelete");
		if (luaFunction != null)
		{
			luaFunction.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnInit()
	{
		if (this.tableObject == null)
		{
			return;
		}
		LuaFunction luaFunction = this.tableObject.GetLuaFunction("OnInit");
		if (luaFunction != null)
		{
			luaFunction.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnDie()
	{
		if (this.tableObject == null)
		{
			return;
		}
		LuaFunction luaFunction = this.tableObject.GetLuaFunction("OnDie");
		if (luaFunction != null)
		{
			luaFunction.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnCancel()
	{
		if (this.tableObject == null)
		{
			return;
		}
		LuaFunction luaFunction = this.tableObject.GetLuaFunction("OnCancel");
		if (luaFunction != null)
		{
			luaFunction.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnStart()
	{
		if (this.tableObject == null)
		{
			return;
		}
		LuaFunction luaFunction = this.tableObject.GetLuaFunction("OnStart");
		if (luaFunction != null)
		{
			luaFunction.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnRefresh()
	{
		if (this.tableObject == null)
		{
			return;
		}
		LuaFunction luaFunction = this.tableObject.GetLuaFunction("OnRefresh");
		if (luaFunction != null)
		{
			luaFunction.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnUpdate()
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnUpdate != null)
		{
			this.funcOnUpdate.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnCalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnCalcAttackInfo != null)
		{
			// Both attack infos go to the script as objects, so any change the buff makes to the
			// attack comes from the script setting fields on buffedInfo.
			this.funcOnCalcAttackInfo.Call<LuaTable, BuffLua, AttackInfo, AttackInfo>(this.tableObject, this, orignInfo, buffedInfo);
		}
	}

	public override void OnFire()
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnFire != null)
		{
			this.funcOnFire.Call<LuaTable, BuffLua>(this.tableObject, this);
		}
	}

	public override void OnAttackOn(TargetPick target, Vector3 attackFromPos, AttackInfo orignInfo, AttackInfo aeInfo, IDamageSource damageSource)
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnAttackOn != null)
		{
			this.funcOnAttackOn.Call<LuaTable, BuffLua, TargetPick, Vector3, AttackInfo, AttackInfo, IDamageSource>(this.tableObject, this, target, attackFromPos, orignInfo, aeInfo, damageSource);
		}
	}

	public override void OnDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnDamageOn != null)
		{
			// Lua gets realDamageModify as a plain number and its return always overwrites it, so
			// a script should return the input to leave damage unchanged. For example, given 100,
			// a script returning 80 makes realDamageModify 80.
			realDamageModify = this.funcOnDamageOn.Invoke<LuaTable, BuffLua, TargetPick, Vector3, AttackInfo, bool, int, int, IDamageSource, int>(this.tableObject, this, target, attackFromPos, info, isCrit, realDamage, realDamageModify, damageSource);
		}
	}

	public override void OnShieldDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnShieldDamageOn != null)
		{
			realDamageModify = this.funcOnShieldDamageOn.Invoke<LuaTable, BuffLua, TargetPick, Vector3, AttackInfo, bool, int, int, IDamageSource, int>(this.tableObject, this, target, attackFromPos, info, isCrit, realDamage, realDamageModify, damageSource);
		}
	}

	public override void OnArmorDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnArmorDamageOn != null)
		{
			realDamageModify = this.funcOnArmorDamageOn.Invoke<LuaTable, BuffLua, TargetPick, Vector3, AttackInfo, bool, int, int, IDamageSource, int>(this.tableObject, this, target, attackFromPos, info, isCrit, realDamage, realDamageModify, damageSource);
		}
	}

	public override void OnDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnDamageBy != null)
		{
			// Same arguments and return rule as OnDamageOn; attacker is not among the values
			// passed to the script.
			realDamageModify = this.funcOnDamageBy.Invoke<LuaTable, BuffLua, TargetPick, Vector3, AttackInfo, bool, int, int, IDamageSource, int>(this.tableObject, this, target, attackFromPos, info, isCrit, realDamage, realDamageModify, damageSource);
		}
	}

	public override void OnShieldDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnShieldDamageBy != null)
		{
			realDamageModify = this.funcOnShieldDamageBy.Invoke<LuaTable, BuffLua, TargetPick, Vector3, AttackInfo, bool, int, int, IDamageSource, int>(this.tableObject, this, target, attackFromPos, info, isCrit, realDamage, realDamageModify, damageSource);
		}
	}

	public override void OnArmorDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (this.tableObject == null)
		{
			return;
		}
		if (this.funcOnArmorDamageBy != null)
		{
			realDamageModify = this.funcOnArmorDamageBy.Invoke<LuaTable, BuffLua, TargetPick, Vector3, AttackInfo, bool, int, int, IDamageSource, int>(this.tableObject, this, target, attackFromPos, info, isCrit, realDamage, realDamageModify, damageSource);
		}
	}
}
