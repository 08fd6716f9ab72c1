/*
 * Keeps one player's build economy during a battle and groups it with reward and unit-count
 * records for the same battle. VS2PlayerBuilding earns point and skillPoint over time in Update
 * and spends them in CreateUnit. It also tracks per-type unit caps and releases skill points that
 * are held by living units. Custom units come from a queue on a cooldown. VSBattleLoot and
 * VSBattleStatistics are bags of integers stored as CibaTPInt values, and each exposes TP_Check
 * over its wrapped fields. Update reads VSBattle.statistics.enemy1BossAlive to decide whether the
 * boss recovery scale applies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

/// <summary>
/// Call Init before Update. Call AddUnitInfo once per unit slot before CreateUnit, MaxBuildCount or
/// IsLimit use that slot's index.
/// </summary>
public class VS2PlayerBuilding : ICibaTPCheckable
{
    /// <summary>
    /// Cooldown in seconds that CreateCustomUnit sets after each custom unit. Init sets the longer
    /// customUnitCDFirst for the first one.
    /// </summary>
    const float customUnitCD = 5; //定制兵kd
    const float customUnitCDFirst = 15;
    /// <summary>
    /// Set by SetCustomUnit to the length of the queue at that moment. It does not shrink as
    /// CreateCustomUnit takes ids from customUnitList.
    /// </summary>
    public int customUnitCount; //定制兵上限
    public float recoverSpeed;
    public float skillRecoverSpeed;

    //加在一起的造兵速度
    public float captureRecoverSpeedAdd;
    /// <summary>
    /// These bonuses are added to the base speeds in realRecoverSpeed and realSkillRecoverSpeed, in
    /// units per second.
    /// </summary>
    public float captureSkillRecoverSpeedAdd;
    public float buffRecoverSpeedAdd;
    public float buffSkillRecoverSpeedAdd;
    public float techRecoverSpeedAdd;
    public float techSkillRecoverSpeedAdd;
    /// <summary>
    /// Counts down toward 0 in Update only while no custom unit is active.
    /// customUnitCreateCDDuration keeps the full length so custsomUnitRatio can scale the timer.
    /// </summary>
    public float customUnitCreateCDTimer;
    public float customUnitCreateCDDuration;

    /// <summary>
    /// Fractional progress toward the next point and skill point. Update turns each whole unit into
    /// one point.
    /// </summary>
    float recover;
    float skillRecover;

    public CibaTPInt _point = new CibaTPInt(6, "Building.point");
    public CibaTPInt _skillPoint = new CibaTPInt(6, "Building.skillPoint");
    /// <summary>
    /// Skill points tied up in living units built with skill points. They count against
    /// skillMaxPoint until those units die.
    /// </summary>
    public CibaTPInt _skillPointHold = new CibaTPInt(0, "Building.skillPointHold");

    public int point
    {
        get
        {
            return _point.value;
        }
        set
        {
            _point.value = value;
        }
    }
    public int skillPoint
    {
        get
        {
            return _skillPoint.value;
        }
        set
        {
            _skillPoint.value = value;
        }
    }
    public int skillPointHold
    {
        get
        {
            return _skillPointHold.value;
        }
        set
        {
            _skillPointHold.value = value;
        }
    }

    /// <summary>
    /// The id of the active custom unit if there is one, otherwise the next queued id, otherwise 0.
    /// </summary>
    public int currentCustomUnitId
    {
        get
        {
            if (_currentCustomUnit != null)
                return _currentCustomUnit.customUnitId;
            else if (customUnitList.Count > 0)
                return customUnitList[0];
            return 0;
        }
    }

    /// <summary>
    /// The active custom unit plus the queue. For example, one active unit and two queued ids gives
    /// 3.
    /// </summary>
    public int currentCustomUnitCount
    {
        get
        {
            if (_currentCustomUnit != null)
                return customUnitList.Count + 1;
            return customUnitList.Count;
        }
    }

    public bool isNoneCustomUnit
    {
        get
        {
            return _currentCustomUnit == null && customUnitList.Count <= 0;
        }
    }

    public bool isCustomUnitReady
    {
        get
        {
            // Ready once the countdown in Update has clamped the timer to 0.
            return customUnitCreateCDTimer <= 0f;
        }
    }

    public bool isCustomUnitJoined
    {
        get
        {
            return _currentCustomUnit != null;
        }
    }

    /// <summary>
    /// Goes from 1 at the start of a cooldown to 0 when ready. For example, 6 seconds into the
    /// first 15-second cooldown gives 9/15 = 0.6.
    /// </summary>
    public float custsomUnitRatio
    {
        get { return customUnitCreateCDTimer / customUnitCreateCDDuration; }
    }

    /// <summary>
    /// Runs TP_Check on each of the three wrapped point values.
    /// </summary>
    public void TP_Check()
    {
        _point.TP_Check();
        _skillPoint.TP_Check();
        _skillPointHold.TP_Check();
    }

    /// <summary>
    /// Caps that Update and AddPoint enforce. The skill cap also counts skillPointHold.
    /// </summary>
    public int maxPoint=30;
    public int skillMaxPoint=30;
    public List<DataGenericUnit> unitInfos = new List<DataGenericUnit>();
    public List<int> unitBuildPoint = new List<int>();
    public List<int> unitBuildSkillPoint = new List<int>();
    public List<int> unitLimitCount = new List<int>();
    /// <summary>
    /// One list per slot index, or null for slots with no limit. It holds the units already spawned
    /// so that Update can find dead ones.
    /// </summary>
    List<LinkedList<Unit>> unitLimitCounterList = new List<LinkedList<Unit>>();

    /// <summary>
    /// Per-slot live count compared against unitLimitCount. CreateUnit raises it when a unit is
    /// paid for, which can be before a delayed unit exists.
    /// </summary>
    public List<int> unitLimitCounter = new List<int>();
    public List<int> customUnitList = new List<int>();

   BaseSkill _baseSkill;
   int _playerId;
   CustomUnit _currentCustomUnit;

    /// <summary>
    /// Only types with a positive limit can be limited. With a limit of 3, the slot is full once 3
    /// units are counted, including delayed spawns that are paid but not yet created.
    /// </summary>
    public bool IsLimit(int index)
    {
        if (unitLimitCount[index] > 0 && unitLimitCounter[index] >= unitLimitCount[index])
            return true;
        return false;
    }

    float _rocoverScaleOnBoss;
    /// <summary>
    /// Adds one entry to each of the six parallel lists, so every list stays the same length. A
    /// slot's index is its position in the order of calls.
    /// </summary>
    public void AddUnitInfo(DataGenericUnit unitInfo)
    {
        // A null info still takes an index, with zero costs and no limit. This keeps later slots
        // aligned.
        if (unitInfo == null)
        {
            unitInfos.Add(null);
            this.unitBuildPoint.Add(0);
            this.unitBuildSkillPoint.Add(0);
            unitLimitCount.Add(0);
            unitLimitCounter.Add(0);
            unitLimitCounterList.Add(null);
            return;
        }
        unitInfos.Add(unitInfo);
        XmlDocument doc = SimpleUnitDefine.GetUnitDoc(unitInfo.name);

        int unitBuildPoint;
        int unitBuildSkillPoint;
        int limitCout;
        // The unit config is used only when a unit document exists. Without one, the slot costs 1
        // point, has no limit, and an error is logged.
        if (doc != null)
        {
            VSUnitConfig unitConfig = VSUnitConfigDefine.Get(unitInfo.name);
            unitBuildPoint = unitConfig.buildPoint;
            unitBuildSkillPoint = unitConfig.buildSkillPoint;
            limitCout = unitConfig.limitCount;
        }
        else
        {
            unitBuildPoint = 1;
            unitBuildSkillPoint = 0;
            limitCout = 0;
            Debug.LogError("Create UnitCreateInfo fail [" + unitInfo.name + "]");
        }
        this.unitBuildPoint.Add(unitBuildPoint);
        this.unitBuildSkillPoint.Add(unitBuildSkillPoint);
        this.unitLimitCount.Add(limitCout);

        this.unitLimitCounter.Add(0);
        // A counter list is created only for limited slots. CreateUnit and _CreateLater touch it
        // only when unitLimitCount is positive, so the null entries are never read.
        if (limitCout > 0)
            this.unitLimitCounterList.Add(new LinkedList<Unit>());
        else
            this.unitLimitCounterList.Add(null);
    }

    /// <summary>
    /// Ids of zero or less are skipped. Repeated calls append to the existing queue.
    /// </summary>
    public void SetCustomUnit(List<int> customUnitInUse)
    {
        customUnitInUse.ForEach(u =>
            {
                if (u > 0)
                    customUnitList.Add(u);
            });
        customUnitCount = customUnitList.Count;
    }
	// Use this for initialization
    public void Init(int playerId, int initPoint, float recoverSpeed, int initSkillPoint, float skillRecoverSpeed, BaseSkill baseSkill, float rocoverScaleOnBoss = 1f)
    {
        this.recoverSpeed = recoverSpeed;
        this.skillRecoverSpeed = skillRecoverSpeed;
        point = initPoint;
        skillPoint = initSkillPoint;
        recover = 0;
        skillRecover = 0;
        _baseSkill = baseSkill;
        _playerId = playerId;
        this._rocoverScaleOnBoss = rocoverScaleOnBoss;
        // The first custom unit waits customUnitCDFirst (15 s). Later ones wait customUnitCD (5
        // s).
        customUnitCreateCDDuration = customUnitCreateCDTimer = customUnitCDFirst;
    }

    //获取最大建造数量
    public int MaxBuildCount(int idx)
    {
        // Whichever cost is larger decides the currency, and a tie uses skill points. With point
        // 10 and costs of 3 and 0, the result is 10 / 3 = 3.
        if (unitBuildPoint[idx] > unitBuildSkillPoint[idx])
        {
            return point / unitBuildPoint[idx];
        }
        else
        {
            return skillPoint / unitBuildSkillPoint[idx];
        }
    }
  
    /// <summary>
    /// Returns how many units were paid for. Count 1 spawns immediately at offsetX. A larger count
    /// spawns the first unit now and schedules the rest. Cost is deducted as each unit is paid for,
    /// and the loop ends early only by running out of points.
    /// </summary>
    public int CreateUnit(int idx, int channelIdx, int count = 1, float offsetX = 0)
    {
        VS2BattleMain battle = VS2BattleMain.instance;

        if (count == 1)
        {
            // This is the same currency rule as MaxBuildCount: build points when they cost more,
            // otherwise skill points.
            if (unitBuildPoint[idx] > unitBuildSkillPoint[idx])
            {
                if (point >= unitBuildPoint[idx])
                {
                    point -= unitBuildPoint[idx];

                    var u =battle.CreateUnit(_playerId, unitInfos[idx], channelIdx,0, false, offsetX);
                    // Unlimited slots have a null counter list, so the count and list are updated
                    // only under a positive limit.
                    if (unitLimitCount[idx] > 0)
                    {
                        unitLimitCounter[idx] += 1;
                        unitLimitCounterList[idx].AddLast(u);
                    }
                    return 1;
                }
            }
            else
            {
                if (skillPoint >= unitBuildSkillPoint[idx])
                {
                    skillPoint -= unitBuildSkillPoint[idx];
                    var u = battle.CreateUnit(_playerId, unitInfos[idx], channelIdx, 0, false, offsetX);

                    if (unitLimitCount[idx] > 0)
                    {
                        unitLimitCounter[idx] += 1;
                        unitLimitCounterList[idx].AddLast(u);
                    }
                    // The skill cost stays held against skillMaxPoint until Update sees this unit
                    // dead or null.
                    skillPointHolders.AddLast(new SkillPointHolder(u,unitBuildSkillPoint[idx]));
                    skillPointHold += unitBuildSkillPoint[idx];
                    return 1;
                }
            }
            return 0;
        }
        else
        {
            // The first unit is handled outside the loop and spawns at once without offsetX. The
            // loop then handles the remaining count.
            count--;
            int count2 = 0;
            if (unitBuildPoint[idx] > unitBuildSkillPoint[idx])
            {
                if (point >= unitBuildPoint[idx])
                {
                    point -= unitBuildPoint[idx];
                    count2++;
                    var u = battle.CreateUnit(_playerId, unitInfos[idx], channelIdx, 0, false, 0);
                    if (unitLimitCount[idx] > 0)
                    {
                        unitLimitCounter[idx] += 1;
                        unitLimitCounterList[idx].AddLast(u);
                    }
                }
            }
            else
            {
                if (skillPoint >= unitBuildSkillPoint[idx])
                {
                    skillPoint -= unitBuildSkillPoint[idx];
                    var u = battle.CreateUnit(_playerId, unitInfos[idx], channelIdx, 0, false, 0);

                    if (unitLimitCount[idx] > 0)
                    {
                        unitLimitCounter[idx] += 1;
                        unitLimitCounterList[idx].AddLast(u);
                    }
                    skillPointHolders.AddLast(new SkillPointHolder(u, unitBuildSkillPoint[idx]));
                    count2++;
                    skillPointHold += unitBuildSkillPoint[idx];
                }
            }
            // Each later unit is paid now and spawns after 0.2 s times the number paid so far. If
            // all 3 of 3 are affordable, spawns happen at 0, 0.2 and 0.4 s, and the method returns
            // 3.
            for (; count > 0; count--)
            {
                if (unitBuildPoint[idx] > unitBuildSkillPoint[idx])
                {
                    if (point >= unitBuildPoint[idx])
                    {
                        point -= unitBuildPoint[idx];
                        if (unitLimitCount[idx] > 0)
                        {
                            unitLimitCounter[idx] += 1;
                        }
                        // The limit counter was raised above, so _CreateLater only appends the
                        // unit to the list. A cost of 0 tells _CreateLater not to record a skill
                        // holder.
                        VSBattle.monoInstance.StartCoroutine(_CreateLater(0.2f * count2, idx, channelIdx, 0));
                        count2++;
                    }
                }
                else
                {
                    if (skillPoint >= unitBuildSkillPoint[idx])
                    {
                        skillPoint -= unitBuildSkillPoint[idx];
                        skillPointHold += unitBuildSkillPoint[idx];
                        if (unitLimitCount[idx] > 0)
                        {
                            unitLimitCounter[idx] += 1;
                        }
                        // skillPointHold is raised now, but the holder is recorded only when the
                        // coroutine spawns the unit.
                        VSBattle.monoInstance.StartCoroutine(_CreateLater(0.2f * count2, idx, channelIdx, unitBuildSkillPoint[idx]));
                        count2++;
                    }
                }
            }
            return count2;
        }
    }

    /// <summary>
    /// Does nothing if the queue is empty, the cooldown is running, or a custom unit is already
    /// active.
    /// </summary>
    public void CreateCustomUnit(int channelIdx,float offsetX = 0)
    {
        if (customUnitList.Count <= 0)
            return;
        if (!isCustomUnitReady)
            return;
        if (_currentCustomUnit != null)
            return;
        VS2BattleMain battle = VS2BattleMain.instance;

        // The queue is first in, first out. The front id is removed and becomes the active custom
        // unit.
        int customUnitId = customUnitList[0];
        customUnitList.RemoveAt(0);
        _currentCustomUnit = battle.CreateCustomUnit(_playerId, customUnitId ,channelIdx, 0,offsetX);
        customUnitCreateCDDuration = customUnitCreateCDTimer = customUnitCD;
    }

    /// <summary>
    /// Pairs a unit with the skill points spent on it, so the exact amount returns to the pool when
    /// the unit dies.
    /// </summary>
    private struct SkillPointHolder
    {
        public Unit unit;
        public int skillPoint;
        public SkillPointHolder(Unit u, int p)
        {
            unit = u;
            skillPoint = p;
        }
    }

    /// <summary>
    /// Scanned every 0.1 s in Update. Entries whose unit is dead or null are removed and release
    /// their skillPoint from skillPointHold.
    /// </summary>
    LinkedList<SkillPointHolder> skillPointHolders = new LinkedList<SkillPointHolder>();

    /// <summary>
    /// Coroutine started through VSBattle.monoInstance by CreateUnit. Payment and counter
    /// increments have already happened, so it only spawns the unit on lane way and records it.
    /// </summary>
    IEnumerator _CreateLater(float time, int idx,int way,int skillPointCost)
    {
        VS2BattleMain battle = VS2BattleMain.instance;
        yield return new WaitForSeconds(time);
        // A positive skillPointCost marks a skill-paid unit, so a holder is added to release the
        // cost later.
        if (skillPointCost > 0)
        {
            var u = battle.CreateUnit(_playerId, unitInfos[idx], way, 0, false, 0);
            
            if (unitLimitCount[idx] > 0)
            {
                unitLimitCounterList[idx].AddLast(u);
            }
            skillPointHolders.AddLast(new SkillPointHolder(u, skillPointCost));
        }
        else
        {
            var u = battle.CreateUnit(_playerId, unitInfos[idx], way, 0, false, 0);

            if (unitLimitCount[idx] > 0)
            {
                unitLimitCounterList[idx].AddLast(u);
            }
        }
    }

    /// <summary>
    /// The base speed plus capture, tech and buff bonuses, in points per second.
    /// </summary>
    public float realRecoverSpeed
    {
        get
        {
            return recoverSpeed + captureRecoverSpeedAdd + techRecoverSpeedAdd + buffRecoverSpeedAdd;
        }
    }

    public float realSkillRecoverSpeed
    {
        get
        {
            return skillRecoverSpeed + captureSkillRecoverSpeedAdd + techSkillRecoverSpeedAdd + buffSkillRecoverSpeedAdd;
        }
    }

    /// <summary>
    /// Throttles the dead-unit scans below to about once every 0.1 s instead of every frame.
    /// </summary>
    float _updateTimer;
    public void Update()
    {
        // While the game is stopped, nothing recovers and no cooldown advances.
        if (VSBattle.isGameStop)
            return;

        // For player 1, while any enemy1 boss is alive, both recovery rates are multiplied by the
        // scale given to Init (1 by default).
        if (_playerId == 1 && VSBattle.statistics.enemy1BossAlive > 0)
        {
            recover += realRecoverSpeed * _rocoverScaleOnBoss * Time.deltaTime;
            skillRecover += realSkillRecoverSpeed * _rocoverScaleOnBoss * Time.deltaTime;
        }
        else
        {
            recover += realRecoverSpeed * Time.deltaTime;
            skillRecover += realSkillRecoverSpeed * Time.deltaTime;
        }
        // The test is strictly greater than 1, so exactly 1.0 waits for the next frame. At 2
        // points per second and a 0.5 s frame, recover reaches 1.0 and gives nothing until it
        // passes 1.
        while (recover > 1)
        {
            point += 1;
            recover -= 1;
        }
        while (skillRecover > 1)
        {
            skillPoint += 1;
            skillRecover -= 1;
        }
        if (point > maxPoint)
            point = maxPoint;
        // Held skill points count toward the cap. With a cap of 30, 12 held and 20 available,
        // skillPoint is cut to 18.
        if (skillPoint + skillPointHold > skillMaxPoint)
            skillPoint = skillMaxPoint - skillPointHold;

        // The cooldown runs only while no custom unit is active and never goes below 0.
        if (_currentCustomUnit == null)
        {
            _currentCustomUnit = null;
            customUnitCreateCDTimer -= Time.deltaTime;
            if (customUnitCreateCDTimer < 0f)
                customUnitCreateCDTimer = 0f;
        }

        _updateTimer -= Time.deltaTime;
        if (_updateTimer < 0f)
        {
            _updateTimer = 0.1f;
            // The next node is taken before removal because LinkedList.Remove detaches the current
            // node.
            var c = skillPointHolders.First;
             while (c != null)
             {
                 var tmp = c.Next;
                 if (c.Value.unit == null || c.Value.unit.isDie)
                 {
                     skillPointHold -= c.Value.skillPoint;
                     skillPointHolders.Remove(c);
                 }
                 c = tmp;
             }
             // Decrements the per-slot counter for each dead or null unit in that slot's list.
             // This frees capacity for IsLimit.
             for (int i = 0; i < unitLimitCounterList.Count; i++)
             {
                 if (unitLimitCounterList[i] == null)
                     continue;
                 var c2 = unitLimitCounterList[i].First;
                 while (c2 != null)
                 {
                     var tmp = c2.Next;
                     if (c2.Value == null || c2.Value.isDie)
                     {
                         unitLimitCounter[i]--;
                         unitLimitCounterList[i].Remove(c2);
                     }
                     c2 = tmp;
                 }
             }
        }
    }

   /// <summary>
   /// Grants points directly and clamps to maxPoint at once instead of waiting for Update.
   /// </summary>
   public void AddPoint(int pointAdd)
    {
        this.point += pointAdd;
        if (this.point > maxPoint)
            this.point = maxPoint;
    }
}

/// <summary>
/// Battle reward totals and reward parameters. Each int is kept in a CibaTPInt and read or written
/// through a property that forwards to .value.
/// </summary>
public class VSBattleLoot : ICibaTPCheckable
{
    /// <summary>
    /// These random tables and pointForDrop are plain fields, so TP_Check does not cover them.
    /// </summary>
    public ConfigRewardRandom dropLootRandom;
    public ConfigRewardRandom bossDropLootRandom;

    CibaTPInt _bossDropMoneyBase = new CibaTPInt(0, string.Empty);
    CibaTPInt _moneyRewardBase = new CibaTPInt(0, string.Empty);
    CibaTPInt _playerBaseExpReward = new CibaTPInt(0, string.Empty);

    CibaTPInt _moneyBattleGet = new CibaTPInt(0, string.Empty);

    CibaTPInt _partFragmentCountBattleGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _partBattleGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _partDesignBattleGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _billBattleGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _productPointBattleGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _blueprintBattleGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _moneyQuest = new CibaTPInt(0, string.Empty);
    CibaTPInt _fastFightTokenGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _hqPartBattleGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _hqBlueprintBattleGet = new CibaTPInt(0, string.Empty);
    CibaTPInt _dropBlueprintTypeMaxCount = new CibaTPInt(0, string.Empty);
    CibaTPInt _CLevel = new CibaTPInt(0, string.Empty);
    CibaTPInt _MFLevel = new CibaTPInt(0, string.Empty);

    /// <summary>
    /// The one flag in this class. It is wrapped in CibaTPBool and checked with the integers.
    /// </summary>
    CibaTPBool _doubleRewardGotton = new CibaTPBool(false, string.Empty);

    public int bossDropMoneyBase
    {
        get { return this._bossDropMoneyBase.value; }
        set { this._bossDropMoneyBase.value = value; }
    }
    public int moneyRewardBase
    {
        get { return this._moneyRewardBase.value; }
        set { this._moneyRewardBase.value = value; }
    }
    public int playerBaseExpReward
    {
        get { return this._playerBaseExpReward.value; }
        set { this._playerBaseExpReward.value = value; }
    }

    public int moneyBattleGet
    {
        get { return this._moneyBattleGet.value; }
        set { this._moneyBattleGet.value = value; }
    }

    public int partFragmentCountBattleGet
    { get { return this._partFragmentCountBattleGet.value; }
        set { this._partFragmentCountBattleGet.value = value; }
    }

    public int partBattleGet
    {
        get { return this._partBattleGet.value; }
        set { this._partBattleGet.value = value; }
    }

    public int partDesignBattleGet
    {
        get { return this._partDesignBattleGet.value; }
        set { this._partDesignBattleGet.value = value; }
    }

    public int billBattleGet
    {
        get { return this._billBattleGet.value; }
        set { this._billBattleGet.value = value; }
    }

    public int productPointBattleGet
    {
        get { return this._productPointBattleGet.value; }
        set { this._productPointBattleGet.value = value; }
    }
    public int blueprintBattleGet
    {
        get { return this._blueprintBattleGet.value; }
        set { this._blueprintBattleGet.value = value; }
    }

    public int moneyQuest
    {
        get { return this._moneyQuest.value; }
        set { this._moneyQuest.value = value; }
    }

    public bool doubleRewardGotton
    {
        get { return this._doubleRewardGotton.value; }
        set { this._doubleRewardGotton.value = value; }
    }

    public int fastFightTokenGet
    {
        get { return this._fastFightTokenGet.value; }
        set { this._fastFightTokenGet.value = value; }
    }

    public int hqPartBattleGet
    {
        get { return this._hqPartBattleGet.value; }
        set { this._hqPartBattleGet.value = value; }
    }

    public int hqBlueprintBattleGet
    {
        get { return this._hqBlueprintBattleGet.value; }
        set { this._hqBlueprintBattleGet.value = value; }
    }

    public int dropBlueprintTypeMaxCount
    {
        get { return this._dropBlueprintTypeMaxCount.value; }
        set { this._dropBlueprintTypeMaxCount.value = value; }
    }

    public int CLevel
    {
        get { return this._CLevel.value; }
        set { this._CLevel.value = value; }
    }

    public int MFLevel
    {
        get { return this._MFLevel.value; }
        set { this._MFLevel.value = value; }
    }

    public CibaXmlValueGrowthFloat pointForDrop;

    /// <summary>
    /// Left empty. All fields start from their initializers.
    /// </summary>
    public void Init()
    { }

    /// <summary>
    /// Calls TP_Check on every wrapped field in this class, both the integers and the bool.
    /// </summary>
    public void TP_Check()
    {
        _bossDropMoneyBase.TP_Check();
        _moneyRewardBase.TP_Check();
        _playerBaseExpReward.TP_Check();

        _moneyBattleGet.TP_Check();

        _partFragmentCountBattleGet.TP_Check();
        _partBattleGet.TP_Check();
        _partDesignBattleGet.TP_Check();
        _billBattleGet.TP_Check();
        _productPointBattleGet.TP_Check();
        _blueprintBattleGet.TP_Check();
        _moneyQuest.TP_Check();
        _fastFightTokenGet.TP_Check();
        _hqPartBattleGet.TP_Check();
        _hqBlueprintBattleGet.TP_Check();
        _dropBlueprintTypeMaxCount.TP_Check();
        _CLevel.TP_Check();
        _MFLevel.TP_Check();

        _doubleRewardGotton.TP_Check();
    }
}

/// <summary>
/// Per-battle unit counters for enemy1, its bosses and player0, each wrapped in CibaTPInt.
/// </summary>
public class VSBattleStatistics : ICibaTPCheckable
{
    CibaTPInt _enemy1BossTotalCount = new CibaTPInt(0, string.Empty);
    CibaTPInt _enemy1BossDead = new CibaTPInt(0, string.Empty);
    CibaTPInt _enemy1BossCreated = new CibaTPInt(0, string.Empty);
    CibaTPInt _enemy1BossAlive = new CibaTPInt(0, string.Empty);

    CibaTPInt _enemy1Dead = new CibaTPInt(0, string.Empty);
    CibaTPInt _enemy1Created = new CibaTPInt(0, string.Empty);
    CibaTPInt _enemy1Alive = new CibaTPInt(0, string.Empty);

    CibaTPInt _player0Dead = new CibaTPInt(0, string.Empty);
    CibaTPInt _player0Created = new CibaTPInt(0, string.Empty);
    CibaTPInt _player0Alive = new CibaTPInt(0, string.Empty);

    #region
    public int enemy1BossTotalCount
    {
        get { return this._enemy1BossTotalCount.value; }
        set { this._enemy1BossTotalCount.value = value; }
    }
    public int enemy1BossDead
    {
        get { return this._enemy1BossDead.value; }
        set { this._enemy1BossDead.value = value; }
    }
    public int enemy1BossCreated
    {
        get { return this._enemy1BossCreated.value; }
        set { this._enemy1BossCreated.value = value; }
    }
    /// <summary>
    /// VS2PlayerBuilding.Update reads this through VSBattle.statistics. A value above 0 turns on
    /// the boss recovery scale for player 1.
    /// </summary>
    public int enemy1BossAlive
    {
        get { return this._enemy1BossAlive.value; }
        set { this._enemy1BossAlive.value = value; }
    }
    public int enemy1Dead
    {
        get { return this._enemy1Dead.value; }
        set { this._enemy1Dead.value = value; }
    }
    public int enemy1Created
    {
        get { return this._enemy1Created.value; }
        set { this._enemy1Created.value = value; }
    }
    public int enemy1Alive
    {
        get { return this._enemy1Alive.value; }
        set { this._enemy1Alive.value = value; }
    }
    public int player0Dead
    {
        get { return this._player0Dead.value; }
        set { this._player0Dead.value = value; }
    }
    public int player0Created
    {
        get { return this._player0Created.value; }
        set { this._player0Created.value = value; }
    }
    public int player0Alive
    {
        get { return this._player0Alive.value; }
        set { this._player0Alive.value = value; }
    }
    #endregion

    /// <summary>
    /// Runs TP_Check on all ten wrapped counters.
    /// </summary>
    public void TP_Check()
    {
        _enemy1BossTotalCount.TP_Check();
        _enemy1BossDead.TP_Check();
        _enemy1BossCreated.TP_Check();
        _enemy1BossAlive.TP_Check();

        _enemy1Dead.TP_Check();
        _enemy1Created.TP_Check();
        _enemy1Alive.TP_Check();

        _player0Dead.TP_Check();
        _player0Created.TP_Check();
        _player0Alive.TP_Check();
    }
}
