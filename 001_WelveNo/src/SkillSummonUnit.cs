/*
 * Manages summoned units as a pool of charges, where _unitLeftCount holds the charges ready to
 * spend. Summon spends one charge and spawns a unit at the next summon point. OnUpdate drops dead
 * units and regrows one charge each unitRenewDuration while live units plus charges are below
 * maxCount. A cooldown of unitSummonDuation separates summons, and in battle nothing can be
 * summoned until delay seconds after init. Unsummon returns a charge and frees the unit, and
 * OnFree kills all summons when destoryUnitOnDie is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkillSummonUnit : Skill
{
	protected LinkedList<Unit> _units = new LinkedList<Unit>();

	protected int _unitLeftCount;

	protected float _unitRenewTimer;

	protected float _unitSummonTimer;

	protected List<Transform> _summonPoints = new List<Transform>();

	private int _curSummmonPoint;

	protected string unitSummonSubType = string.Empty;

	protected bool destoryUnitOnDie = true;

	protected int maxCount = 1;

	protected float unitRenewDuration = 1f;

	protected float unitSummonDuation = 0.5f;

	protected bool randomPoint;

	public int buildPointCast;

	protected float delay = 10f;

	protected override void OnNew()
	{
		mode = SkillMode.Special;
		unitSummonSubType = attr.info.GetStr("unitSummonSubType", string.Empty);
		delay = attr.info.GetFloat("delay", delay);
		maxCount = (int)attr.Get("maxCount");
		destoryUnitOnDie = attr.info.GetBool("destoryUnitOnDie", destoryUnitOnDie);
		unitRenewDuration = attr.Get("unitRenewDuration", unitRenewDuration);
		unitSummonDuation = attr.Get("unitSummonDuation", unitSummonDuation);
		randomPoint = attr.info.GetBool("randomPoint", randomPoint);
		buildPointCast = (int)attr.Get("buildPointCast", buildPointCast);
		// GetComponentsInChildren also returns the unit's own transform, so any transform in the
		// hierarchy whose name starts with Summon counts. With none, the unit itself is the point.
		foreach (Transform transform in base.unit.GetComponentsInChildren<Transform>())
		{
			if (transform.name.StartsWith("Summon"))
			{
				_summonPoints.Add(transform.transform);
			}
		}
		if (_summonPoints.Count == 0)
		{
			_summonPoints.Add(base.unit.transform);
		}
	}

	protected override void OnInit()
	{
		_unitLeftCount = maxCount;
		_unitRenewTimer = unitRenewDuration;
		_unitSummonTimer = 0f;
		allowCast = false;
		if (Common.isInBattle)
		{
			VSBattle.monoInstance.StartCoroutine(_StartCastSkill(delay));
		}
	}

	private IEnumerator _StartCastSkill(float time)
	{
		yield return new WaitForSeconds(time);
		allowCast = true;
	}

	protected override void OnFree()
	{
		if (destoryUnitOnDie)
		{
			foreach (Unit unit in _units)
			{
				unit.curHp = 0;
			}
			_units.Clear();
			_unitLeftCount = 0;
		}
	}

	public virtual Unit Summon()
	{
		if (_unitLeftCount > 0 && _unitSummonTimer <= 0f && allowCast)
		{
			_unitSummonTimer = unitSummonDuation;
			_unitLeftCount--;
			if (randomPoint)
			{
				_curSummmonPoint = Random.Range(0, _summonPoints.Count);
			}
			// The summon name is the summoner's name before its first underscore plus the subtype.
			// For example, Ship_A with subtype Drone gives Ship_Drone.
			string unitNamePrefix = base.unit.unitName.Split('_')[0];
			string unitName = unitNamePrefix + "_" + unitSummonSubType;
			SimpleUnit simpleUnit = UnitManager.CreateSimpleUnitSummoned(base.unit.player, unitName, base.unit.level, base.unit.GetComponent<Part>().star, base.unit);
			simpleUnit.ResetPosition(_summonPoints[_curSummmonPoint].position.Z(-0.8f), (base.unit.playerId == 0) ? 0 : 180);
			int channel = base.unit.GetComponent<VSUnitAI>().channel;
			VSUnitConfig unitConfig = VSUnitConfigDefine.Get(unitName);
			string defaultAIName = "VSUnitAI_Summoned";
			// A config that names an AI other than the plain VSUnitAI overrides the summoned
			// default.
			if (unitConfig != null && unitConfig.ai != "VSUnitAI")
			{
				defaultAIName = unitConfig.ai;
			}
			VSUnitAI ai = VSUnitAI.Create(simpleUnit, defaultAIName);
			// The summon targets the opposing player's base in the summoner's channel. It is
			// registered in the battle list before being tracked here.
			ai.Init(VSBattle.GetBase(1 - base.unit.playerId, channel), base.unit.playerId, channel, base.unit);
			ai.PushCmd(CombatUnitCmdType.IDLE);
			ai.isEntered = true;
			simpleUnit.Valid();
			VSBattle.AddUnitInList(base.unit.playerId, channel, ai);
			_units.AddLast(simpleUnit);
			if (!randomPoint)
			{
				// Without randomPoint the points are used round-robin.
				_curSummmonPoint = (_curSummmonPoint + 1) % _summonPoints.Count;
			}
			return simpleUnit;
		}
		return null;
	}

	public virtual void Unsummon(Unit craft)
	{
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

	public override void OnUpdate()
	{
		LinkedListNode<Unit> next;
		for (LinkedListNode<Unit> linkedListNode = _units.First; linkedListNode != null; linkedListNode = next)
		{
			next = linkedListNode.Next;
			if (linkedListNode.Value == null || linkedListNode.Value.isDie)
			{
				_units.Remove(linkedListNode);
			}
		}
		// With maxCount 3, one live unit and one charge, 2 < 3, so the timer runs and adds a
		// charge when it expires, bringing the total back to 3.
		if (_units.Count + _unitLeftCount < maxCount)
		{
			_unitRenewTimer -= Time.deltaTime;
			if (_unitRenewTimer < 0f)
			{
				_unitRenewTimer += unitRenewDuration;
				_unitLeftCount++;
			}
		}
		if (_unitSummonTimer > 0f)
		{
			_unitSummonTimer -= Time.deltaTime;
			if (_unitSummonTimer < 0f)
			{
				_unitSummonTimer = 0f;
			}
		}
		base.OnUpdate();
	}
}
