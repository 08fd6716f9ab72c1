/*
 * Moves missiles each frame, flying straight or steering toward a target according to MissileType.
 * OnNew handles per-model setup and OnInit per-launch state. Every moving branch subtracts the
 * distance flown from leftDistance, and Update calls SelfDestory once that drops below zero or a
 * collision has set collided. The subclasses change what SelfDestory spawns and when Free is
 * called. They also add a start-up coast (the Delay variants), a wandering phase (MissileCruise),
 * fixed-point flight (MissilePositionAOE) or Lua hooks.
 */
using UnityEngine;

public class Missile : Bullet
{

    public Unit destTarget;
    public Vector3 largeDestOffset;

    public FlameCtrl flame = new FlameCtrl();


    public int channel = -1;
    public MissileType missileType = MissileType.Normal;

    public override void OnNew(Model model, InfoBullet infoBullet, int faction)
    {
        base.OnNew(model, infoBullet, faction);
        // Flame effect is attached once per model. The speed from infoBullet.param is then pushed
        // to every child component that handles MC_SetSpeed; children without a receiver are
        // ignored.
        flame.AddEffect(transform, faction, model);
        //加载后修正速度（会影响对象池里的预加载）
        gameObject.BroadcastMessage("MC_SetSpeed", infoBullet.param.GetFloat("speed"), SendMessageOptions.DontRequireReceiver);
    }

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.OnInit(p, dir, fromUnit, playerId, info);
        // Mode comes from the attack info on every launch, so one model can fly different ways.
        missileType = info.missileType;
        flame.Start();

        // Channel changes only when the shooter has a VSUnitAI; otherwise the field keeps the
        // value it already holds (-1 as constructed).
        if (fromUnit.GetComponent<VSUnitAI>())
        {
            channel = fromUnit.GetComponent<VSUnitAI>().channel;
        }

        // Normal missiles skip targeting, leaving destTarget and largeDestOffset as they were.
        if (missileType == MissileType.Guide || missileType == MissileType.Trace || missileType == MissileType.GuideAuto)
        {
            // Target priority: the attack's locked target, then the shooter's locked target, then
            // a channel search when a channel is known.
            destTarget = info.targetLocked;
            if (destTarget == null)
            {
                destTarget = fromUnit.targetLocked;
            }

            if (destTarget == null && channel >= 0)
            {
                FindTarget();
            }
            else if (destTarget != null)
            {
                if (destTarget.isVeryLarge)
                {
                    // Very large targets are aimed at a random point within boundRadius of their
                    // position; the Vector2 from insideUnitCircle becomes a Vector3 with z 0.
                    this.largeDestOffset = Random.insideUnitCircle * destTarget.boundRadius;
                }
                else
                {
                    this.largeDestOffset = Vector3.zero;
                }
            }

        }
    }

    /// <summary>
    /// Picks the first enemy unit in this missile's channel, or the base turret and then the base
    /// when the channel holds none. The opposing side is 1 - playerId, so playerId 0 searches
    /// chlUnits[1][channel]. Without a channel the target is cleared.
    /// </summary>
    public override void FindTarget()
    {
        if (channel >= 0)
        {
            var list = VSBattle.chlUnits[1 - playerId][channel];
            if (list.Count == 0)
            {
                destTarget = VSBattle.GetBaseTurret(1 - playerId, channel);
                if (destTarget == null)
                {
                    destTarget = VSBattle.GetBase(1 - playerId, channel);
                }
            }
            else
            {
                // Takes the unit of the list's first node.
                destTarget = list.First.Value.unit;
            }
        }
        else
        {
            this.destTarget = null;
        }
        // Offset is recomputed for every new target, and reset to zero for small or missing ones.
        if (this.destTarget != null && this.destTarget.isVeryLarge)
        {
            this.largeDestOffset = Random.insideUnitCircle * destTarget.boundRadius;
        }
        else
        {
            this.largeDestOffset = Vector3.zero;
        }

    }

    /// <summary>
    /// Every mode advances speed * deltaTime along direction; e.g. speed 600 at 0.02 s moves 12
    /// units and leftDistance drops by 12.
    /// </summary>
    protected override void Update()
    {
        if (missileType == MissileType.Normal)
        {
            float length = Time.deltaTime * speed;
            this.transform.position = this.transform.position + this.direction * length;
            this.leftDistance -= length;
        }
        else if (missileType == MissileType.Guide)
        {
            float length = Time.deltaTime * speed;
            // Guide never re-searches: a lost or invalid target leaves it flying straight.
            if (this.destTarget == null || !this.destTarget.isValid)
            {
                this.transform.position = this.transform.position + this.direction * length;
                this.leftDistance -= length;
            }
            else
            {
                // Aim vector is flattened to z 0 so steering stays in the 2D plane.
                Vector3 newDir = destTarget.position+ largeDestOffset - this.transform.position;
                newDir.z = 0f;
       
                // A target at or behind the side (dot of heading and aim not positive) is not
                // chased; the missile keeps its current heading.
                if(Vector3.Dot(direction, newDir) <= 0f)
                {
                    this.transform.position = this.transform.position + this.direction * length;
                    this.leftDistance -= length;
                }
                else
                {
                    // After turning, direction is read back from transform.up, so the rotation
                    // helper's result decides the flight path.
                    VSUtils.RotateToDir(newDir, transform, this.rotateSpeed);
                    direction = transform.up;
                    direction.z = 0f;
                    this.transform.position = this.transform.position + this.direction * length;
                    this.leftDistance -= length;
                }
            }
        }
        else if (missileType == MissileType.GuideAuto)
        {
            float length = Time.deltaTime * speed;
            // GuideAuto differs from Guide: it searches again through FindTarget whenever its
            // target is missing, and turns even toward targets behind it.
            if (this.destTarget == null || !this.destTarget.isValid)
            {
                FindTarget();
            }
            if (this.destTarget == null || !this.destTarget.isValid)
            {
                this.transform.position = this.transform.position + this.direction * length;
                this.leftDistance -= length;
            }
            else
            {
                Vector3 newDir = destTarget.position+largeDestOffset - this.transform.position;
                newDir.z = 0f;
                VSUtils.RotateToDir(newDir, transform, this.rotateSpeed);
                direction = transform.up;
                direction.z = 0f;
                this.transform.position = this.transform.position + this.direction * length;
                this.leftDistance -= length;
            }

        }
        else if (missileType == MissileType.Trace)
        {
            float length = Time.deltaTime * speed;
            if (this.destTarget == null || !this.destTarget.isValid)
            {
                this.transform.position = this.transform.position + this.direction * length;
                this.leftDistance -= length;
            }
            else
            {
                // Trace steers toward destTarget.transform.position rather than
                // destTarget.position.
                Vector3 newDir = destTarget.transform.position+ largeDestOffset - this.transform.position;
                newDir.z = 0f;
                VSUtils.RotateToDir(newDir, transform, this.rotateSpeed);
                direction = transform.up;
                direction.z = 0f;
                this.transform.position = this.transform.position + this.direction * length;
                this.leftDistance -= length;
            }
        }
        // Check runs after movement on every branch. A missile without a target still ends once
        // leftDistance goes negative.
        if (this.leftDistance < 0 || this.collided)
        {
            SelfDestory();
        }
    }


}

/// <summary>
/// On destruction, spawns the hit effect and an area attack at the missile's position, then frees
/// it. Collision only raises collided; the destroy check in Missile.Update acts on it.
/// </summary>
public class MissileAOE : Missile
{
    protected string aoeEffect;

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.OnInit(p, dir, fromUnit, playerId, info);
        // Both effect names are refreshed from the attack info on every launch.
        this.aoeEffect = info.aoeEffect;
        this.hitEffect = info.hitEffect;
    }

    public override void SelfDestory()
    {
        EffectManager.CreateHitEffect(hitEffect, faction, model.color, this.transform.position);
        BulletManager.CreateAOE(aoeEffect, this.transform.position, attackInfo, myUnit, faction, playerId);
        Free();
    }

    /// <summary>
    /// First contact sets the flag; later contacts return at once.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (collided)
        {
            return;
        }
        collided = true;
    }
}

/// <summary>
/// Routes each missile hook to functions of a Lua table when they exist. LuaAwake must supply
/// luaObj before OnNew, since every hook reads it. OnNew, OnInit and OnFree always run the C# base
/// first. FindTarget's Lua function replaces the base search. Update, collision and SelfDestory
/// replace the base unless the matching callBase flag asks for it first. Every hook returns without
/// doing anything when tableObject is null.
/// </summary>
public class MissileAOELua : MissileAOE, IBulletLua
{
    BulletLuaObject luaObj;
    public void LuaAwake(BulletLuaObject luaObj)
    {
        this.luaObj = luaObj;
    }

    public override void OnNew(Model model, InfoBullet infoBullet, int faction)
    {
        base.OnNew(model, infoBullet, faction);
        if (luaObj.tableObject == null)
        {
            return;
        }

        if (luaObj.funcOnNew != null)
        {
            luaObj.funcOnNew.Call(luaObj.tableObject, this, model, infoBullet, faction);
            return;
        }
    }

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo attackInfo)
    {
        base.OnInit(p, dir, fromUnit, playerId, attackInfo);
        if (luaObj.tableObject == null)
        {
            return;
        }

        if (luaObj.funcOnInit != null)
        {
            luaObj.funcOnInit.Call(luaObj.tableObject, this, p, dir, fromUnit, playerId, attackInfo);
            return;
        }
    }

    protected override void Update()
    {
        if (luaObj.tableObject == null)
        {
            return;
        }

        // While the game is paused, neither Lua nor base movement runs, so the missile holds
        // still.
        if (Common.pause)
        {
            return;
        }


        if (luaObj.funcUpdate != null)
        {
            // With callBaseUpdate, the normal movement and destroy check run before the Lua
            // function in the same frame.
            if (luaObj.callBaseUpdate)
            {
                base.Update();
            }
            luaObj.funcUpdate.Call(luaObj.tableObject, this);
            return;
        }

        base.Update();
    }

    public override void OnFree()
    {
        base.OnFree();
        if (luaObj.tableObject == null)
        {
            return;
        }

        if (luaObj.funcOnFree != null)
        {
            luaObj.funcOnFree.Call(luaObj.tableObject, (MonoBehaviour)this);
            return;
        }
    }

    public override void FindTarget()
    {
        if (luaObj.tableObject == null)
        {
            return;
        }

        if (luaObj.funcFindTarget != null)
        {
            luaObj.funcFindTarget.Call(luaObj.tableObject, (MonoBehaviour)this);
            return;
        }
        base.FindTarget();
    }


    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (luaObj.tableObject == null)
        {
            return;
        }

        if (luaObj.funcOnCollisionEnter2D != null)
        {
            if (luaObj.callBaseOnCollisionEnter2D)
            {
                base.OnCollisionEnter2D(coll);
            }
            luaObj.funcOnCollisionEnter2D.Call(luaObj.tableObject, this, coll);
            return;
        }
        base.OnCollisionEnter2D(coll);
    }

    public override void SelfDestory()
    {
        if (luaObj.tableObject == null)
        {
            return;
        }

        if (luaObj.funcSelfDestory != null)
        {
            if (luaObj.callBaseSelfDestory)
            {
                base.SelfDestory();
            }
            luaObj.funcSelfDestory.Call(luaObj.tableObject, this);
            return;
        }
        base.SelfDestory();
    }
}

/// <summary>
/// Waits for its particle trail to fade before returning to Free. SelfDestory spawns the hit effect
/// and the area attack, stops emission and sets _psFree. From then on Update skips movement and
/// only polls the particle system until no particles remain.
/// </summary>
public class MissileAOEPS : MissileAOE
{
    private ParticleSystem _ps;
    private bool _psFree;

    public override void OnNew(Model model, InfoBullet infoBullet, int faction)
    {
        base.OnNew(model, infoBullet, faction);
        // Particle system is looked up once per model, not on every launch.
        _ps = GetComponentInChildren<ParticleSystem>();
    }

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.OnInit(p, dir, fromUnit, playerId, info);

        // Flag is cleared on each launch so a reused missile flies again.
        this._psFree = false;
    }

    public override void SelfDestory()
    {
        EffectManager.CreateHitEffect(hitEffect, faction, model.color, this.transform.position);
        BulletManager.CreateAOE(aoeEffect, this.transform.position, attackInfo, myUnit, faction, playerId);
        if (_ps == null)
        {
            Free();
        }
        else
        {
            // StopEmitting with children included lets live particles finish instead of clearing
            // them.
            _ps.Stop(true, ParticleSystemStopBehavior.StopEmitting);
            _psFree = true;
        }
    }
    protected override void Update()
    {
        if (!_psFree)
        {
            base.Update();
        }

        // _psFree is only set when _ps exists, so IsAlive is never called on a null system here.
        if (_psFree && !_ps.IsAlive())
        {
            Free();

            return;
        }
    }

    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (collided)
        {
            return;
        }
        collided = true;
    }
}

/// <summary>
/// Wanders toward random side waypoints before committing to its target. Attack begins once
/// readyTimeMin has passed and a valid target exists, and either readyTimeMax has passed or the
/// target is within readyTargetDistance. From then on it flies at three times the speed with four
/// times the turn rate and never returns to wandering. It always runs as GuideAuto, so lost targets
/// are searched again.
/// </summary>
public class MissileCruise : MissileAOE
{
    private Vector3 randomTarget;
    private float readyTimeMin = 0.5f;
    private float readyTimeMax = 1.5f;
    private float randomDelayTime = 0.5f;
    private float readyDistanceRate = 0.2f;
    private float readyTargetDistance = 1500f;
    private int random = 1;//1和-1交替
    private float readyTimer;
    private bool attackState;
    private Drone2Effect effect;

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        this.missileType = MissileType.GuideAuto;
        // missileType is changed on the result of info.Copy() rather than on the info passed in.
        if (info.missileType != MissileType.GuideAuto)
        {
            info = info.Copy();
            info.missileType = MissileType.GuideAuto;
        }
        base.OnInit(p, dir, fromUnit, playerId, info);
        // Negative start staggers the ready timer; with randomDelayTime 0.5, readyTimer starts
        // between -0.5 and 0.
        this.readyTimer = -UnityEngine.Random.Range(0, randomDelayTime);
        // With the default rate 0.2 and distance 2000, the trigger distance is 1600 scaled by
        // 0.8–1.2, so it falls between 1280 and 1920.
        this.readyTargetDistance = this.distance * (1f - readyDistanceRate) * UnityEngine.Random.Range(0.8f, 1.2f);
        // Random sign picks which side the first waypoint falls on.
        this.random = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;
        _SetNewRandomTarget();
        this.attackState = false;
        if (this.effect != null)
        {
            this.effect.SetDurationSlow();
        }
    }

    public override void OnNew(Model model, InfoBullet infoBullet, int faction)
    {
        // Parameters are read before base.OnNew, and the field values serve as defaults when a key
        // is absent.
        readyTimeMin = infoBullet.param.GetFloat("readyTimeMin", readyTimeMin);
        readyTimeMax = infoBullet.param.GetFloat("readyTimeMax", readyTimeMax);
        readyDistanceRate = infoBullet.param.GetFloat("readyDistanceRate", readyDistanceRate);
        randomDelayTime = infoBullet.param.GetFloat("randomDelayTime", randomDelayTime);

        base.OnNew(model, infoBullet, faction);

        effect = GetComponentInChildren<Drone2Effect>();
        if (effect != null)
        {
            effect.SetColorFast(Common.factions[faction].focusColor);
        }
    }

    private void _SetNewRandomTarget()
    {
        Vector3 newDir;
        // With no target, or a very large one, waypoints are placed relative to the current
        // heading instead of the target bearing.
        if (this.destTarget == null || this.destTarget.isVeryLarge)
        {
            newDir = transform.up;
        }
        else
        {
            newDir = this.destTarget.position - transform.position;
            newDir.z = 0f;
            newDir.Normalize();
        }
        // Bearing is rotated 20–40 degrees about Vector3.back, signed by random, and the waypoint
        // is set 300–400 units out on the z = 0 plane.
        Quaternion q = Quaternion.AngleAxis(random * UnityEngine.Random.Range(20, 40f), Vector3.back);
        newDir = q * newDir;
        this.randomTarget = this.transform.position + newDir * UnityEngine.Random.Range(300f, 400f);
        this.randomTarget.z = 0f;
        // Sign flips every call, so successive waypoints alternate sides and the path zigzags.
        this.random = -this.random;
    }

    protected override void Update()
    {
        // Each frame without a valid target triggers a new search and a fresh waypoint.
        if (this.destTarget == null || !this.destTarget.isValid)
        {
            FindTarget();
            _SetNewRandomTarget();
        }

        if (!attackState)
        {

            readyTimer += Time.deltaTime;
            // Timer keeps running during the wait; with the defaults, attack starts between 0.5 s
            // and 1.5 s in if the target comes within range, and at 1.5 s otherwise.
            if (readyTimer > readyTimeMin && this.destTarget != null && this.destTarget.isValid)
            {
                if (readyTimer > readyTimeMax)
                {
                    attackState = true;
                    if (effect != null)
                    {
                        effect.SetDurationFast();
                    }
                }
                else if (CibaDir2D.DistanceLessThan(destTarget.position, transform.position, readyTargetDistance))
                {
                    attackState = true;
                    if (effect != null)
                    {
                        effect.SetDurationFast();
                    }
                }
            }
        }

        if (!attackState)
        {
            Vector3 newDir = this.randomTarget - this.transform.position;
            newDir.z = 0f;
            float length = Time.deltaTime * speed;

            // A waypoint behind the heading or within 5 units (squared distance 25) is replaced.
            // This frame still steers with the old aim vector.
            if (Vector3.Dot(transform.up, newDir) <= 0f || newDir.sqrMagnitude < 25f)
            {
                _SetNewRandomTarget();
            }
            VSUtils.RotateToDir(newDir, transform, this.rotateSpeed);
            direction = transform.up;
            direction.z = 0f;
            this.transform.position = this.transform.position + this.direction * length;
            this.leftDistance -= length;
        }
        else
        {
            // Attack phase: triple speed and quadruple turn rate, keeping the current heading if
            // the target is gone.
            float length = Time.deltaTime * speed * 3;

            Vector3 newDir;
            if (this.destTarget != null && this.destTarget.isValid)
            {
                newDir = destTarget.position + largeDestOffset - this.transform.position;
            }
            else
            {
                newDir = transform.up;
            }
            newDir.z = 0f;
            VSUtils.RotateToDir(newDir, transform, this.rotateSpeed * 4);
            direction = transform.up;
            direction.z = 0f;
            this.transform.position = this.transform.position + this.direction * length;
            this.leftDistance -= length;
        }


        if (this.leftDistance < 0 || this.collided)
        {
            SelfDestory();
        }
    }

}
/// <summary>
/// Coasts straight at a fixed 150 units per second with its flame off for delay seconds, then runs
/// normal Missile movement. There is no destroy check during the coast, even if leftDistance goes
/// negative.
/// </summary>
public class MissileDelay : Missile
{
    private float delay = 2f;
    private float delayTimer = 2f;

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.OnInit(p, dir, fromUnit, playerId, info);
        delayTimer = this.delay;
        this.flame.Stop();
    }

    protected override void Update()
    {
        delayTimer -= Time.deltaTime;
        if (delayTimer < 0f)
        {
            // Clamping to zero still leaves the next frame's subtraction below zero, so base
            // movement runs on every frame after the delay. The flame Start call also repeats each
            // frame.
            delayTimer = 0;
            base.Update();
            this.flame.Start();
        }
        else
        {
            float length = Time.deltaTime * 150f;
            this.transform.position = this.transform.position + this.direction * length;
            this.leftDistance -= length;
        }

    }
}


/// <summary>
/// Same timed coast as MissileDelay, but ends in the area attack of MissileAOE. The child
/// Drone2Effect takes the faction colour on creation, normal duration on launch and fast duration
/// when the delay ends.
/// </summary>
public class MissileDelayAOE : MissileAOE
{
    private float delay = 1.5f;
    private float delayTimer = 1.5f;
    private Drone2Effect effect;
    private bool changeColor;

	// Use this for initialization
	public override void OnNew (Model model, InfoBullet infoBullet, int faction)
    {
        base.OnNew(model, infoBullet, faction);
        effect = GetComponentInChildren<Drone2Effect>();
        if (effect != null)
        {
            effect.SetColorFast(Common.factions[faction].focusColor);
        }
    }

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.OnInit(p, dir, fromUnit, playerId, info);
        this.delayTimer = this.delay;
        this.changeColor = false;
        if (this.effect != null)
        {
            this.effect.SetDurationNormal();
        }
    }
	
	// Update is called once per frame
	protected override void Update () 
    {
        delayTimer -= Time.deltaTime;
        if (delayTimer < 0f)
        {
            delayTimer = 0;
            base.Update();
            // changeColor limits SetDurationFast to the first frame after the delay.
            if (!changeColor)
            {
                this.changeColor = true;
                if (this.effect != null)
                {
                    this.effect.SetDurationFast();
                }
            }
        }
        else
        {
            float length = Time.deltaTime * 150f;
            this.transform.position = this.transform.position + this.direction * length;
            this.leftDistance -= length;
        }
	}
}

/// <summary>
/// On its first collision, shows the hit effect at the contact point and applies an EngineTearer
/// buff from skill to opposing units within aoeRadius. Ship bases are skipped. The collided flag
/// then lets Missile.Update destroy the missile.
/// </summary>
public class MissileEngineTearer : Missile
{
    [HideInInspector]
    public SkillEngineTearer skill;

    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (collided)
        {
            return;
        }
        collided = true;
        _MakeEffect(coll.contacts[0].point);
    }

    AttackUtils.AttackRangeFilter m_Filter = new AttackUtils.AttackRangeFilter();
    public void _MakeEffect(Vector3 pos)
    {
        EffectManager.CreateHitEffect(hitEffect, faction, model.color, pos);


        // Filter and picker are cleared before each cast so no state carries over from an earlier
        // hit.
        this.m_Filter.Clear();
        this.targetPick.Clear();
        // Zero direction makes the cast a circle overlap around the missile's own position, not
        // the contact point.
        RaycastHit2D[] results = Physics2D.CircleCastAll(transform.position, attackInfo.aoeRadius, Vector2.zero, float.PositiveInfinity, LayerManager.GetLayer(myUnit).oppUnitMask);
        for (int i = 0; i < results.Length; i++)
        {
            // Hits that targetPick cannot resolve are skipped; ownUnit is read only after a
            // successful pick.
            if (this.targetPick.From(ref results[i]))
            {
                Unit u = this.targetPick.ownUnit;
                if (u.IsTypeUnit(UnitType.shipBase))
                {
                    continue;
                }
                if (m_Filter.Test(this.targetPick))
                {
                    Buff.CreateAndAdd(u, skill, "EngineTearer");
                }
            }
        }
        
    }
}

/// <summary>
/// Flies directly to attackInfo.positionDest with its collider disabled and an empty collision
/// handler. It explodes into an area attack there, or earlier if leftDistance runs out.
/// </summary>
public class MissilePositionAOE : Missile
{
    public override void OnNew(Model model, InfoBullet infoBullet, int faction)
    {
        base.OnNew(model, infoBullet, faction);
        if(GetComponent<Collider2D>() != null)
            GetComponent<Collider2D>().enabled = false;
    }

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.OnInit(p, dir, fromUnit, playerId, info);
        // Range is jittered by ±0.5%: a distance of 1000 gives 995 to 1005.
        leftDistance = distance * UnityEngine.Random.Range(0.995f, 1.005f);
    }
    

		
    public override void SelfDestory()
    {
        BulletManager.CreateAOE(this.attackInfo.aoeEffect, this.transform.position, attackInfo, myUnit, faction, playerId);
        Free();
    }
		
    protected void OnCollisionEnter2D(Collision2D coll)
    {
        
    }
		
    private void Update()
    {
        if (Common.pause)
        {
            return;
        }
		
        if (collided ||  leftDistance < 0f)
        {
            this.SelfDestory();
        }
        else
        {
            Vector2 toDest = this.attackInfo.positionDest - (Vector2)transform.position;
            // Arrival means within 1 unit, as squared magnitude below 1.
            if (toDest.sqrMagnitude < 1f)
            {
                this.SelfDestory();
            }
            else
            {
                float moveDistance = speed * Time.deltaTime;
                this.leftDistance -= moveDistance;
                // Heading is set straight at the destination each frame, with no turn rate.
                transform.up = (this.direction = toDest);
                // MoveTowards stops at the destination instead of overshooting, and the current z
                // is passed through.
                transform.position = CibaMath.Z(Vector2.MoveTowards(transform.position, this.attackInfo.positionDest, moveDistance), transform.position.z);
            }
        }
    }
}

/// <summary>
/// On destruction, spawns an area attack and then a ring of attackCount secondary bullets. Each
/// gets speed2, attack scaled by attack2scale and a range of attackDistance2 varied by 0.8–1.2.
/// </summary>
public class MissileSecondary : Missile
{
    [HideInInspector]
    public float speed2;
    [HideInInspector]
    public float attack2scale;
    [HideInInspector]
    public string flyerTypeName;
    [HideInInspector]
    public float attackDistance2;
    [HideInInspector]
    public int attackCount;

    public override void SelfDestory()
    {
        BulletManager.CreateAOE(attackInfo.aoeEffect, this.transform.position, attackInfo, myUnit, faction, playerId);
        // Bullets are evenly spaced: attackCount 6 gives 60 degrees, firing at 0, 60, …, 300. With
        // attackCount 0 the loop does not run.
        float interval = 360f / attackCount;
        for (int i = 0; i < attackCount; i++)
        {
            AttackInfo temp = attackInfo.Copy();
            temp.bulletSpeed = speed2;
            // Scaled attack is truncated toward zero: 101 × 0.35 = 35.35 becomes 35.
            temp.attack = (int)(temp.attack * attack2scale);
            temp.bulletDistance = attackDistance2 * UnityEngine.Random.Range(0.8f, 1.2f);
            BulletManager.CreateBullet(flyerTypeName, VSUtils.AngleToDir(interval * i), transform.position, myUnit, temp);
        }
        Free();
    }

    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (collided)
        {
            return;
        }
        collided = true;
    }
}
/// <summary>
/// Frees itself at the end of flight or on first collision, with no hit effect or area attack.
/// </summary>
public class MissileViewOnly : Missile
{
    protected string aoeEffect;

    public override void OnInit(Vector3 p, Vector3 dir, Unit fromUnit, int playerId, AttackInfo info)
    {
        base.OnInit(p, dir, fromUnit, playerId, info);
        this.aoeEffect = info.aoeEffect;
        this.hitEffect = info.hitEffect;
    }

    public override void SelfDestory()
    {
        Free();
    }

    protected override void OnCollisionEnter2D(Collision2D coll)
    {
        if (collided)
        {
            return;
        }
        collided = true;
    }
}
