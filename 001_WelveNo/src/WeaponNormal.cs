/*
 * Base for weapons that fire at a steady rate. A cooldown timer counts down each frame, and
 * subclasses carry out each shot in FireImp.
 */
using UnityEngine;

public abstract class WeaponNormal : Weapon {

	protected float _fireCDTimer = 0f;
    protected SkillState _state;

    public override bool isInAttacking
    {
        get
        {
            return false;
        }
    }

    public override bool isFireReady
    {
        get
        {
            return (_fireCDTimer <= 0f);
        }
    }

    public override AttackMode attackMode
    {
        get
        {
            return AttackMode.Normal;
        }
    }

    public override DamageMode defaulDamageMode
    {
        get
        {
            return DamageMode.Normal;
        }
    }

    public override int attackCountChar
    {
        get
        {
            return 0;
        }
    }

    public bool defaultFireRotateStop = true;

    protected override void OnEnable()
    {
        base.OnEnable();
        _fireCDTimer = 0f;
    }

    protected override void _UpdateFire()
    {
        if (_fireMode != FireControl.Release)
        {
            float interval = 1f / fireRateBuffed;
            _fireCDTimer -= Time.deltaTime;
            if (_fireCDTimer <= 0f)
            {
                if (FireImp())
                {
                    // Adding the interval rather than resetting the timer keeps leftover time. At
                    // fireRateBuffed 4 the interval is 0.25, so a timer at -0.02 becomes 0.23.
                    _fireCDTimer += interval;
                }
                else
                {
                    // A failed shot zeroes the timer, so firing is retried on the next frame.
                    _fireCDTimer = 0f;
                }

				if (defaultFireRotateStop)
				{
                    FireRotateStopCD();
				}

				if (_fireMode == FireControl.Once)
				{
					_fireMode = FireControl.Release;
				}
            }
            // OnceRightNow releases after this frame even when the timer had not run out.
            if (_fireMode == FireControl.OnceRightNow)
            {
                _fireMode = FireControl.Release;
            }
        }
        else
        {
            // While released, the timer keeps draining but stops at 0, so the next trigger fires
            // at once.
            if (_fireCDTimer > 0)
            {
                _fireCDTimer -= Time.deltaTime;
                if (_fireCDTimer < 0f)
                {
                    _fireCDTimer = 0f;
                }
            }
        }
    }

    protected abstract bool FireImp();


}
