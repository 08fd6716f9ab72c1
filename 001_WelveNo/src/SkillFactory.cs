/*
 * Creates the skill instance named by the configuration's class name and runs its New. Names
 * starting with Lua_ become a SkillLua built from the rest of the name, and other names are
 * resolved as a C# type by reflection. A missing config, an empty class name or SkillShowOnly
 * yield null. Creation failures are logged and then rethrown.
 */
using System;

public class SkillFactory
{
    public SkillFactory() { }

    public static Skill Create(SkillInfo skillInfo, Unit unit, Part part)
    {
        InfoSkill infoSkill = skillInfo.infoSkill;

        if (infoSkill == null || infoSkill.generic.clazz == String.Empty
            || infoSkill.generic.clazz == "SkillShowOnly")
        {
            return null;   
        }

        // Example: a class name of Lua_Fire gives a SkillLua named Fire.
        if(infoSkill.generic.clazz.Substring(0, 4) == "Lua_")
        {
            try
            {
                String name = infoSkill.generic.clazz.Substring(4);
                SkillLua skill = new SkillLua(name);
                skill.New(skillInfo, unit, part);
                return skill;
            }
            catch (Exception e)
            {
                CibaLog.Error("Create Skill(lua) fail : " + skillInfo.name + ":" + e.Message, e.StackTrace);
                throw e;
            }
        }
        else
        {
            try
            {
                Skill skill = (Skill)Activator.CreateInstance(Type.GetType(infoSkill.generic.clazz));
                skill.New(skillInfo, unit, part);
                return skill;
            }
            catch (Exception e)
            {
                CibaLog.Error("Create Skill fail : " + skillInfo.name + ":" + e.Message, e.StackTrace);
                throw e;
            }
        }
    }
}
