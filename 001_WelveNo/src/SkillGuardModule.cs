/// <summary>
/// A Skill whose only override, OnNew, is empty, adding no behaviour.
/// </summary>
public class SkillGuardModule : Skill
{
	protected override void OnNew()
	{
	}
}
