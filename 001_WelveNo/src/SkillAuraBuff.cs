/*
 * Every 0.2 seconds, re-adds the configured buff to units of the owner's player. auraAreaType
 * picks which: all of them, those on the owner AI's channel, or those within auraRadius. The owner
 * itself is included only with includeSelf. Settings are read in OnNew, and casting does nothing,
 * so the aura works only through OnUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillAuraBuff : Skill
{
	public string buffName;

	public bool targetEnemy;

	public bool targetChannel;

	public float auraRadius;

	public AuraAreaType auraAreaType;

	public bool includeSelf;

	/// <summary>
	/// Starts at 0, so the first update applies the aura at once.
	/// </summary>
	private float repeatTimer;

	/// <summary>
	/// Looked up the first time Channel mode runs.
	/// </summary>
	private VSUnitAI unitAI;

	public SkillAuraBuff()
	{
	}

	protected override void OnStartCast()
	{
	}

	protected override void OnNew()
	{
		this.buffName = this.attr.info.GetStr("buff", string.Empty);
		this.targetEnemy = this.attr.info.GetBool("targetEnemy", this.targetEnemy);
		this.targetChannel = this.attr.info.GetBool("targetChannel", this.targetChannel);
		this.auraRadius = this.attr.info.GetFloat("auraRadius", this.auraRadius);
		this.auraAreaType = this.attr.info.GetEnum("auraAreaType", this.auraAreaType);
		this.includeSelf = this.attr.info.GetBool("includeSelf", this.includeSelf);
	}

	public override void OnUpdate()
	{
		base.OnUpdate();
		this.repeatTimer -= Time.deltaTime;
		if (this.repeatTimer <= 0f)
		{
			this.repeatTimer = 0.2f;
			if (this.auraAreaType == AuraAreaType.All)
			{
				LinkedList<Unit> units = UnitManager.GetUnits(this.unit.playerId);
				foreach (Unit other in units)
				{
					if (!(other == this.unit) || this.includeSelf)
					{
						if (!(other == null) && other.isValid)
						{
							Buff.CreateAndAdd(other, this, this.buffName);
						}
					}
				}
			}
			else if (this.auraAreaType == AuraAreaType.Channel)
			{
				if (this.unitAI == null)
				{
					this.unitAI = this.unit.GetComponent<VSUnitAI>();
				}
				if (this.unitAI != null)
				{
					// Units are grouped by player and then by the owner AI's channel.
					CibaLinkedList<VSUnitAI> channelUnits = VSBattle.chlUnits[this.unit.playerId][this.unitAI.channel];
					foreach (VSUnitAI ai in channelUnits)
					{
						if (ai.unit.isValid)
						{
							if (!(ai.unit == this.unit) || this.includeSelf)
							{
								Buff.CreateAndAdd(ai.unit, this, this.buffName);
							}
						}
					}
				}
			}
			else if (this.auraAreaType == AuraAreaType.Radius)
			{
				LinkedList<Unit> units = UnitManager.GetUnits(this.unit.playerId);
				Vector3 position = this.unit.position;
				float radiusSqr = this.auraRadius * this.auraRadius;
				foreach (Unit other in units)
				{
					if (!(other == this.unit) || this.includeSelf)
					{
						if (!(other == null) && other.isValid)
						{
							Vector3 offset = position - other.position;
							// Z is dropped so only x and y count, and a unit exactly auraRadius
							// away is left out: at radius 100, offsets 60 and 80 give 10000, which
							// is not below 10000.
							offset.z = 0f;
							if (offset.sqrMagnitude < radiusSqr)
							{
								Buff.CreateAndAdd(other, this, this.buffName);
							}
						}
					}
				}
			}
		}
	}
}
