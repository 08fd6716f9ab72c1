/*
 * Creates its area-of-effect object once, when the skill is made, attached to the unit. Each cast
 * tells that object to attack with the loaded attack info for the skill's duration.
 */
using UnityEngine;

public class SkillFixAOESustained : Skill
{
	private AttackInfo attackInfo;

	public string bulletType = string.Empty;

	private FixAOESustained fixAOE;

	public SkillFixAOESustained()
	{
	}

	protected override void OnNew()
	{
		this.attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
		this.bulletType = this.attr.info.GetStr("bullet", this.bulletType);
		GameObject gameObject = BulletManager.CreateUnmanaged(this.bulletType, this.unit);
		gameObject.name = "FixAOE";
		this.fixAOE = gameObject.GetComponent<FixAOESustained>();
		// Parented with zero local offset and rotation so it moves with the unit.
		this.fixAOE.transform.SetParent(this.unit.transform);
		this.fixAOE.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.fixAOE.transform.localEulerAngles = Vector3.zero;
		this.fixAOE.Init(this.unit, this.unit.playerId);
	}

	protected override void OnStartCast()
	{
		this.fixAOE.Attack(this.attackInfo, this.duration);
		base.OnStartCast();
	}
}
