/*
 * Defines the shared combat base for battlefield units: hit points, defence, buffs, skills, cached
 * transform data and a lifecycle state that gates most behaviour. Damage enters through
 * TakeDamage, which asks AttackCalc for the real amount and applies it to curHp, where a negative
 * amount heals up to hp. On a kill it credits the attacker and every other recorded attacker.
 * OnDamageBy and its shield and armor variants run buff hooks on both sides and record attackers
 * for assists. Update refreshes cached position, up and rotation and ticks skills, buffs and
 * regeneration, while control calls forward to delegates registered through the Reg methods.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Each base value is a single bit so values can be ORed together; the combined members are masks
/// meant for IsTypeUnit, and None is zero so it matches nothing there.
/// </summary>
public enum UnitType {
	None = 0,
	Biological         = 0x0001,	// 生物
	Plane              = 0x0002,	// 机械飞行器
	Electron           = 0x0004,	// 机械电子
	Building           = 0x0008,	// 建筑
	Resource           = 0x0010,	// 资源
	SpaceField         = 0x0020,	// 空间站资源
	Base               = 0x0040,
	Ship               = 0x0080,	// 舰船
	SuperShip          = 0x0100,	// 超大型舰船
	_None              = None,
	shipBase           = Building|Base,	// 不能移动的基地类
	Machinery          = Plane|Electron|Building,
	NoBug              = Machinery|Resource,
	NoResource         = Machinery|Biological|SpaceField,
	BiologicalMachine  = Plane|Electron|Biological,
	CanBeRepaired      = Machinery|Biological
}

public abstract class Unit: MonoBehaviour {

	/// <summary>
	/// There is one persistence slot, and the engine uses index 0, the only index below this count.
	/// </summary>
	public const int FLUX_PERSISTENCE_TYPE_COUNT = 1;
	public const int FLUX_PERSISTENCE_TYPE_ENGINE = 0;

	[HideInInspector]
	public UnitState state = UnitState.None;		// 状态

	[HideInInspector]
	public PlayerData player;           // 玩家数据

	[HideInInspector]
	public int channel;                 // Sync同步通道

	[HideInInspector]
	public int level;                   // 等级
	[HideInInspector]
	public float genericLevel;           // 战力等级,通常在等级基础上计算小数

	[HideInInspector]
	public Style style;

	[HideInInspector]
	public abstract int powerSupply { get; set; }        // 供电

	[HideInInspector]
	public int curHp;	// 当前hp
	[HideInInspector]
	public int hp = 0;					// 生命
	[HideInInspector]
	public int hpRps = 0;				// Hp回复
	[HideInInspector]
	public int defence = 0;					// 防御
	[HideInInspector]
	public int defenceBuffAdd = 0;          //Buff增加的 防御值
	[HideInInspector]
	public int hpRpsBuffAdd = 0;            //buff 回血值

	[HideInInspector]
	public Shield shield;					// 盾牌
	[HideInInspector]
	public String unitName = string.Empty;	// 名称
	[HideInInspector]
	public float boundRadius = 0;			// 包围圆的半径,设置成0则使用Bounds的最大边
	[HideInInspector]
	public Bounds bound;					// 包围盒
	[HideInInspector]
	public Unit targetLocked = null;		// 锁定的目标
	[HideInInspector]
	public bool inTelport = false;

	[HideInInspector]
	public MainFrame mainFrame;

	public abstract Model model {
		get;
	}

	[HideInInspector]
	public DefenceType defenceType;			// 防御类型
	[HideInInspector]
	public UnitType unitType;					// 单位类型
	[HideInInspector]
	public UnitSize unitSize;	// 大小类型
	[HideInInspector]
	public UnitClass unitClass = UnitClass.None;
	public StatPoint statPoint;
	public StatPointGrowth statPointGrowth;
	public ResistanceList resistanceList = new ResistanceList();
	public Engine engine = new Engine();
	public EngineMainInfo engineInfo = new EngineMainInfo();
	public UnitMainInfo mainInfo = new UnitMainInfo();
	public ShieldMainInfo shieldInfo = new ShieldMainInfo();

	[HideInInspector]
	public SkillList skillList = new SkillList();

	[HideInInspector]
	public BuffList buffList = new BuffList();

	// 数据的Recalc
	public abstract void Recalc();

	public abstract void SetLevel(int level, int star, bool recalc = true);

	/// <summary>
	/// Countdown to the next regeneration tick; TakeDamage sets it to RECOVERY_STOP_ON_DAMAGE, so
	/// healing pauses for three seconds after each hit.
	/// </summary>
	protected float m_RTimer = 0.0f;
	/// <summary>
	/// Fractional healing carried between ticks so rates that are not whole per cycle are not lost
	/// to integer truncation.
	/// </summary>
	private float m_RHpRemain = 0.0f;
	protected const float RECOVERY_CYCLE = 0.5f;
	protected const float RECOVERY_STOP_ON_DAMAGE = 3.0f;
	protected Vector2 orignScale = Vector2.one;

	[HideInInspector]
	public int[] summaryAttr;

	[HideInInspector]
	public float dieTime = 0.0f;

	[HideInInspector]
	public float dodge = 0;// 闪避率

	public abstract int score { get; }

	public UnitDieDelegate onDie;		// 用于死亡回调

	[HideInInspector]
	public Vector3 position;			// 用来优化高频率访问transform
	[HideInInspector]
	public float rotateZ;				// 用来优化高频率访问transform
	[HideInInspector]
	public Vector3 up;					// 用来优化高频率访问transform

	protected UnitFireDelegate onFire;
	protected UnitMoveDelegate onMove;
	protected UnitFaceToDelegate onFaceTo;
	protected UnitMoveToDelegate onMoveTo;
	protected UnitAimToDelegate onAimTo;
	protected UnitAimTargetDelegate onAimTarget;

	/// <summary>
	/// Distinct attackers that hit this unit while both were valid, used to credit kill assists;
	/// cleared by Delete, Free and Reinit.
	/// </summary>
	protected List<Unit> unitTakeDamage = new List<Unit>();

	// 单位是否有效
	public bool isValid { // 编辑Erase:死亡状态已由state.Free来判断,这里不再需要这个状态了
		// Only the Valid state counts, so None, Borning, Dying and Free units skip buffs, skills,
		// regeneration, firing and damage.
		get { return state == UnitState.Valid; }
	}

	// 单位是否没死亡
	public bool isAlive {
		get { return state == UnitState.Valid && curHp > 0; }
	}

	public bool isDie {
		// Dying and Free both count as dead, although only Free is set in this class.
		get { return state == UnitState.Dying || state == UnitState.Free; }
	}

	// 是否已僵尸化
	public bool isFree {
		get { return state == UnitState.Free; }
	}

	// 战斗势力
	public int faction {
		get { return player.faction; }
	}

	// 玩家ID
	public int playerId {
		get { return player.playerId; }
	}



	public int defenceBuffed { get { return defenceBuffAdd + defence; } }
	public int hpRpsBuffed { get { return hpRpsBuffAdd + hpRps; } }

	public Transform tempEffectNode
	{
		get
		{
			return model.effectDefaultNode;
		}
	}

	public bool IsTypeUnit(UnitType type)
	{
		// True when any bit is shared, so a Plane unit matches Machinery because 0x0002 & 0x000E
		// is nonzero; passing None always gives false.
		return ((type & unitType) != 0);
	}
	/// <summary>
	/// Tests the same Huge size as isHuge.
	/// </summary>
	public bool isBase { get { return unitSize == UnitSize.Huge;  } }
	public bool isHuge { get { return unitSize == UnitSize.Huge;  } }
	public bool isVeryLarge { get { return unitSize >= UnitSize.VeryLarge;  } }
	/// <summary>
	/// Uses exact equality, so a unit typed shipBase (Building|Base) is not special here even
	/// though IsTypeUnit would match it.
	/// </summary>
	public bool isSpecial { get { return unitType == UnitType.Building || unitType == UnitType.Base; } }
	public bool isAssemblyUnit { get { return unitClass == UnitClass.Custom || unitClass == UnitClass.Prefab; } }



	/// <summary>
	/// A point ahead of the centre by 1.25 bound radii along the facing, e.g. position (0,0), up
	/// (0,1) and radius 2 give (0,2.5,0).
	/// </summary>
	public Vector3 front { get { return position + up * boundRadius * 1.25f; }  }
	public float faceAngle { get { return rotateZ; }  }
	public Vector3 faceDir { get { return up; }  }
	public bool inMoving { get { return mainFrame.inMoving;  } }
	public Vector3 velocity { get { return mainFrame.velocity;  } }
	public float speed { get { return mainFrame.speed;  } }

	/// <summary>
	/// Guarantees a Rigidbody2D exists; kinematic so physics forces do not move the unit and its
	/// motion comes from code.
	/// </summary>
	protected void Awake () {
		if (transform.GetComponent<Rigidbody2D>() == null) {
			var rigidbody = transform.gameObject.AddComponent<Rigidbody2D>();
			rigidbody.bodyType = RigidbodyType2D.Kinematic;
		}
	}

	public virtual bool Fluxable() { return false; }
	public virtual bool IsOverload() { return false; }
	public virtual void FluxAddCoolabe(float flux) {}
	public virtual void FluxSetPersistence(int fluxId, float flux) { }

	// 标记单位可用(在第一帧调用)
	public void Valid() {
		if (state == UnitState.None) {
			state = UnitState.Valid;
		}
	}
		
	/// <summary>
	/// Resets stats and lists, destroys the shield component and kills any DOTween tweens whose
	/// target is this unit; OnDestroy runs it too.
	/// </summary>
	public virtual void Delete() {

		boundRadius = 0;
		level = 1;
		hp = 0;
		defence = 0;
		skillList.Clear();
		buffList.Delete();

		if (shield!=null) {
			Destroy(shield);
		}
		unitTakeDamage.Clear();

		DOTween.Kill(this);
	}

	protected void OnDestroy()
	{
		Delete();
	}

	/// <summary>
	/// Re-caches the transform and drops the locked target, so a re-enabled object does not act on
	/// stale data before its first Update.
	/// </summary>
	void OnEnable () {
		targetLocked = null;
		position = transform.position;
		rotateZ = transform.eulerAngles.z;
	}
		
	private void Start() {
		position = transform.position;
		rotateZ = transform.eulerAngles.z;
	}

	protected void ShowText(String text) {
		
		// Reuses an existing TextDraw component and adds one only on first use.
		var draw = GetComponent<TextDraw>();
		if (draw == null) {
			draw = gameObject.AddComponent<TextDraw>();
		}
		draw.Show(text, 0.8f, transform.position, 0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// Passing isReg false removes the handler; registering the same handler twice adds it twice,
	/// so it then fires twice. The other Reg methods follow the same rule.
	/// </summary>
	public virtual void RegFire(UnitFireDelegate call, bool isReg = true) {
		if (isReg) {
			onFire += call;
		} else {
			onFire -= call;
		}
	}

	public virtual void RegMove(UnitMoveDelegate call, bool isReg = true) {
		if (isReg) {
			onMove += call;
		} else {
			onMove -= call;
		}
	}

	public virtual void RegFaceTo(UnitFaceToDelegate call, bool isReg = true) {
		if (isReg) {
			onFaceTo += call;
		} else {
			onFaceTo -= call;
		}
	}

	public virtual void RegAimTo(UnitAimToDelegate call, bool isReg = true) {
		if (isReg) {
			onAimTo += call;
		} else {
			onAimTo -= call;
		}
	}

	public virtual void RegAimTarget(UnitAimTargetDelegate call, bool isReg = true) {
		if (isReg) {
			onAimTarget += call;
		} else {
			onAimTarget -= call;
		}
	}

	public virtual void RegMoveTo(UnitMoveToDelegate call, bool isReg = true) {
		if (isReg) {
			onMoveTo += call;
		} else {
			onMoveTo -= call;
		}
	}

	/// <summary>
	/// Defender buffs run first, then attacker buffs, both sharing realDamageModify by ref so each
	/// can adjust what the previous one left; the damage source then receives the unmodified
	/// realDamage.
	/// </summary>
	public void OnDamageBy (Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (isValid) {
			buffList.OnDamageBy (attacker, target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
		if (attacker != null && attacker.isValid) {
			if (isValid && !unitTakeDamage.Contains (attacker)) {
				unitTakeDamage.Add (attacker);
			}
			attacker.buffList.OnDamageOn (target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
		if (damageSource!=null) {
			damageSource.OnDamageOn (this, realDamage);
		}
	}
	public void OnShieldDamageBy (Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (isValid) {
			buffList.OnShieldDamageBy (attacker, target, attackFromPos, info, isCrit, realDamage, ref realDamageModify,  damageSource);
		}
		if (attacker != null && attacker.isValid) {
			if (isValid && !unitTakeDamage.Contains (attacker)) {
				unitTakeDamage.Add (attacker);
			}
			attacker.buffList.OnShieldDamageOn (target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
		if (damageSource!=null) {
			damageSource.OnShieldDamageOn (this, realDamage);
		}
	}
	public void OnArmorDamageBy (Unit attacker, TargetPick target, Vector3 attackFromPos, AttackInfo info, bool isCrit, int realDamage, ref int realDamageModify, IDamageSource damageSource)
	{
		if (isValid) {
			buffList.OnArmorDamageBy (attacker, target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
		if (attacker != null && attacker.isValid) {
			if (isValid && !unitTakeDamage.Contains (attacker)) {
				unitTakeDamage.Add (attacker);
			}
			attacker.buffList.OnArmorDamageOn (target, attackFromPos, info, isCrit, realDamage, ref realDamageModify, damageSource);
		}
		if (damageSource!=null) {
			damageSource.OnArmorDamageOn (this, realDamage);
		}
	}

	/// <summary>
	/// Ignored outside battle, for invalid units, or when curHp is already zero, so a dead unit
	/// cannot be killed twice and credit no extra kills.
	/// </summary>
	public virtual void TakeDamage (
		Unit attacker,
		TargetPick target, Vector3 attackFromPos,
		AttackInfo info, bool crit,
		int damage, int damageRaw,
		IDamageSource damageSource) {
		if (Common.isInBattle == false) {
			return;
		}
		if (isValid==false) {
			return;
		}
		if (curHp<=0) {
			return;
		}
		var realDamage = AttackCalc.DamageOnUnit(this, attacker, target, attackFromPos, info, crit, damage, damageRaw, damageSource);
		// Zero damage returns before the regeneration timer is reset.
		if (realDamage == 0) {
			return;
		}
		// Positive damage pauses regeneration and clamps curHp at zero.
		if (realDamage > 0) {
			m_RTimer = RECOVERY_STOP_ON_DAMAGE;
			curHp -= realDamage;
			if (curHp < 0) {
				curHp = 0;
			}
		} else if (realDamage<0) {
			curHp -= realDamage;
            if (curHp > hp) {
                curHp = hp;
            }
		}
		// The killer gets OnKillEnemy and every other still-valid recorded attacker gets
		// OnKillAssist, so the killer is never credited twice.
		if (curHp <= 0) {
			if (attacker != null && attacker.isValid) {
				attacker.OnKillEnemy(this);
			}
			unitTakeDamage.ForEach(u => {
				if (u!=null && u!=attacker && u.isValid) {
					u.OnKillAssist(this);
				}
			});
		}
	}

	public virtual void OnKillEnemy(Unit unitKilled) {
	}

	public virtual void OnKillAssist(Unit unitKilled) {
	}

	/// <summary>
	/// While paused nothing runs, including the transform caching, so cached fields keep their
	/// pre-pause values.
	/// </summary>
	public virtual void Update() {
		if (Common.pause) {
			return;
		}
		position = transform.position;
        // Flattened to z 0 so cached positions stay in the 2D plane.
        position.z = 0;
        up = transform.up;
		rotateZ = transform.eulerAngles.z;

		if (isValid) {
			skillList.Update();

			buffList.Update();

			if (hpRpsBuffed > 0) {
				m_RTimer -= Time.deltaTime;
				if (m_RTimer < 0) {
					m_RTimer += RECOVERY_CYCLE;
					// With hpRpsBuffed 3, each half-second tick yields 1.5: the first tick heals 1
					// and carries 0.5, the next heals 2 and carries 0.
					float heal = RECOVERY_CYCLE * hpRpsBuffed + m_RHpRemain;
					int healInt = (int)heal;
					m_RHpRemain = heal - healInt;
					curHp += healInt;
					if (curHp > hp) {
						curHp = hp;
					} 
				}
			}
		}
	}

	/// <summary>
	/// Reused hit buffer that avoids allocation per query; hits beyond 16 are dropped.
	/// </summary>
	RaycastHit2D[] __tempHits = new RaycastHit2D[16];
	/// <summary>
	/// A unit whose own shield works reports false; otherwise a zero-direction raycast acts as a
	/// point query at the unit's position on its layer mask.
	/// </summary>
	public bool IsProjectByOtherShield() {
		if (shield!=null && shield.IsWork()) {
			return false;
		}
		var hitNum = Physics2D.RaycastNonAlloc(transform.position, Vector2.zero, __tempHits, float.PositiveInfinity, LayerManager.GetLayer(this).unitMask);
		for (int i=0;i<hitNum;++i) {	
			if (__tempHits[i].collider!=null && __tempHits[i].collider.GetComponent<Shield>() && __tempHits[i].collider.GetComponent<Shield>().IsWork()) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Unlike Fire, FaceTo and the aim calls, movement does not check isValid, only teleporting.
	/// </summary>
	public virtual void MoveTo(Vector3 destPos) {
		if (inTelport) {
			return;
		}
		if (onMoveTo != null) {
			onMoveTo(destPos);
		}
	}

	public virtual void Fire(FireControl fire) {
		if (!isValid) {
			return;
		}

		if (inTelport) {
			return;
		}
		if (onFire != null) {
			onFire(fire);
		} 
		// Buffs hear every fire control except Release.
		if (fire != FireControl.Release) {
			buffList.OnFire();
		}
	}

	public virtual void Move(MoveControl mode) {
		if (inTelport) {
			return;
		}
		if (onMove != null) {
			onMove(mode);
		}
	}

	public virtual void FaceTo(Vector3 dir) {
		if (!isValid) {
			return;
		}

		if (inTelport) {
			return;
		}
		if (onFaceTo != null) {
			onFaceTo(dir);
		}
	}

	public virtual void AimTo(Vector3 dir) {
		if (!isValid) {
			return;
		}
		if (inTelport) {
			return;
		}
		if (onAimTo != null) {
			onAimTo(dir);
		}
	}

	public virtual void AimTarget(Unit target) {
		if (!isValid) {
			return;
		}
		if (inTelport) {
			return;
		}
		if (onAimTarget != null) {
			onAimTarget(target);
		}
	}

	public virtual void Teleport(Vector3 position, Vector3 face) {
	}

	/// <summary>
	/// Sets the cached position, rotation and facing directly and resets mainFrame to match.
	/// </summary>
	public virtual void ResetPosition(Vector3 position, float faceAngle = 0) {
		this.position = position;
		rotateZ = faceAngle;
		up = VSUtils.AngleToDir(faceAngle);
		mainFrame.Reset(position, faceAngle);
	}

	public virtual void StartSmoke() {}
	public virtual void StopSmoke() {}
	public virtual void StartHullDamage() {}
	public virtual void StopHullDamage() {}

	// 单位射入位面(死亡时调用)
	public virtual void Free() {
		if (inTelport) {
			transform.localScale = orignScale;
			inTelport = false;
		}

		state = UnitState.Free;
		curHp = 0;
		onDie = null;
		if (model!=null) {
			model.Free();
		}
		skillList.Free();
		UnitManager.Free (this);
		buffList.Free(false);
		unitTakeDamage.Clear();
	}

	// 重新初始化(去除引用如Model Prefab关联,用于回收复用的处理)
	public virtual void Reinit() {
		if (shield!=null) {
			shield.Reinit();
		}
		curHp = hp;
		m_RTimer = 0.0f;
		StopSmoke();

		engine.moveSpeedBuffAdd = 0;
		engine.accelerationBuffAdd = 0;

		unitTakeDamage.Clear();
		buffList.Free(false);
		skillList.Init();
		state = UnitState.Borning;
	}

	public virtual void Init() {
		state = UnitState.Borning;
	}
}
