/// <summary>
/// When the unit carrying this buff dies, fires the aura skill's bullet from that unit's position
/// along its up direction. The bullet is owned by the aura's source unit and is fired only if that
/// unit still exists and is valid.
/// </summary>
public class BuffAuraDeathAttack : Buff
{
    private SkillAuraBuffAttackInfo auraSkill;

    public override void OnInit()
    {
        auraSkill = (SkillAuraBuffAttackInfo)srcSkill;
    }

    public override void OnDie()
    {
        base.OnDie();
        if (!(auraSkill.unit == null) && auraSkill.unit.isValid)
        {
            BulletManager.CreateBullet(auraSkill.bulletName, unitOn.up, unitOn.position, auraSkill.unit, auraSkill.attackInfo);
        }
    }
}
