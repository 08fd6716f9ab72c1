using UnityEngine;

public abstract class WeaponCooldown : Weapon
{
    protected float _fireCooldown;
    protected float _fireCDTimer;
    protected SkillState _state;
    
    public override bool isInAttacking { get { return false; } }
    public override bool isFireReady { get { return _fireCDTimer <= 0; } }
    public override AttackMode attackMode { get { return AttackMode.Cooldown; } }
    public override DamageMode defaulDamageMode { get { return DamageMode.Normal; } }
    public override int attackCountChar { get { return 0; } }


    //main fire control method, called in Update
    //simple real fire control, only check cooldown time
    //when cd =0 and _fireMode is not release, call FireImp() to do real fire.
    protected override void _UpdateFire()
    {
        if (_state == SkillState.Cooldown)
        {
            _fireCDTimer -= Time.deltaTime;
            if (_fireCDTimer <= 0)
            {
                _fireCDTimer = 0;
                _state = SkillState.Ready;
            }
        }
        else if (_state == SkillState.Ready && _fireMode != FireControl.Release && FireImp())
        {
            if (defaultFireRotateStop)
            {
                FireRotateStopCD();
            }
            _state = SkillState.Cooldown;
            if (_fireMode == FireControl.Once)
            {
                _fireMode = FireControl.Release;
            }
        }

        if (_fireMode == FireControl.OnceRightNow)//deal with right now flag
        {
            _fireMode = FireControl.Release;
        }
    }

    protected abstract bool FireImp();
    public bool defaultFireRotateStop = true;
}
