/// <summary>
/// A Skill whose only override, OnNew, is empty, adding no behaviour.
/// </summary>
public class SkillPartGuardModule : Skill
{
	protected override void OnNew()
	{
	}
}
