
/// <summary>
/// Passive skill whose cast adds a Ranger buff. speedAdd is read from the attr table.
/// </summary>
public class SkillRanger : Skill
{
	public int speedAdd;

	protected override void OnStartCast()
	{
		Buff.CreateAndAdd<BuffRanger>(base.unit, this, "Ranger");
	}

	protected override void OnNew()
	{
		mode = SkillMode.Passive;
		speedAdd = (int)attr.Get("speedAdd");
	}
}
