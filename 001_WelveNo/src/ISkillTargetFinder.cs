/*
 * Finds or rechecks a skill's target, with hooks for when a skill is created and when it is
 * initialised.
 */
using UnityEngine;

public interface ISkillTargetFinder
{
	SkillTarget Find(SkillTarget curTarget, Skill skill);
	bool Check(SkillTarget target, Skill skill);
	void OnNew(Skill skill);
	void OnInit(Skill skill);
}
