/*
 * Holds the active buffs of one unit. CanAddBuffAndRefresh and AddBuff decide, by buffName and
 * genericLevel, whether a new buff is appended, replaces an older one, only refreshes it, or is
 * rejected. Update ticks each buff and drops finished ones. The On* methods forward combat events
 * to the buffs, skipping the loop when cached flags show no listener. Changes recompute the flags
 * and invoke onBuffChange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuffList
{
	/// <summary>
	/// Calls Delete on each buff and empties the list, without cancelling or freeing any of them.
	/// </summary>
	public void Delete()
	{
		this.buffs.ForEach(delegate(Buff b)
		{
			b.Delete();
		});
		this.buffs.Clear();
		this.hasAttackOnEffect = false;
		this.hasDamageByEffect = false;
	}

	public void Free(bool cancel)
	{
		this.buffs.ForEach(delegate(Buff b)
		{
			if (cancel)
			{
				b.Cancel();
			}
			b.Free(true);
		});
		this.buffs.Clear();
		this.hasAttackOnEffect = false;
		this.hasDamageByEffect = false;
	}

	public Buff Get(string name)
	{
		return this.buffs.Find((Buff b) => b.buffName == name);
	}

	/// <summary>
	/// Clears hasAttackOnEffect, then sets it and hasDamageByEffect to true when any buff carries
	/// the matching flag.
	/// </summary>
	private void _CalcBuffs()
	{
		this.hasAttackOnEffect = false;
		for (int i = 0; i < this.buffs.Count; i++)
		{
			if (this.buffs[i].attackOnEffect)
			{
				this.hasAttackOnEffect = true;
			}
			if (this.buffs[i].damageByEffect)
			{
				this.hasDamageByEffect = true;
			}
		}
	}

	/// <summary>
	/// Removes every entry that is this exact instance, walking backward so RemoveAt keeps the
	/// remaining indexes valid.
	/// </summary>
	public void CancelBuff(Buff buff, bool recycle = true)
	{
		for (int i = this.buffs.Count - 1; i >= 0; i--)
		{
			if (this.buffs[i] == buff)
			{
				buff.Cancel();
				buff.Free(recycle);
				this.buffs.RemoveAt(i);
			}
		}
		this._CalcBuffs();
		if (this.onBuffChange != null)
		{
			this.onBuffChange();
		}
	}

	/// <summary>
	/// Removes only the first buff with this exact name, even when stacked buffs share it.
	/// </summary>
	public void CancelBuff(string buffName)
	{
		Buff buff = this.buffs.Find((Buff b) => b.buffName == buffName);
		if (buff == null)
		{
			return;
		}
		for (int i = this.buffs.Count - 1; i >= 0; i--)
		{
			if (this.buffs[i] == buff)
			{
				buff.Cancel();
				buff.Free(true);
				this.buffs.RemoveAt(i);
			}
		}
		this._CalcBuffs();
		if (this.onBuffChange != null)
		{
			this.onBuffChange();
		}
	}

	/// <summary>
	/// Matches by substring. The loop runs from the end, so with all false only the last matching
	/// buff is removed.
	/// </summary>
	public void CancelBuffLike(string buffName, bool all)
	{
		Buff buff = this.buffs.Find((Buff b) => b.buffName.Contains(buffName));
		if (buff == null)
		{
			return;
		}
		for (int i = this.buffs.Count - 1; i >= 0; i--)
		{
			if (this.buffs[i].buffName.Contains(buffName))
			{
				this.buffs[i].Cancel();
				this.buffs[i].Free(true);
				this.buffs.RemoveAt(i);
				if (!all)
				{
					break;
				}
			}
		}
		this._CalcBuffs();
		if (this.onBuffChange != null)
		{
			this.onBuffChange();
		}
	}

	/// <summary>
	/// Allows a new buff when no buff has that name or the existing one stacks. Levels within 0.01
	/// refresh the existing timer and return false. Otherwise only a higher or equal new level
	/// passes. Existing level 2 against new 3 gives a diff of -1 and true; against new 1 it gives 1
	/// and false.
	/// </summary>
	public bool CanAddBuffAndRefresh(string buffName, float genericLevel)
	{
		int index = this.buffs.FindIndex((Buff b) => b.buffName == buffName);
		if (index == -1)
		{
			return true;
		}
		if (this.buffs[index].multiple)
		{
			return true;
		}
		float levelDiff = this.buffs[index].genericLevel - genericLevel;
		if (Mathf.Abs(levelDiff) < 0.01f)
		{
			this.buffs[index].leftTime = this.buffs[index].duration;
			this.buffs[index].OnRefresh();
			return false;
		}
		return levelDiff <= 0f;
	}

	/// <summary>
	/// Appends when the name is new or the existing buff stacks. Cancels and replaces the first
	/// same-name buff when the new level is higher. Otherwise the new buff is not added.
	/// </summary>
	public void AddBuff(Buff buff)
	{
		int index = this.buffs.FindIndex((Buff b) => b.buffName == buff.buffName);
		if (index == -1)
		{
			this.buffs.Add(buff);
			buff.Start();
			this._CalcBuffs();
			if (this.onBuffChange != null)
			{
				this.onBuffChange();
			}
		}
		else if (this.buffs[index].multiple)
		{
			this.buffs.Add(buff);
			buff.Start();
			this._CalcBuffs();
			if (this.onBuffChange != null)
			{
				this.onBuffChange();
			}
		}
		else if (this.buffs[index].genericLevel < buff.genericLevel)
		{
			this.buffs[index].Cancel();
			this.buffs[index] = buff;
			buff.Start();
			this._CalcBuffs();
			if (this.onBuffChange != null)
			{
				this.onBuffChange();
			}
		}
	}

	public void Update()
	{
		bool removed = false;
		// Iterates backward because finished buffs are removed inside the loop.
		for (int i = this.buffs.Count - 1; i >= 0; i--)
		{
			if (this.buffs[i].Update())
			{
				this.buffs.RemoveAt(i);
				removed = true;
			}
		}
		if (removed)
		{
			this._CalcBuffs();
			if (this.onBuffChange != null)
			{
				this.onBuffChange();
			}
		}
	}

	public void CalcAttackInfo(AttackInfo orignInfo, AttackInfo buffedInfo)
	{
		this.buffs.ForEach(delegate(Buff b)
		{
			b.OnCalcAttackInfo(orignInfo, buffedInfo);
		});
	}

	public void OnFire()
	{
		this.buffs.ForEach(delegate(Buff b)
		{
			b.OnFire();
		});
	}

	/// <summary>
	/// Calls OnDie and then OnCancel on each buff but leaves them in the list.
	/// </summary>
	public void OnDie()
	{
		this.buffs.ForEach(delegate(Buff b)
		{
			b.OnDie();
			b.OnCancel();
		});
	}

	public void OnAttackOn(TargetPick pick, Vector3 attackFromPos, AttackInfo orignInfo, AttackInfo aeInfo, IDamageSource damageSource)
	{
		if (!this.hasAttackOnEffect)
		{
			return;
		}
		if (!orignInfo.triggerAttackEffect)
		{
			return;
		}
		this.buffs.ForEach(delegate(Buff b)
		{
			b.OnAttackOn(pick, attackFromPos, orignInfo, aeInfo, damageSource);
		});
	}

	public virtual void OnDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (!this.hasAttackOnEffect)
		{
			return;
		}
		if (!info.triggerAttackEffect)
		{
			return;
		}
		// realDamageModify passes by ref through the buffs in order, so later buffs see earlier
		// changes.
		for (int i = 0; i < this.buffs.Count; i++)
		{
			this.buffs[i].OnDamageOn(target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
	}

	/// <summary>
	/// Shield and armor variants check only hasAttackOnEffect, not triggerAttackEffect.
	/// </summary>
	public virtual void OnShieldDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (!this.hasAttackOnEffect)
		{
			return;
		}
		for (int i = 0; i < this.buffs.Count; i++)
		{
			this.buffs[i].OnShieldDamageOn(target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
	}

	public virtual void OnArmorDamageOn(TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (!this.hasAttackOnEffect)
		{
			return;
		}
		for (int i = 0; i < this.buffs.Count; i++)
		{
			this.buffs[i].OnArmorDamageOn(target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
	}

	public void OnDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (!this.hasDamageByEffect)
		{
			return;
		}
		for (int i = 0; i < this.buffs.Count; i++)
		{
			this.buffs[i].OnDamageBy(attacker, target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
	}

	public void OnShieldDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (!this.hasDamageByEffect)
		{
			return;
		}
		for (int i = 0; i < this.buffs.Count; i++)
		{
			this.buffs[i].OnShieldDamageBy(attacker, target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
	}

	public void OnArmorDamageBy(Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (!this.hasDamageByEffect)
		{
			return;
		}
		for (int i = 0; i < this.buffs.Count; i++)
		{
			this.buffs[i].OnArmorDamageBy(attacker, target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
	}

	public List<Buff> buffs = new List<Buff>();

	public bool hasAttackOnEffect;

	public bool hasDamageByEffect;

	public OnBuffChange onBuffChange;
}
