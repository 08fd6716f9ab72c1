/*
 * Summons a full wave at once. When the charges cover every summon point, one unit spawns at each
 * point and that many charges are spent, using the same naming, AI and registration steps as the
 * base class. This Summon hides the base one rather than overriding it, so calls made through a
 * SkillSummonUnit reference still run the single-unit version.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillSummonUnitMulti : SkillSummonUnit
{
	public bool Summon()
	{
		if (_unitLeftCount >= _summonPoints.Count && _unitSummonTimer <= 0f && allowCast)
		{
			_unitSummonTimer = unitSummonDuation;
			_unitLeftCount -= _summonPoints.Count;
			string unitNamePrefix = base.unit.unitName.Split('_')[0];
			string unitName = unitNamePrefix + "_" + unitSummonSubType;
			for (int i = 0; i < _summonPoints.Count; i++)
			{
				SimpleUnit simpleUnit = UnitManager.CreateSimpleUnitSummoned(base.unit.player, unitName, base.unit.level, base.unit.GetComponent<Part>().star, base.unit);
				simpleUnit.ResetPosition(_summonPoints[i].position.Z(-0.8f), (base.unit.playerId == 0) ? 0 : 180);
				int channel = base.unit.GetComponent<VSUnitAI>().channel;
				VSUnitConfig unitConfig = VSUnitConfigDefine.Get(unitName);
				string defaultAIName = "VSUnitAI_Summoned";
				if (unitConfig != null && unitConfig.ai != "VSUnitAI")
				{
					defaultAIName = unitConfig.ai;
				}
				VSUnitAI ai = VSUnitAI.Create(simpleUnit, defaultAIName);
				ai.Init(VSBattle.GetBase(1 - base.unit.playerId, channel), base.unit.playerId, channel, base.unit);
				ai.PushCmd(CombatUnitCmdType.IDLE);
				ai.isEntered = true;
				simpleUnit.Valid();
				VSBattle.AddUnitInList(base.unit.playerId, channel, ai);
				_units.AddLast(simpleUnit);
			}
			return true;
		}
		return false;
	}

	public override void Unsummon(Unit craft)
	{
		// Each returned unit restores one charge, so every wave member must be unsummoned or
		// renewed before the next wave.
		_unitLeftCount++;
		LinkedListNode<Unit> next;
		for (LinkedListNode<Unit> linkedListNode = _units.First; linkedListNode != null; linkedListNode = next)
		{
			next = linkedListNode.Next;
			if (linkedListNode.Value == craft)
			{
				_units.Remove(linkedListNode);
			}
		}
		craft.Free();
	}
}
