/*
 * Drives a battle unit from a queue of commands. Each frame, Update looks at the command at the
 * head of the queue, finds its handler in a dictionary keyed by command id, and calls it with a
 * flag that is true on the first frame after the head changed. A handler that returns false is
 * dequeued; when the queue is empty, the hold behaviour runs instead. Handlers choose between
 * attacking, advancing toward the enemy base's y, or idling, and act on the unit through OnAttack,
 * OnMoveTo and OnIdle. Target searches share a throttle timer, and Init must set the side and
 * channel before any search indexes the battle lists.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Unit))]
public class VSUnitAI : MonoBehaviour
{
    /// <summary>
    /// One queued order. Only the fields matching the PushCmd overload that created it are filled
    /// in.
    /// </summary>
    protected class Cmd
    {
        public int cmdType;
        public Unit tragetUnit;
        public Vector3 targetPos;
        /// <summary>
        /// A duration of zero or less means the command is untimed.
        /// </summary>
        public float duration;
        public float timer;

        public Cmd(int cmdType, float duration = 0.0f)
        {
            this.cmdType = cmdType;
            this.duration = duration;
            this.timer = duration;
        }

        /// <summary>
        /// Counts down by the given time and returns true while time remains. For example, duration
        /// 1 called with 0.4 three times gives 0.6 (true), 0.2 (true), then -0.2 (false). Untimed
        /// commands always return true.
        /// </summary>
        public bool timesUp(float time)
        {
            if (duration > 0)
            {
                timer -= time;
                return timer > 0;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// firstIn is true on the first frame a command is at the head. Returning false removes the
    /// command from the queue.
    /// </summary>
    protected delegate bool CmdUpdate(Cmd cmd, bool firstIn);

    /// <summary>
    /// InvalidCmd and VSMove share the value 0, so a PeekCmd result of 0 can mean an empty queue or
    /// a VSMove at the head.
    /// </summary>
    public const int InvalidCmd = 0;
    public const int VSMove = 0;
    public const int Hold = 1;
    public const int Stop = 2;
    public const int VSEnter = 3;
    public const int FreeAttack = 4;
    /// <summary>
    /// Every id here is also a dictionary key. A subclass id must differ from all of them, because
    /// Dictionary.Add throws on a duplicate key.
    /// </summary>
    public const int VSCruiseEnter = 51;
    public const int VSCruiseWaitStart = 52;

    // 按用途取的指令
    public static class CmdType
    {
        public const int Entering = VSEnter;
        public const int GoTarget = VSMove;
        public const int Winning = Stop;
    }

    public Unit unit;
    /// <summary>
    /// -1 marks a unit outside the channels. Otherwise it indexes VSBattle.chlUnits and
    /// battleVSmoveChannelPosX.
    /// </summary>
    public int channel;
    public bool isOtherUnit;
    /// <summary>
    /// Slot 0..10 across the channel, recomputed by CalcSubChlUse.
    /// </summary>
    public int subChl;
    public int player;
    public Unit summonerUnit;
    public bool specialMoveMode;
	public bool isMiniUnit;
    /// <summary>
    /// Set false on the first frame of an entry command and back to true when the entry completes.
    /// </summary>
    public bool isEntered = true;
    /// <summary>
    /// Has the same sign as moveEndPosY, so cruise checks mirror for each side.
    /// </summary>
    public float cruiseMoveEnd;

    protected Weapon _weapon;
    protected Unit m_AttackTargetUnit;
    protected Unit enemyBase;
    protected SimpleUnitTurret enemyTurret;
    /// <summary>
    /// The enemy base's y. Its sign gives the direction of advance that the IsFrontOf family and
    /// the base-range checks depend on.
    /// </summary>
    protected float moveEndPosY;
    protected Dictionary<int, CmdUpdate> m_CmdList = new Dictionary<int, CmdUpdate>();
    /// <summary>
    /// Set true whenever the head of the queue changes, and passed to the next handler as firstIn.
    /// </summary>
    protected bool m_CmdChange;
    /// <summary>
    /// Throttles target searches: while positive, a still-valid current target is kept without
    /// searching. Update counts it down and clamps it at 0.
    /// </summary>
    protected float _detectTimer;
    /// <summary>
    /// Falls back to 600 when no weapon was assigned in Start.
    /// </summary>
    protected virtual float attackDistance
    {
        get
        {
            return _weapon == null ? 600 : _weapon.fireDistanceBuffed;
        }
    }

    /// <summary>
    /// Base and turret checks use 92.5% of attack distance (600 gives 555), or the full distance
    /// when the unit's frame is blocked.
    /// </summary>
    protected const float searchDisFactor = 0.925f;

    private Queue<Cmd> m_CmdQueue = new Queue<Cmd>();
    /// <summary>
    /// Seconds spent in the current entry command. VSEnter and VSCruiseEnter share it and reset it
    /// on firstIn.
    /// </summary>
    private float _inEnterTime;

    public Unit attackTargetUnit
    {
        get { return m_AttackTargetUnit; }
    }

    public const float bossKeepMoveDis = 150.0f;

    /// <summary>
    /// Resolves the type by name, reuses an existing component of that type, or adds one. The type
    /// must derive from VSUnitAI for the cast to succeed.
    /// </summary>
    public static VSUnitAI Create(Unit unit, string aiName)
    {
        System.Type t = System.Type.GetType(aiName);
        VSUnitAI instance = (VSUnitAI)unit.gameObject.GetComponent(t);
        if (instance == null)
        {
            instance = (VSUnitAI)unit.gameObject.AddComponent(t);
        }
        return instance;
    }

    public static VSUnitAI Create(Unit unit, System.Type t)
    {
        VSUnitAI instance = (VSUnitAI)unit.gameObject.GetComponent(t);
        if (instance == null)
        {
            instance = (VSUnitAI)unit.gameObject.AddComponent(t);
        }
        return instance;
    }

    /// <summary>
    /// Generic form of the same get-or-add pattern, with the type fixed at compile time.
    /// </summary>
    public static VSUnitAI Create<T>(Unit unit) where T : VSUnitAI
    {
        VSUnitAI instance = (VSUnitAI)unit.gameObject.GetComponent<T>();
        if (instance == null)
        {
            instance = (VSUnitAI)unit.gameObject.AddComponent<T>();
        }
        return instance;
    }

    /// <summary>
    /// Picks the bar prefab: assembly units first, then Large and bigger, otherwise the simple bar.
    /// Each instance is initialised with this unit.
    /// </summary>
    void _CreateHpBar()
    {
        if (unit.isAssemblyUnit)
        {
            GameObject hpBarObj = CibaResourceLoad.LoadAsset<GameObject>("Prefab/HpBar/UnitHpBarAdvCustom");
            GameObject go = GameObject.Instantiate(hpBarObj) as GameObject;
            go.GetComponent<UnitHpBarAdvCustom>().Init(unit);
        }
        else
        {
            if (unit.unitSize >= UnitSize.Large)
            {
                GameObject hpBarObj = CibaResourceLoad.LoadAsset<GameObject>("Prefab/HpBar/UnitHpBarAdv");
                GameObject go = GameObject.Instantiate(hpBarObj) as GameObject;
                go.GetComponent<UnitHpBarAdv>().Init(unit);
            }
            else
            {
                GameObject hpBarObj = CibaResourceLoad.LoadAsset<GameObject>("Prefab/HpBar/UnitHpBarSimple");
                GameObject go = GameObject.Instantiate(hpBarObj) as GameObject;
                go.GetComponent<UnitHpBarSimpleAdv>().Init(unit);
            }
        }
    }

    /// <summary>
    /// Registers the built-in handlers. A subclass that adds its own must use distinct ids, and the
    /// HP bar is created once per component here.
    /// </summary>
    protected virtual void Awake()
    {
        unit = GetComponent<Unit>();

        m_CmdList.Add(VSMove, CmdUpdate_VSMove);
        m_CmdList.Add(Hold, CmdUpdate_Hold);
        m_CmdList.Add(Stop, CmdUpdate_Stop);
        m_CmdList.Add(VSEnter, CmdUpdate_VSEnter);
        m_CmdList.Add(FreeAttack, CmdUpdate_FreeAttack);
        m_CmdList.Add(VSCruiseEnter, CmdUpdate_VSCruiseEnter);
        m_CmdList.Add(VSCruiseWaitStart, CmdUpdate_VSCruiseWaitStart);

        // Makes the first handler that runs receive firstIn = true.
        m_CmdChange = true;

        _CreateHpBar();
    }

    /// <summary>
    /// Only simple units get a weapon. For others _weapon stays null, so attackDistance is 600 and
    /// the "in attacking" guards never trigger.
    /// </summary>
    protected virtual void Start()
    {
        if (unit.unitClass == UnitClass.Simple)
        {
            _weapon = (unit as SimpleUnit).weapon;
        }
    }

    /// <summary>
    /// Paired with OnDisable so the boss-in and boss-out notifications balance.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (VSUtils.IsBoss(unit))
        {
            VSAudioPlayer.BossIn();
            VSBattle.Enemy1BossCreate();
        }
    }

    protected virtual void OnDisable()
    {
        if (VSUtils.IsBoss(unit))
        {
            VSAudioPlayer.BossOut();
            VSBattle.Enemy1BossDead();
        }
    }

    protected virtual void OnDestroy()
    {
    }

    /// <summary>
    /// While the game is stopped, the unit is halted with fire released, and neither the timer nor
    /// the queue advances.
    /// </summary>
    protected virtual void Update()
    {
        if (VSBattle.isGameStop)
        {
            unit.MoveTo(Vector3.zero);
            unit.Fire(FireControl.Release);
            return;
        }

        if (_detectTimer > 0)
        {
            _detectTimer -= Time.deltaTime;
            if (_detectTimer < 0)
            {
                _detectTimer = 0.0f;
            }
        }

        // Only the head runs each frame. Commands a handler pushes go to the tail and wait behind
        // everything already queued.
        if (m_CmdQueue.Count > 0)
        {
            Cmd currentCmd = m_CmdQueue.Peek();
            // An id with no registered handler throws KeyNotFoundException here.
            var cmdUpdateFunc = m_CmdList[currentCmd.cmdType];
            if (cmdUpdateFunc(currentCmd, m_CmdChange) == false)
            {
                m_CmdQueue.Dequeue();
                m_CmdChange = true;
            }
            else
            {
                m_CmdChange = false;
            }
        }
        else
        {
            // A temporary Hold command keeps an idle unit reacting to enemies; firstIn is true
            // only on the first empty frame.
            CmdUpdate_Hold(new Cmd(Hold), m_CmdChange);
            m_CmdChange = false;
        }
    }

    /// <summary>
    /// Resets per-spawn state. The queue is cleared, so commands pushed before Init are lost, and
    /// OnInit runs last, once all fields are set.
    /// </summary>
    public virtual void Init(Unit enemyBase, int player, int chl, Unit summoner = null)
    {
        this.summonerUnit = summoner;
        this.enemyBase = enemyBase;
        this.player = player;
        if (VSBattle.hasTurret)
        {
            // When turrets are enabled, enemyBase must be a SimpleUnitBase for this cast.
            enemyTurret = (enemyBase as SimpleUnitBase).turret;
        }
        else
        {
            enemyTurret = null;
        }

        // A channel of -1 makes the unit an "other unit", which most handlers skip.
        if (chl == -1)
        {
            channel = -1;
            isOtherUnit = true;
        }
        else
        {
            channel = chl;
            isOtherUnit = false;
        }

        moveEndPosY = enemyBase.transform.position.y;
        // For example, a base at y 1000 gives cruiseMoveEnd = +battleCruiseEndPosY; a base at a
        // negative y gives the negated value.
        if (moveEndPosY > 0.0f)
        {
            cruiseMoveEnd = VSConst.battleCruiseEndPosY;
        }
        else
        {
            cruiseMoveEnd = -VSConst.battleCruiseEndPosY;
        }
        m_CmdChange = true;

        // clear queue
        ClearCmd();
        m_AttackTargetUnit = null;
        _detectTimer = 0.0f;

        OnInit();
    }

    public void ClearCmd()
    {
        m_CmdQueue.Clear();
    }

    /// <summary>
    /// Appends to the tail, so the command starts only after every earlier one has finished.
    /// </summary>
    public void PushCmd(int cmd, float duration = 0.0f)
    {
        Cmd cmdInfo = new Cmd(cmd, duration);
        m_CmdQueue.Enqueue(cmdInfo);
    }

    public void PushCmd(int cmd, Vector3 target, float duration = 0.0f)
    {
        Cmd cmdInfo = new Cmd(cmd, duration);
        cmdInfo.targetPos = target;
        m_CmdQueue.Enqueue(cmdInfo);
    }

    /// <summary>
    /// Unit-target commands are always untimed.
    /// </summary>
    public void PushCmd(int cmd, Unit target)
    {
        Cmd cmdInfo = new Cmd(cmd, 0.0f);
        cmdInfo.tragetUnit = target;
        m_CmdQueue.Enqueue(cmdInfo);
    }

    /// <summary>
    /// Lets outside code finish the head command, which none of the looping handlers end on their
    /// own. Does nothing when the queue is empty.
    /// </summary>
    public void EndCmd()
    {
        if (m_CmdQueue.Count > 0)
        {
            m_CmdQueue.Dequeue();
            m_CmdChange = true;
        }
    }

    public int PeekCmd()
    {
        if (m_CmdQueue.Count <= 0)
        {
            return InvalidCmd;
        }

        Cmd cmd = m_CmdQueue.Peek();
        if (cmd != null)
        {
            return cmd.cmdType;
        }

        return InvalidCmd;
    }

    /// <summary>
    /// Always returns true, so a Hold command stays at the head until EndCmd or ClearCmd. While the
    /// weapon is mid-attack the current orders stand. Otherwise it keeps or searches for a unit
    /// target, then falls back to the base or turret.
    /// </summary>
    protected virtual bool CmdUpdate_Hold(Cmd cmd, bool firstIn)
    {
        if (isOtherUnit)
        {
            return true;
        }

        if (_weapon != null && _weapon.isInAttacking)
        {
            return true;
        }

        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        if (m_AttackTargetUnit == null)
        {
            m_AttackTargetUnit = _CanAttckEnemyBaseOrTurret();
        }

        if (m_AttackTargetUnit != null)
        {
            OnAttack(m_AttackTargetUnit);
        }
        else
        {
            OnIdle();
        }

        return true;
    }

    /// <summary>
    /// Searches the wider battleAllSearchDis and chases a target that is out of range. For example,
    /// with attack distance 600, a target 800 away gives 640000 &gt; 360000, so the unit moves
    /// toward it.
    /// </summary>
    protected virtual bool CmdUpdate_FreeAttack(Cmd cmd, bool firstIn)
    {
        if (isOtherUnit)
        {
            return true;
        }

        if (_weapon != null && _weapon.isInAttacking)
        {
            return true;
        }

        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, VSConst.battleAllSearchDis);
        if (m_AttackTargetUnit != null)
        {
            Vector3 distanceVec = m_AttackTargetUnit.position - unit.position;
            // Distance is measured in the x/y plane only.
            distanceVec.z = 0;
            if (distanceVec.sqrMagnitude > attackDistance * attackDistance)
            {
                OnMoveTo(m_AttackTargetUnit.position);
            }
            else
            {
                OnAttack(m_AttackTargetUnit);
            }
        }
        else
        {
            OnIdle();
        }

        return true;
    }

    protected virtual bool CmdUpdate_Stop(Cmd cmd, bool firstIn)
    {
        OnIdle();
        return true;
    }

    /// <summary>
    /// Like Hold, but with no target found the unit advances straight along its own x toward the
    /// enemy base's y. It never ends on its own.
    /// </summary>
    protected virtual bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        if (isOtherUnit)
        {
            return true;
        }

        if (_weapon != null && _weapon.isInAttacking)
        {
            return true;
        }

        m_AttackTargetUnit = _DetectTarget(m_AttackTargetUnit, attackDistance);
        if (m_AttackTargetUnit == null)
        {
            m_AttackTargetUnit = _CanAttckEnemyBaseOrTurret();
        }

        if (m_AttackTargetUnit != null)
        {
            OnAttack(m_AttackTargetUnit);
        }
        else
        {

            OnMoveTo(new Vector3(transform.position.x, moveEndPosY, 1.0f));
        }

        return true;
    }

    /// <summary>
    /// Ends (returns false) once the unit has moved far enough forward; other units end at once.
    /// </summary>
    protected virtual bool CmdUpdate_VSEnter(Cmd cmd, bool firstIn)
    {
        if (isOtherUnit)
        {
            return false;
        }

        if (firstIn)
        {
            isEntered = false;
            _inEnterTime = 0.0f;
        }

        _inEnterTime += Time.deltaTime;

        // The required depth shrinks with size. For example, a small unit with bound radius 50
        // needs 300 - 50 = 250 past -battleVSStartPosY.
        float distance;
        if (unit.unitSize >= UnitSize.Large)
        {
            distance = 400 - unit.boundRadius;
        }
        else
        {
            distance = 300 - unit.boundRadius;
        }
        // On success the unit is validated, marked entered, and frame blocking is restored if it
        // was turned off below.
        if (IsFrontOf(0, -VSConst.battleVSStartPosY + distance))
        {
            unit.Valid();
            isEntered = true;
            if (!unit.mainFrame.IsBlockEnable())
            {
                unit.mainFrame.BlockEnable(true);
            }

            return false;
        }
        else
        {
            unit.targetLocked = null;
            unit.AimTarget(null);
            unit.Fire(FireControl.Release);
            unit.MoveTo(new Vector3(transform.position.x, moveEndPosY, 1.0f));

            // After 5 seconds still entering, frame blocking is turned off until the entry
            // completes.
            if (_inEnterTime > 5.0f)
            {
                if (unit.mainFrame.IsBlockEnable())
                {
                    unit.mainFrame.BlockEnable(false);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Holds still, unaimed and not firing, with no end condition. Outside code must replace it via
    /// EndCmd or ClearCmd.
    /// </summary>
    protected virtual bool CmdUpdate_VSCruiseWaitStart(Cmd cmd, bool firstIn)
    {
        unit.AimTarget(null);
        unit.Fire(FireControl.Release);
        unit.MoveTo(Vector3.zero);

        return true;
    }

    /// <summary>
    /// Gives a speed boost that decays over 3 seconds. With v = moveSpeed and O =
    /// battleCruiseEnterOffset, the start speed is v + 3t, where t = (O - 3v)·2/9. Decaying at rate
    /// t would cover exactly O in 3 s; the 1.1 factor makes the decay slightly faster.
    /// </summary>
    protected virtual bool CmdUpdate_VSCruiseEnter(Cmd cmd, bool firstIn)
    {
        if (isOtherUnit)
        {
            return false;
        }

        float t = (VSConst.battleCruiseEnterOffset - unit.engine.moveSpeed * 3f) * 2f / 9f;
        float addSpeed = unit.engine.moveSpeed + t * 3f;
        t *= 1.1f;

        // For example, v = 100 and O = 600 give t ≈ 66.7, a start speed of 300 and a buff of 200,
        // which decays at about 73.3 per second and reaches zero near 2.73 s.
        if (firstIn)
        {
            isEntered = false;
            _inEnterTime = 0.0f;
            unit.engine.moveSpeedBuffAdd = ((int)addSpeed - unit.engine.moveSpeed);
        }

        _inEnterTime += Time.deltaTime;
        // After 3 seconds the entry completes and the buff is cleared.
        if (_inEnterTime > 3.0f)
        {
            unit.Valid();
            isEntered = true;
            unit.engine.moveSpeedBuffAdd = 0;
            return false;
        }
        else
        {
            float curSpeed = addSpeed - t * _inEnterTime;
            // The buff never goes negative; the speed floors at the base moveSpeed.
            if (curSpeed < unit.engine.moveSpeed)
                unit.engine.moveSpeedBuffAdd = (0);
            else
                unit.engine.moveSpeedBuffAdd = ((int)curSpeed - unit.engine.moveSpeed);
            unit.targetLocked = null;
            unit.AimTarget(null);
            unit.Fire(FireControl.Release);
            unit.MoveTo(new Vector3(transform.position.x, moveEndPosY, 1.0f));
        }



        return true;
    }

    /// <summary>
    /// Hook for subclasses, called at the end of Init.
    /// </summary>
    protected virtual void OnInit() { }

    /// <summary>
    /// Locks, aims and fires at m_AttackTargetUnit, and passes Vector3.zero to MoveTo, as OnIdle
    /// and the game-stop path do.
    /// </summary>
    protected virtual void OnAttack(Unit target)
    {
        unit.targetLocked = m_AttackTargetUnit;
        unit.AimTarget(m_AttackTargetUnit);
        unit.Fire(FireControl.Hold);
        unit.MoveTo(Vector3.zero);
    }

    /// <summary>
    /// Destinations always carry z = 1, unlike the zero vector used for standing still.
    /// </summary>
    protected virtual void OnMoveTo(Vector3 destPos)
    {
        unit.targetLocked = null;
        unit.AimTarget(null);
        unit.Fire(FireControl.Release);
        unit.MoveTo(new Vector3(destPos.x, destPos.y, 1.0f));
    }

    protected virtual void OnIdle()
    {
        unit.targetLocked = null;
        unit.MoveTo(Vector3.zero);
        unit.AimTarget(null);
        unit.Fire(FireControl.Release);
    }

    /// <summary>
    /// Splits the lane into 11 slots, each 60 wide, starting 300 left of the channel x. For
    /// example, with channel x 500 and unit x 350, dis is 150 and the slot is 2. The subChlUse list
    /// needs at least 11 entries.
    /// </summary>
    public void CalcSubChlUse(List<SubChlUse> subChlUse)
    {
        var offset = (VSConst.battleVSmoveChannelPosX[channel] - 300.0f);
        var dis = (unit.position.x - offset);
        subChl = Mathf.Clamp((int)(dis / 60.0f), 0, 10);

        bool isSingle = true;
        int sl = 0;
        int sr = 0;
        // Middle and Large units span one slot each side. Small units add to each slot's count;
        // VeryLarge and Huge lock their slots instead. Other sizes act as a single slot.
        switch (unit.unitSize)
        {
            case UnitSize.Mini:
            case UnitSize.Small:
                {
                    sl = 0;
                    sr = 0;
                    break;
                }

            case UnitSize.Middle:
            case UnitSize.Large:
                {
                    sl = -1;
                    sr = 1;
                    break;
                }

            case UnitSize.VeryLarge:
                {
                    isSingle = false;
                    sl = -2;
                    sr = 2;
                    break;
                }

            case UnitSize.Huge:
                {
                    isSingle = false;
                    sl = -3;
                    sr = 3;
                    break;
                }
        }

        sl += subChl;
        sr += subChl;
        // The span is clipped to 0..10. For example, a Huge unit in slot 1 covers 0..4.
        if (sl < 0)
        {
            sl = 0;
        }

        if (sr > 10)
        {
            sr = 10;
        }

        if (isSingle)
        {
            for (int i = sl; i <= sr; ++i)
            {
                subChlUse[i].count++;
            }
        }
        else
        {
            for (int i = sl; i <= sr; ++i)
            {
                subChlUse[i].locked = true;
            }
        }
    }

    /// <summary>
    /// Keeps a valid current target while the throttle runs. After that, a unit target is kept if
    /// still within range plus both bound radii. A building or base is kept only as a fallback and
    /// rechecked after 0.1 s instead of 0.25 s.
    /// </summary>
    protected Unit _DetectTarget(Unit curTarget, float searchRange)
    {
        Unit targetCastle = null;
        if (curTarget != null)
        {
            if (curTarget.unitType == UnitType.Building || curTarget.unitType == UnitType.Base)
            {
                if (curTarget.isValid)
                {
                    if (_detectTimer > 0.0f)
                    {
                        return curTarget;
                    }
                    targetCastle = curTarget;
                }
            }
            else
            {
                if (curTarget.isValid)
                {
                    if (_detectTimer > 0.0f)
                    {
                        return curTarget;
                    }
                    if (CibaDir2D.DistanceLessThan(curTarget.position, unit.position, searchRange + (curTarget.boundRadius + unit.boundRadius)))
                    {
                        _detectTimer = 0.25f;
                        return curTarget;
                    }
                }
            }
        }

        if (targetCastle != null)
        {
            _detectTimer = 0.1f;
        }
        else
        {
            _detectTimer = 0.25f;
        }

        // A new unit target in range takes priority over the kept building or base.
        Unit newTarget = _FindTarget(searchRange);
        if (newTarget == null && targetCastle != null)
        {
            return targetCastle;
        }

        return newTarget;
    }

    /// <summary>
    /// Returns the nearest valid unit of the opposing player in the same channel within range plus
    /// both bound radii. Units beyond battleFaraway in y are skipped.
    /// </summary>
    protected Unit _FindTarget(float searchRange)
    {
        float retRange = searchRange;

        // Assumes player is 0 or 1 and that channel is a valid index.
        var otherUnits = VSBattle.chlUnits[1 - player][channel];
        Unit targetUnit = null;
        // A sentinel larger than any real squared distance.
        float targetDistance = 100 * VSConst.battleFaraway * VSConst.battleFaraway * 10;
        foreach (VSUnitAI vUnitAI in otherUnits)
        {
            if (vUnitAI.unit == null || !vUnitAI.unit.isValid)
            {
                continue;
            }

            if (Mathf.Abs(vUnitAI.unit.position.y) > VSConst.battleFaraway)
            {
                continue;
            }

            float searchDis = retRange + vUnitAI.unit.boundRadius + unit.boundRadius;
            float destUnitAndSelfDis = Mathf.Abs(vUnitAI.unit.position.y - unit.position.y);
            // Stops at the first unit whose y gap exceeds its search distance, so later units are
            // never checked. This finds the nearest only if later entries are no closer in y.
            if (destUnitAndSelfDis > searchDis)
            {
                break;
            }

            float curDistanceSqr = CibaDir2D.DistanceSqr(vUnitAI.unit.position, unit.position);
            if (curDistanceSqr < searchDis * searchDis && curDistanceSqr < targetDistance)
            {
                targetDistance = curDistanceSqr;
                targetUnit = vUnitAI.unit;
            }
        }
        return targetUnit;
    }

    /// <summary>
    /// Same keep-or-search rules as _DetectTarget, but it scans every unit without the early exit.
    /// </summary>
    protected Unit _DetectTarget2(Unit curTarget, float searchRange)
    {
        float retRange = searchRange;
        Unit targetCastle = null;
        if (curTarget != null)
        {
            if (curTarget.unitType == UnitType.Building || curTarget.unitType == UnitType.Base)
            {
                if (curTarget.isValid && _detectTimer > 0.0f)
                {
                    return curTarget;
                }
                if (curTarget.isValid)
                {
                    targetCastle = curTarget;
                }
            }
            else
            {
                if (curTarget.isValid)
                {
                    if (_detectTimer > 0.0f)
                    {
                        return curTarget;
                    }
                    if (CibaDir2D.DistanceLessThan(curTarget.position, unit.position, searchRange + (curTarget.boundRadius + unit.boundRadius)))
                    {
                        _detectTimer = 0.25f;
                        return curTarget;
                    }
                }
            }
        }

        if (targetCastle != null)
        {
            _detectTimer = 0.1f;
        }
        else
        {
            _detectTimer = 0.25f;
        }

        var otherUnits = VSBattle.chlUnits[1 - player][channel];
        Unit targetUnit = null;
        float targetDistance = 100 * VSConst.battleFaraway * VSConst.battleFaraway * 10;
        foreach (VSUnitAI vUnitAI in otherUnits)
        {
            if (!vUnitAI.unit.isValid)
            {
                continue;
            }

            if (Mathf.Abs(vUnitAI.unit.position.y) > VSConst.battleFaraway)
            {
                continue;
            }

            float searchDis = retRange + vUnitAI.unit.boundRadius + unit.boundRadius;
            float curDistanceSqr = CibaDir2D.DistanceSqr(vUnitAI.unit.position, unit.position);
            if (curDistanceSqr < searchDis * searchDis && curDistanceSqr < targetDistance)
            {
                targetDistance = curDistanceSqr;
                targetUnit = vUnitAI.unit;
            }
        }

        if (targetUnit == null && targetCastle != null)
        {
            return targetCastle;
        }

        return targetUnit;
    }

    /// <summary>
    /// Compares only y distance to the turret, allowing the full attack distance when the unit's
    /// frame is blocked.
    /// </summary>
    protected Unit _CanAttckEnemyTurret()
    {
        if (!VSBattle.isBattleVS)
        {
            return null;
        }

        if (enemyTurret != null)
        {
            float offsetY;
            Vector3 turretPos = enemyTurret.transform.position;
            offsetY = Mathf.Abs(turretPos.y - transform.position.y);
            if (offsetY < attackDistance * searchDisFactor)
            {
                return enemyTurret;
            }
            else if (unit.mainFrame.isBlocked && offsetY < attackDistance)
            {
                return enemyTurret;
            }
        }

        return null;
    }

    /// <summary>
    /// Targets the base only when no valid turret stands. For example, with the base at y 1000 and
    /// attack distance 600, an unblocked unit attacks above y 465 and a blocked one above y 420.
    /// </summary>
    protected Unit _CanAttckEnemyBase()
    {
        if (!VSBattle.isBattleVS)
        {
            return null;
        }

        float searchDistance = attackDistance * searchDisFactor;
        bool canAttack = false;
        if (enemyTurret == null || !enemyTurret.isValid)
        {
            if (moveEndPosY > 0)
            {
                Vector3 selfPos = transform.position;
                if (selfPos.y > moveEndPosY - searchDistance + 20)
                {
                    canAttack = true;
                }
                else if (unit.mainFrame.isBlocked)
                {
                    Vector3 selfPos1 = transform.position;
                    if (selfPos1.y > moveEndPosY - attackDistance + 20)
                    {
                        canAttack = true;
                    }
                }
            }
            else
            {
                Vector3 selfPos = transform.position;
                if (selfPos.y < moveEndPosY + searchDistance - 20)
                {
                    canAttack = true;
                }
                else if (unit.mainFrame.isBlocked)
                {
                    if (transform.position.y < moveEndPosY + attackDistance - 20)
                    {
                        canAttack = true;
                    }
                }
            }

            if (canAttack)
            {
                return enemyBase;
            }
        }

        return null;
    }

    /// <summary>
    /// The base is checked before the turret, and the base check already returns nothing while a
    /// valid turret stands.
    /// </summary>
    protected Unit _CanAttckEnemyBaseOrTurret()
    {
        if (!VSBattle.isBattleVS)
        {
            return null;
        }

        Unit targetUnit = null;
        if ((targetUnit = _CanAttckEnemyBase()) != null)
        {
            return targetUnit;
        }

        if ((targetUnit = _CanAttckEnemyTurret()) != null)
        {
            return targetUnit;
        }

        return null;
    }

    /// <summary>
    /// Same test as _CanAttckEnemyBase, with a caller-given distance and no blocked or isBattleVS
    /// cases.
    /// </summary>
    public Unit IsEnemyBaseInRange(float dis)
    {
        float searchDistance = dis;
        bool canAttack = false;
        if (enemyTurret == null || !enemyTurret.isValid)
        {
            if (moveEndPosY > 0)
            {
                Vector3 selfPos = transform.position;
                if (selfPos.y > moveEndPosY - searchDistance + 20)
                {
                    canAttack = true;
                }
            }
            else
            {
                if (transform.position.y < moveEndPosY + searchDistance - 20)
                {
                    canAttack = true;
                }
            }

            if (canAttack)
            {
                return enemyBase;
            }
        }

        return null;
    }

    public Unit IsEnemyTurretInRange(float dis)
    {
        if (enemyTurret != null && enemyTurret.isValid)
        {
            float offsetY;
            Vector3 turretPos = enemyTurret.transform.position;
            offsetY = Mathf.Abs(turretPos.y - transform.position.y);
            if (offsetY < dis)
            {
                return enemyTurret;
            }
        }

        return null;
    }

    /// <summary>
    /// "Front" means farther toward the enemy base, with the offset mirrored for the side heading
    /// to negative y. For example, with the base below, point 0 and offset 100 mean y &lt; -100.
    /// When moveEndPosY is 0 the result is always false.
    /// </summary>
    public bool IsFrontOf(float point, float offset = 0.0f)
    {
        if (moveEndPosY > 0)
        {
            if (unit.position.y > point + offset)
            {
                return true;
            }
        }
        else if (moveEndPosY < 0)
        {
            if (unit.position.y < point - offset)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsBackOf(float point, float offset = 0.0f)
    {
        if (moveEndPosY > 0)
        {
            if (unit.position.y < point + offset)
            {
                return true;
            }
        }
        else if (moveEndPosY < 0)
        {
            if (unit.position.y > point - offset)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Mirrors the threshold about y = 0 according to side.
    /// </summary>
    public bool IsBackOfRelativeDistance(float relativeDis)
    {
        if (moveEndPosY > 0)
        {
            if (unit.position.y < relativeDis)
            {
                return true;
            }
        }
        else if (moveEndPosY < 0)
        {
            if (unit.position.y > -relativeDis)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Allows 10 units of tolerance short of the threshold.
    /// </summary>
    public bool IsFrontOfRelativeDistance(float relativeDis)
    {
        if (moveEndPosY > 0)
        {
            if (unit.position.y > relativeDis - 10)
            {
                return true;
            }
        }
        else if (moveEndPosY < 0)
        {
            if (unit.position.y < -relativeDis + 10)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True within 100 of cruiseMoveEnd or past it.
    /// </summary>
    public virtual bool IsStartCruiseModeFreeAttack()
    {
        if (moveEndPosY > 0)
        {
            if (unit.position.y > cruiseMoveEnd - 100)
            {
                return true;
            }
        }
        else if (moveEndPosY < 0)
        {
            if (unit.position.y < cruiseMoveEnd + 100)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Searches without touching the throttle timer, then falls back to the base or turret.
    /// </summary>
    public Unit FindTargetUnit(float distance)
    {
        Unit targetUnit = _FindTarget(distance);
        if (targetUnit == null)
        {
            targetUnit = _CanAttckEnemyBaseOrTurret();
        }

        return targetUnit;
    }
}
