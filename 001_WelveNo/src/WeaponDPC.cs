/*
 * Weapon that fires over a duration and then cools down, cycling Ready to Casting to Cooldown and
 * back to Ready. A Ready weapon starts casting when FireImp succeeds while the fire mode is not
 * Release. Casting ends when the duration runs out, when IsCastingBreakOff returns true or when
 * the mode is released; StopFireImp is then called and the cooldown starts.
 */
using UnityEngine;

public abstract class WeaponDPC : Weapon
{
    protected float _fireCooldown;
    protected float _fireDUTimer;
    protected float _fireCDTimer;//control reload time
    protected SkillState _state;
    protected bool _isInAttacking;

    public override bool isInAttacking { get { return false; } }
    public override bool isFireReady { get { return _fireCDTimer <= 0; } }
    public override int attackCount { get { return 1; } }
    public override int attackCountChar { get { return 0; } }
    public override AttackMode attackMode { get { return AttackMode.DPC; } }
    public override DamageMode defaulDamageMode { get { return DamageMode.DPC; } }

    /// <summary>
    /// Re-enabling drops any cast or cooldown in progress, so the weapon is ready at once.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();

        //clear casting state;
        _state = SkillState.Ready;
        _fireDUTimer = 0;
        _fireCDTimer = 0;
    }

    /// <summary>
    /// Example: durationBuffed 3 and cooldownBuffed 5 give up to 3 seconds of casting, then 5
    /// seconds before it can fire again. Both values are read at the moment each phase starts. A
    /// Once command is cleared as soon as casting begins, and OnceRightNow is cleared every frame
    /// whether or not the weapon fired.
    /// </summary>
    protected override void _UpdateFire()
    {
        if (_state == SkillState.Casting)
        {
            _fireDUTimer -= Time.deltaTime;
            if (_fireDUTimer <= 0 || IsCastingBreakOff() || _fireMode == FireControl.Release)
            {
                StopFireImp();
                _state = SkillState.Cooldown;
                _fireCDTimer = cooldownBuffed;
                _fireDUTimer = 0;
            }
        }
        else if (_state == SkillState.Cooldown)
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
            _state = SkillState.Casting;
            _fireDUTimer = durationBuffed;
            if (_fireMode == FireControl.Once)
            {
                _fireMode = FireControl.Release;
            }
        }
        //right now?
        if (_fireMode == FireControl.OnceRightNow)//deal with right now flag
        {
            _fireMode = FireControl.Release;
        }
    }

    protected abstract bool FireImp();

    /// <summary>
    /// Subclasses may return true to end the cast early; StopFireImp then runs and the cooldown
    /// starts as usual.
    /// </summary>
    protected virtual bool IsCastingBreakOff()
    {
        return false;
    }

    protected virtual Unit GetCurTarget()
    {
        return null;
    }

    protected virtual void StopFireImp()
    {

    }
}
