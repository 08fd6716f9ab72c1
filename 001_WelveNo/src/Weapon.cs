/*
 * Abstract base for a weapon mounted either on a part slot or directly on a simple unit. One of
 * the two init paths, MC_CalAttributeAtPart or MC_CalAttributeAtUnit, loads the weapon info,
 * prepares the base and buffed attack info, and registers Fire and AimTo with the unit. Each
 * Update ticks the rotate cooldown, runs targeting for the part path or aim checking for the
 * simple path, and then hands off to the subclass's _UpdateFire. The buffed attack info is rebuilt
 * from the base whenever the unit's buff list changes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using DG.Tweening;

public abstract class Weapon : PartImp
{
    [HideInInspector]
    public string bulletType = String.Empty;

    protected List<Transform> _firePoints = new List<Transform>();

    protected List<Transform> _fireGuidingEffects = new List<Transform>();//FireGuidingEffect
    protected List<FirePointEffect> firePointEffects = new List<FirePointEffect>();//FirePointEffect
    protected WeaponInfo _weaponInfo;

    protected bool _targetLock;
    protected AttackInfo _attackInfo;
    /// <summary>
    /// The copy that buffs are applied to; the base _attackInfo keeps the unbuffed values it is
    /// rebuilt from.
    /// </summary>
    protected AttackInfo _attackInfoBuffed;
    /// <summary>
    /// A further copy of the base info, linked to the buffed info through infoAE.
    /// </summary>
    protected AttackInfo _attackInfoAE;

    //infomation from weapon
    [HideInInspector]
    public float fireDistance;
    [HideInInspector]
    public float cooldown;
    [HideInInspector]
    public float duration;
    [HideInInspector]
    public float fireRate;//num per second
    [HideInInspector]
    public int infoAttackCount;
    [HideInInspector]
    public float rotateSpeed = 45;
    [HideInInspector]
    public float fireRotateStopCD = 0.1f;
    [HideInInspector]
    public string fireEffect = String.Empty;
    [HideInInspector]
    public string fireGuidingEffect = String.Empty;

    [HideInInspector]
    public float fireDistanceBuffAdd;
    [HideInInspector]
    public float cooldownBuffAdd;
    [HideInInspector]
    public float durationBuffAdd;
    [HideInInspector]
    public float fireRateBuffAdd;//num per second

    protected FireControl _fireMode;
    protected Vector3 _aimDstDir;
    protected Part _part;
    protected Unit _myUnit;

    protected bool _isOnSimpleUnit;

    protected Action<float> _setRotateCDCall;

    protected TargetFinder_Weapon2Enemy _weaponTargetFinder;

    protected Slot _slot;
    protected TargetFinder_Unit2Enemy _unitTargetFinder;


    /// <summary>
    /// Each buffed value is its base plus an additive buff amount, for example fireDistance 10 with
    /// fireDistanceBuffAdd 2 gives 12. The additions are set to 0 during init.
    /// </summary>
    public float fireDistanceBuffed
    {
        get { return fireDistance + fireDistanceBuffAdd; }
    }
    public float cooldownBuffed
    {
        get { return cooldown + cooldownBuffAdd; }
    }
    public float durationBuffed
    {
        get { return duration + durationBuffAdd; }
    }
    public float fireRateBuffed
    {
        get { return fireRate + fireRateBuffAdd; }
    }

    public Part part
    {
        get { return _part; }
    }
    public AttackInfo attackInfo
    {
        get { return _attackInfo; }
    }
    public AttackInfo attackInfoBuffed
    {
        get { return _attackInfoBuffed; }
    }
    public WeaponInfo weaponInfo
    {
        get { return _weaponInfo; }
    }
    public int dps
    {
        get { return _weaponInfo.dps; }
    }

    public int dph
    {
        get { return _weaponInfo.dph; }
    }
    public abstract bool isFireReady
    {
        get;
    }
    public abstract bool isInAttacking
    {
        get;
    }
    public abstract int attackCount
    {
        get;
    }
    public abstract int attackCountChar
    {
        get;
    }
    public abstract AttackMode attackMode
    {
        get;
    }
    public abstract DamageMode defaulDamageMode
    {
        get;
    }

    /// <summary>
    /// Centre of the arc the weapon may aim in: the unit's own rotation on a simple unit, or the
    /// slot's rotation added to the unit's on a part.
    /// </summary>
    protected virtual float weaponSlotRotate
    {
        get
        {
            if (_isOnSimpleUnit)
            {
                return _myUnit.rotateZ;
            }
            else
            {
                return _slot.rotate + _myUnit.rotateZ;
            }
        }
    }
    /// <summary>
    /// A simple unit allows 180, so the target finder accepts anything under 90 from its facing.
    /// </summary>
    protected virtual float weaponSlotRotateRange
    {
        get
        {
            if (_isOnSimpleUnit)
            {
                return 180;
            }
            else
            {
                return _slot.range;
            }
        }
    }

    /// <summary>
    /// _setRotateCDCall stays null until one of the init paths has run. On a part it sets this
    /// weapon's own _rotateCDTimer; on a simple unit it goes to the main frame instead.
    /// </summary>
    public void FireRotateStopCD(float cd)
    {
        _setRotateCDCall(cd);
    }

    private void SetRotateCDCall(float cd)
    {
        _rotateCDTimer = cd;
    }

    /// <summary>
    /// Uses the configured fireRotateStopCD and does nothing when that value is 0 or less.
    /// </summary>
    public void FireRotateStopCD()
    {
        if (fireRotateStopCD > 0)
        {
            _setRotateCDCall(fireRotateStopCD);
        }
    }

    protected new virtual void OnDestroy()
    {
        // Removes the same delegates and buff handler that init registered; this only happens when
        // a unit was found.
        if (_myUnit != null)
        {
            _myUnit.RegFire(Fire, false);
            _myUnit.RegAimTo(AimTo, false);
            _myUnit.buffList.onBuffChange -= OnBuffChange;
        }
    }

    protected virtual void OnBuffChange()
    {
        //get real attackInfo with bufflist
        _attackInfo.MiniCopyTo(_attackInfoBuffed);
        _myUnit.buffList.CalcAttackInfo(_attackInfo, attackInfoBuffed);
    }

    /// <summary>
    /// Hook for subclasses to read their own settings from the weapon's XML element; it receives
    /// whatever the define lookup returns.
    /// </summary>
    protected virtual void _LoadInfo(XmlElement infoNode)
    {

    }

    /// <summary>
    /// Init for a weapon on a part. The slot comes from the part's slotPlug and the unit from the
    /// part itself. Weapon info is loaded only once, then filled in from the part before the
    /// subclass hook runs. The buff additions are cleared before the buffed and AE copies are
    /// taken, so both copies start equal to the base. This path uses its own rotate-cooldown setter
    /// and its own target finder.
    /// </summary>
    protected void MC_CalAttributeAtPart()
    {
        _part = GetComponent<Part>();
        if (_part.slotPlug != null)
        {
            _slot = _part.slotPlug.GetComponent<Slot>();
        }

        _myUnit = _part.unit;
        if (_attackInfo == null)
        {
            _attackInfo = new AttackInfo();
        }

        LoadWeaponInfo();

        _weaponInfo.Load(_part, this, _myUnit, _attackInfo);

        _LoadInfo(PartDefine.GetInfo(part.transform.name));

        fireDistanceBuffAdd = 0;
        cooldownBuffAdd = 0;
        durationBuffAdd = 0;
        fireRateBuffAdd = 0;

        _attackInfo.srcWeapon = this;

        _attackInfoBuffed = attackInfo.Copy();
        _attackInfoAE = attackInfo.Copy();
        _attackInfoBuffed.infoAE = _attackInfoAE;

        if (_myUnit != null)
        {
            _myUnit.RegFire(Fire, true);
            _myUnit.RegAimTo(AimTo, true);
            _myUnit.buffList.onBuffChange += OnBuffChange;
        }

        _setRotateCDCall = SetRotateCDCall;

        _weaponTargetFinder = new TargetFinder_Weapon2Enemy();

        _isOnSimpleUnit=false;
    }

    /// <summary>
    /// Init for a weapon on a simple unit: the Unit component on the same object is used without a
    /// null check, and the rotate-cooldown setter and the target finder are shared from the unit's
    /// mainFrame.
    /// </summary>
    protected void MC_CalAttributeAtUnit(XmlDocument doc)
    {
        _part = GetComponent<Part>();
        _myUnit = GetComponent<Unit>();
        if (_attackInfo == null)
        {
            _attackInfo = new AttackInfo();
        }

        LoadWeaponInfoSimpleUnit(doc);

        _weaponInfo.LoadSimpleUnit(doc, this, _myUnit, _attackInfo);

        _LoadInfo(SimpleUnitDefine.GetWeaponInfo(doc));

        fireDistanceBuffAdd = 0;
        cooldownBuffAdd = 0;
        durationBuffAdd = 0;
        fireRateBuffAdd = 0;

        _attackInfo.srcWeapon = this;

        _attackInfoBuffed = attackInfo.Copy();
        _attackInfoAE = attackInfo.Copy();
        _attackInfoBuffed.infoAE = _attackInfoAE;

        _myUnit.RegFire(Fire, true);
        _myUnit.RegAimTo(AimTo, true);

        _isOnSimpleUnit = true;

        _myUnit.buffList.onBuffChange += OnBuffChange;

        _setRotateCDCall = _myUnit.mainFrame.SetRotateCDCall;
        _unitTargetFinder = _myUnit.mainFrame.unitTargetFinder;
    }


    protected virtual void MC_WriteInfoText(PartInfoCollector pi)
    {
        _weaponInfo.ToInfoText(this, pi, true);
    }

    #region MonoBehaviour

    /// <summary>
    /// Collects the child transforms whose names start with FirePoint, in child order, and adds a
    /// null effect entry for each one so that firePointEffects stays index-aligned with
    /// _firePoints.
    /// </summary>
    protected virtual void Awake()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            string name = transform.GetChild(i).name;

            if (name.StartsWith("FirePoint"))
            {
                _firePoints.Add(transform.GetChild(i));
                firePointEffects.Add(null);
            }
        }
    }

    public void LoadWeaponInfo()
    {
        // Loading happens only once; later calls keep the existing info.
        if (_weaponInfo == null)
        {
            _weaponInfo = new WeaponInfo();
            _weaponInfo.LoadInfo(name, this);
        }
    }

    public void LoadWeaponInfoSimpleUnit(XmlDocument doc)
    {
        if (_weaponInfo == null)
        {
            _weaponInfo = new WeaponInfo();
            _weaponInfo.LoadInfoSimpleUnit(doc, this);
        }
    }

    bool _init;
    protected virtual void Start()
    {
        if (_myUnit != null)
        {
            // The first buff calculation happens here. _init then allows OnEnable to recalculate,
            // because Unity calls OnEnable before Start on the first enable.
            OnBuffChange();
        }
        _init = true;
    }

    protected virtual void OnEnable()
    {
        // A re-enabled weapon starts with its fire command released.
        _fireMode = FireControl.Release;
        if (_init && _myUnit != null)
        {
            OnBuffChange();
        }
    }


    float _rotateCDTimer;
    protected virtual void Update()
    {
        if (Common.pause)
            return;
        // Outside battle, weapons update only while enableUnitUpdate is set.
        if (!Common.isInBattle
            && !Common.enableUnitUpdate)//when upgrade power in Unit page, the spine showing need update.(time stop..)
        {
            return;
        }

        if (_myUnit == null || !_myUnit.isValid)
        {
            return;
        }

        if (_rotateCDTimer > 0)
        {
            _rotateCDTimer -= Time.deltaTime;

            // The timer is clamped at 0; for example, 0.1 with deltaTime 0.016 reaches 0 on the
            // seventh frame.
            if (_rotateCDTimer < 0)
            {
                _rotateCDTimer = 0;
            }
        }

        if (_isOnSimpleUnit)
        {
            _Update_Simple();
        }
        else
        {
            _Update_Part();
        }

        _UpdateFire();
    }

    protected virtual void _Update_Part()
    {
        if (!_myUnit.isValid)
        {
            return;
        }
        //target
        _fireMode = FireControl.Release;
        Unit target=null;
        if (_myUnit.targetLocked != null)
        {
            target = _weaponTargetFinder.Set(_myUnit, transform, this, weaponSlotRotate, weaponSlotRotateRange, _myUnit.targetLocked);
        }
        else
        {
            target = _weaponTargetFinder.Find(_myUnit, transform, this, weaponSlotRotate, weaponSlotRotateRange);
        }

        if (target != null && target.isValid)
        {
            // A rotate speed of 0 is passed while the rotate cooldown runs, so the weapon does not
            // turn during that time.
            if (AttackUtils.RotateToTarget(target.position, _weaponTargetFinder.targetRadius, _weaponTargetFinder.targetAngleDiff, transform, _rotateCDTimer > 0 ? 0:rotateSpeed))
            {
                _fireMode = FireControl.Hold;
            }
        }
        //save buff current target
        if (_fireMode != FireControl.Release)
        {
            // The target is written into the buffed attack info only while firing.
            attackInfoBuffed.targetLocked = target;
        }        
    }
    /// <summary>
    /// Here the fire mode comes from Fire() called by the unit; this method only releases it when
    /// the shared finder's target is outside the aim. When the finder has no target, the mode is
    /// left unchanged and targetLocked is set to null.
    /// </summary>
    protected virtual void _Update_Simple()
    {
        if (!_myUnit.isValid)
        {
            return;
        }
        //target
        if (_fireMode != FireControl.Release && _unitTargetFinder.curTarget != null)
        {
            if (!AttackUtils.IsAimInTarget(_unitTargetFinder.curTarget.position, _unitTargetFinder.targetRadius, _unitTargetFinder.targetAngleDiff, transform))
            {
                _fireMode = FireControl.Release;
            }
        }
        //save buff current target
        if (_fireMode != FireControl.Release)
        {
            attackInfoBuffed.targetLocked = _unitTargetFinder.curTarget;
        }
    }

    protected abstract void _UpdateFire();

    //register callback function from unit script
    public virtual void Fire(FireControl HoldOrStop)
    {
        _fireMode = HoldOrStop;
    }

    public virtual void AimTo(Vector3 dstDir)
    {
        _aimDstDir = dstDir;
    }
    #endregion
}
