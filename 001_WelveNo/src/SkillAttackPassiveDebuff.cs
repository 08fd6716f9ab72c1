/// <summary>
/// Passive skill that, on cast, puts a holder buff on its own unit. The holder buff and the debuff
/// it spreads are read from config in OnNew, with the holder defaulting to DamageDebuffHolder.
/// </summary>
public class SkillAttackPassiveDebuff : Skill
{
	public string debuffName;

	private string buffName = "DamageDebuffHolder";

	public SkillAttackPassiveDebuff()
	{
	}

	protected override void OnStartCast()
	{
		Buff.CreateAndAdd(this.unit, this, this.buffName);
	}

	protected override void OnNew()
	{
		this.buffName = this.attr.info.GetStr("holderBuff", this.buffName);
		this.debuffName = this.attr.info.GetStr("debuff", string.Empty);
	}
}
