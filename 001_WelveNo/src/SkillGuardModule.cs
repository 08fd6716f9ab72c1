public class SkillGuardModule : Skill
{
}
