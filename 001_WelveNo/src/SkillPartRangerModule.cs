
/// <summary>
/// Skill whose cast adds a RangerModule buff to its unit. speedAdd is read from the attr table.
/// </summary>
public class SkillPartRangerModule : Skill
{
	public int speedAdd;

	private BuffRangerModule buff;

	protected override void OnStartCast()
	{
		Buff.CreateAndAdd<BuffRangerModule>(base.unit, this, "RangerModule");
	}

	protected override void OnNew()
	{
		speedAdd = (int)attr.Get("speedAdd");
	}
}
