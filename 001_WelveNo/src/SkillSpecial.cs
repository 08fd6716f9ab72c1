/*
 * Small Skill subclasses with no targeting: a self-buff that adds a named buff to its own unit on
 * cast, and a variant of it that also loads attack data and a bullet name. There is also a
 * show-only skill, a passive that adds an HP-restore buff, and a passive that does nothing on
 * cast.
 */
using UnityEngine;

public class SkillSelfBuff : Skill
{
    private string buffName;
    public SkillSelfBuff() { }
    protected override void OnStartCast()
    {
        Buff.CreateAndAdd(unit, this, buffName);
    }
    protected override void OnNew()
    {
        // The buff name comes from the "buff" setting, with an empty default.
        buffName = attr.info.GetStr("buff", "");
    }
}

public class SkillSelfBuffAttackInfo : SkillSelfBuff
{
    public AttackInfo attackInfo = new AttackInfo();
    public string bulletName = "";
    public SkillSelfBuffAttackInfo() { }
    protected override void OnNew()
    {
        base.OnNew();
        // base.OnNew runs first, so buffName is set before the attack data and bullet are loaded.
        attackInfo = SkillAttackInfoLoader.LoadAttackInfo(this);
        bulletName = attr.info.GetStr("bullet", bulletName);
    }
};

public class SkillShowOnly : Skill
{
    public SkillShowOnly() { }
    protected override void OnStartCast(){}
    protected override void OnEndCast() { }
    protected override void OnNew()
    {
        // Special mode, with empty start and end, so the skill only shows.
        mode = SkillMode.Special;
    }
}

public class SkillAlienArmor : Skill
{
    public SkillAlienArmor() { }
    protected override void OnStartCast()
    {
        Buff.CreateAndAdd<BuffRestoreHp>(unit, this,"AlienArmor");
    }
    protected override void OnNew()
    {
        mode = SkillMode.Passive;
    }
}

public class SkillAttackDown : Skill
{
    public SkillAttackDown() { }
    protected override void OnStartCast()
    {
    }
    protected override void OnNew()
    {
        mode = SkillMode.Passive;
    }
}
