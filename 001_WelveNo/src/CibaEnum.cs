/// <summary>
/// Shared enum and struct vocabulary for the game: currencies, unit and part categories,
/// characteristic ids, damage, defence and skill kinds, quest, reward, shop and login states,
/// analytics event ids and ad callback signatures. None of these types has behaviour; what they
/// carry is their numbers. A member with no explicit value takes its declaration position, so
/// inserting or reordering one shifts every later value and any stored or transmitted number that
/// depends on it. Types that pin their values, such as the CharType bands, QuestType, StatGainType
/// and the analytics ids, keep their numbers however the members move.
/// </summary>
public enum AccountType
{
    Money,//游戏币
    Bill,//建筑点
    ProductPoint,//生产点
    Crystal,//钻石
}
public enum EffectPlayMode
{
    /// <summary>
    /// 发射一次，播放时间到后，自动释放到对象池
    /// </summary>
    OneOff,
    /// <summary>
    /// 循环播放，手动释放到对象池
    /// </summary>
    PlayLoop,
    /// <summary>
    /// 瞬发，有声播放，到时自动释放到对象池
    /// </summary>
    PlayOneTime,
    /// <summary>
    /// 持续发射，有声播放，到时自动释放到对象池，释放后自动重新发射。
    /// </summary>
    Always,
}

public enum ExtendSubType
{
    Structure,// 建筑物
    Decorate,// 装饰类建筑
    Command,// 指挥类建筑
    Thruster,// 推进器
}

public enum ExtendType
{
    Up,
    Side,
    Front,
    Back,
}

public enum FireControl
{
    Hold,
    Once,//手指离开自动转为Hold
    OnceRightNow,
    Release,
}
public enum GenericType
{
    Unit,
    BaseSkill,
    Turret,
    Base,
    CustomUnit,
    PrefabUnit,
    OwnUnit = Unit,// 旧名: 玩家拥有的单位
    Fighter = Unit,// 旧名: 按防御类型区分的战斗单位
}


public enum MissileType
{
    Error,
    Normal,
    Guide,
    Trace,
    GuideAuto,
}
public enum MoveControl
{
    Forward,
    Brake,
    Backward,
    None,
}

public enum CharScope
{
    Self,
    Global,
    DirectedChild,
}
/// <summary>
/// Characteristic ids are grouped in numeric bands. Each underscore-prefixed Start marker equals
/// the previous band's End marker, and its members begin one higher. A member belongs to a band
/// when it is above that band's Start and below its End. For example, WeaponHeavyAttackAddPercent
/// is 1102: it lies inside 1100 to 1200 and also inside the outer weapon band 1000 to 2000.
/// </summary>
public enum CharType
{
    Error = -1,
    None = 0,

    /// <summary>
    /// Implicit numbering counts up from 1 here. HpAdd is 2 and Dodge closes the main-frame list at
    /// 29, far below the 1000 end marker, which leaves room for new members.
    /// </summary>
    _MainFrameStart = 1,
    HpAdd,
    HpAddPercent,
    DefenceAdd,
    DefenceAddPercent,
    HpRpsAdd,
    HpRpsAddMaxPercent,

    MoveSpeedAdd,
    MoveSpeedAddPercent,
    PowerSupplyAdd,
    PowerSupplyAddPercent,

    ResistanceKinetic,
    ResistanceEnergy,
    ResistanceExplosive,
    ResistanceParticle,
    ResistanceQuantum,
    ResistanceAll,

    ImmuneKinetic,
    ImmuneEnergy,
    ImmuneExplosive,
    ImmuneParticle,
    ImmuneQuantum,

    ResistKinetic,
    ResistEnergy,
    ResistExplosive,
    ResistParticle,
    ResistQuantum,
    ResistAll,
    Dodge,
    /// <summary>
    /// Markers that share a value, such as _MainFrameEnd and _WeaponStart at 1000, are the same
    /// enum value. Converting 1000 back to a name may therefore give either one.
    /// </summary>
    _MainFrameEnd = 1000,

    _WeaponStart = 1000,
    /// <summary>
    /// The common weapon list runs from 1001 to 1021, ending with WeaponResistancePenetrate, all
    /// inside 1000 to 1100.
    /// </summary>
    WeaponAttackAdd = 1001,
    WeaponAttackAddPercent,
    WeaponArmorPenetrate,
    WeaponArmorIgnore,
    WeaponArmorDestroyAddPercent,//// 护盾破坏 无法恢复
    WeaponDefencePenetrate,
    WeaponCritProbAdd,
    WeaponCritAttackAddPercent,
    WeaponHitStrengthAddPercent,
    WeaponBackHitCrit,
    WeaponBackHitCritAttackAddPercent,

    WeaponAntiMini,
    WeaponAntiLight,
    WeaponAntiMiddle,
    WeaponAntiHeavy,
    WeaponAntiSuper,
    WeaponAntiBuilding,
    WeaponAntiShield,
    WeaponAntiArmor,
    WeaponAntiAllHull,

    WeaponResistancePenetrate,

    _WeaponCommonEnd = 1100,

    _WeaponHeavyStart = 1100,
    WeaponHeavyAttackAdd = 1101,
    WeaponHeavyAttackAddPercent,
    _WeaponHeavyEnd = 1200,

    _WeaponLightStart = 1200,
    WeaponLightAttackAdd = 1201,
    WeaponLightAttackAddPercent,
    _WeaponLightEnd = 1300,

    _WeaponNormalStart = 1300,
    WeaponRateAdd = 1301,
    WeaponRateAddPercent,
    WeaponAttackCountAdd,
    _WeaponNormalEnd = 1400,

    _WeaponCooldownStart = 1400,
    WeaponCooldownReduce = 1401,
    WeaponCooldownReducePercent,
    _WeaponCooldownEnd = 1500,

    _WeaponDurationStart = 1500,
    WeaponDurationAdd = 1501,
    WeaponDurationAddPercent,
    _WeaponDurationEnd = 1600,

     _WeaponDamageTypeStart = 1600,
    WeaponKineticAttackAddPercent = 1601,
    WeaponEnergyAttackAddPercent,
    WeaponExplosiveAttackAddPercent,
    WeaponParticleAttackAddPercent,
    WeaponQuantumAttackAddPercent,
    _WeaponDamageTypeEnd = 1700,

    _WeaponAttackModeStart = 1700,
    WeaponFastAttackAddPercent = 1701,
    WeaponNormalAttackAddPercent,
    WeaponSlowAttackAddPercent,
    WeaponDPCAttackAddPercent,
    WeaponCooldownAttackAddPercent,
    _WeaponAttackModeEnd = 1800,

    /// <summary>
    /// The weapon sub-bands stop at 1800. Nothing is declared between 1800 and 2000, yet that range
    /// still falls inside the outer weapon band.
    /// </summary>
    _WeaponEnd = 2000,

    _ShieldStart = 2000,
    /// <summary>
    /// Shield ids run from 2001 to 2023: six base stats, then resistance, absorptivity and immunity
    /// groups. Each group follows the order kinetic, energy, explosive, particle, quantum, and the
    /// first two groups end with an All entry.
    /// </summary>
    ShieldHpAdd = 2001,
    ShieldHpAddPercent,
    ShieldDefenceAdd,
    ShieldDefenceAddPercent,
    ShieldRpsAdd,
    ShieldRpsAddMaxPercent,

    ShieldResistanceKinetic,
    ShieldResistanceEnergy,
    ShieldResistanceExplosive,
    ShieldResistanceParticle,
    ShieldResistanceQuantum,
    ShieldResistanceAll,

    ShieldAbsorptivityKinetic,
    ShieldAbsorptivityEnergy,
    ShieldAbsorptivityExplosive,
    ShieldAbsorptivityParticle,
    ShieldAbsorptivityQuantum,
    ShieldAbsorptivityAll,

    ShieldImmuneKinetic,
    ShieldImmuneEnergy,
    ShieldImmuneExplosive,
    ShieldImmuneParticle,
    ShieldImmuneQuantum,
    _ShieldEnd = 3000,

    _ArmorStart = 3000,
    /// <summary>
    /// Armor ids run from 3001 to 3023: six base stats, then resistance, immunity and deflection
    /// groups in the same damage order.
    /// </summary>
    ArmorAdd = 3001,
    ArmorAddPercent,
    ArmorHpAdd,
    ArmorHpAddPercent,
    ArmorRpsAdd,
    ArmorRpsAddMaxPercent,

    ArmorResistanceKinetic,
    ArmorResistanceEnergy,
    ArmorResistanceExplosive,
    ArmorResistanceParticle,
    ArmorResistanceQuantum,
    ArmorResistanceAll,

    ArmorImmuneKinetic,
    ArmorImmuneEnergy,
    ArmorImmuneExplosive,
    ArmorImmuneParticle,
    ArmorImmuneQuantum,

    ArmorDeflectionKinetic,
    ArmorDeflectionEnergy,
    ArmorDeflectionExplosive,
    ArmorDeflectionParticle,
    ArmorDeflectionQuantum,
    ArmorDeflectionAll,
    _ArmorEnd = 4000,
    
    /// <summary>
    /// Skill ids nest three sub-bands, each 100 wide, inside 10000 to 11000. In each sub-band the
    /// last digit is 1 for all skills, and for damage through attack effect it is one more than the
    /// SkillCategory value. For example, Support is 2 and SkillSupportLevelAdd is 10003. The
    /// cooldown sub-band has no attack-effect entry.
    /// </summary>
    _SkillStart=10000,
    _SkillLevelUpStart = 10000,
    SkillLevelAdd=10001,
    SkillDamageLevelAdd = 10002,
    SkillSupportLevelAdd = 10003,
    SkillModifyLevelAdd=10004,
    SkillAttackEffectLevelAdd=10005,
    _SkillLevelUpEnd = 10100,
    _SkillCDReduceStart = 10100,
    SkillCooldownReducePercent=10101,
    SkillDamageCooldownReducePercent = 10102,
    SkillSupportCooldownReducePercent = 10103,
    SkillModifyCooldownReducePercent = 10104,
    _SkillCDReduceEnd = 10200,
    _SkillAttrAddStart = 10200,
    SkillAttrAddPercent=10201,
    SkillDamageAttrAddPercent = 10202,
    SkillSupportAttrAddPercent = 10203,
    SkillModifyAttrAddPercent = 10204,
    SkillAttackEffectAttrAddPercent = 10205,
    _SkillAttrAddEnd = 10300,
    _SkillEnd=11000,

    /// <summary>
    /// The common band has no End marker. CommonUnitSP1 to SP5 take the values 11002 to 11006.
    /// </summary>
    _CommonStart=11000,
    CommonLevelAdd =11001,
    CommonUnitSP1=11002,
    CommonUnitSP2,
    CommonUnitSP3,
    CommonUnitSP4,
    CommonUnitSP5,

    /// <summary>
    /// Sp_FireAdd to Sp_GreenAdd, both included, are the stat-point characteristics; a member's
    /// distance from Sp_FireAdd is its stat index.
    /// </summary>
    Sp_FireAdd = 11007,
    Sp_GreenAdd,

    /// <summary>
    /// The same band limits in the spelling the range tests use (CharAppliable, CharInfoBlock,
    /// CharacteristicsList). Each one equals a marker above, so a test such as
    /// c &gt; Weapon_Normal_Begin &amp;&amp; c &lt; Weapon_Normal_End selects exactly the members of that
    /// band. The common band counts as physical: it applies to every part.
    /// </summary>
    MainFrameMin = _MainFrameStart,
    MainFrameMax = _MainFrameEnd,
    WeaponMin = _WeaponStart,
    GlobalWeaponMax = _WeaponCommonEnd,
    WeaponMax = _WeaponEnd,
    ShieldGenMin = _ShieldStart,
    ShieldGenMax = _ShieldEnd,
    ArmorMin = _ArmorStart,
    ArmorMax = _ArmorEnd,
    SkillMin = _SkillStart,
    SkillMax = _SkillEnd,

    Weapon_AttackAdd_End = _WeaponCommonEnd,
    Weapon_HeavyAttackAdd_End = _WeaponHeavyEnd,
    Weapon_LightAttackAdd_End = _WeaponLightEnd,
    Weapon_Normal_Begin = _WeaponNormalStart,
    Weapon_Normal_End = _WeaponNormalEnd,
    Weapon_DPCorCooldown_Begin = _WeaponCooldownStart,
    Weapon_DPCorCooldown_End = _WeaponCooldownEnd,
    Weapon_DPC_Begin = _WeaponDurationStart,
    Weapon_DPC_End = _WeaponDurationEnd,
    Weapon_SpecifiedAttackModeDesc_Begin = _WeaponAttackModeStart,
    Weapon_SpecifiedAttackModeDesc_End = _WeaponAttackModeEnd,

    Skill_CharType_Begin = _SkillStart,
    Skill_LevelAdd_Begin = _SkillLevelUpStart,
    Skill_LevelAdd_End = _SkillLevelUpEnd,
    Skill_CooldownReducePercent_Begin = _SkillCDReduceStart,
    Skill_CooldownReducePercent_End = _SkillCDReduceEnd,
    Skill_AttrGainPercent_Begin = _SkillAttrAddStart,
    Skill_AttrGainPercent_End = _SkillAttrAddEnd,
    Physical_CharType_Begin = _CommonStart,
}

public enum CharValueType
{
    Int,
    Float,
}
public enum CommunicationMode
{
    RTRequest,
    ANRequest,
    Notice,
}
public enum ConnectionType
{
    /// <summary>
    /// 接通就可移动
    /// </summary>
    Connection,
    /// <summary>
    /// 结算整个已接通的连通性
    /// </summary>
    ModifyNode,
}
public enum DamageMode
{
    // 普通攻击  Damage= (Att - Def)*k  ， k,∈[0,1] 
    Normal,
    // DPC攻击 Damage= Def/(Def+k1*Att + k2)+ k3*Att ，k,∈[0,1]
    DPC,
    Simple = Normal,// 未指定时按普通攻击计算
}



//位标记 可组合
public enum DamageType
{
    /// <summary>
    /// Bit 0 is never used. The first flag is 1 &lt;&lt; 1, which is 2, and Real is 1 &lt;&lt; 14,
    /// which is 16384.
    /// </summary>
    Normal = 0,// 普通防护
    /// <summary>
    /// The eight Anti flags follow DefenceType order, so DefenceType value d lines up with bit 1
    /// &lt;&lt; (d + 1). For example, Shield is 6 and AntiShield is 1 &lt;&lt; 7.
    /// </summary>
    AntiMini = 1 << 1,// 是否对小类型有效
    AntiLight = 1 << 2,// 是否对轻类型有效
    AntiMiddle = 1 << 3,// 是否对中类型有效
    AntiHeavy = 1 << 4,// 是否对重类型有效
    AntiSuper = 1 << 5,// 是否对超重类型有效
    AntiBuilding = 1 << 6,// 是否对建筑类有效
    AntiShield = 1 << 7,// 是否对防护网有效
    AntiArmor = 1 << 8,// 是否对装甲类有效

    /// <summary>
    /// Flags are combined with bitwise OR. For example, Kinetic | AntiShield is 512 + 128 = 640.
    /// The enum has no Flags attribute, so ToString on such a combination returns the number rather
    /// than the member names.
    /// </summary>
    Kinetic = 1 << 9,// 动能伤害
    Energy = 1 << 10,// 能量伤害
    Explosive = 1 << 11,// 爆炸伤害
    Particle = 1 << 12,// 微粒伤害
    Quantum = 1 << 13,// 量子伤害

    Real = 1 << 14,// 真实伤害

    None = Normal,// 无标记
}
public enum DataType
{
    Server,// 相信服务器数据
    Sync,// 同步用户数据
    HalfSync,// 半同步数据（双向同步，更新后再回填）
    Local,// 本地数据
}
/// <summary>
/// Mini to Armor are the eight kinds that weapons' anti values, the Anti damage flags and the
/// player's defence-type characteristics are indexed by, so they keep the numbers 0 to 7; Fort and
/// Damaged come after them.
/// </summary>
public enum DefenceType
{
    Mini,
    Light,
    Middle,
    Heavy,
    Super,
    Building,
    Shield,
    Armor,
    Fort,
    Damaged,
}

public struct DialogItem
{
    public string portrait;
    public string name;
    public string msg;
    public string color;
    public string type;
}

public enum DodagResult
{
    Succ,
    Already,
    NoResultNow,
}



public enum FleetUnitFilter
{
    Light,//轻型
    Middle,//中型
    Heavy,//重型
    SkillPoint,//技能点数
    None,
}
public enum GameState
{
    BattleVS,
    BattleCurise,
    Lobby,
    Loading,
    UnitEditor,
    WorldMap,
    MainMenu,
    Lab,
    Sector, // 区域地图
    Battle = BattleVS,
};

public enum LoginErrorType
{
    _None = 0,
    AutoRelogin,//自动重连
    ReturnToFirstMenu,//重开
    FaultForceQuit,//强制界面部分重登录
    Cheat,//封号
}
public enum LoginState
{
    Init,
    NoLogin,
    Logining,
    OK,
    Error,
}


public enum PartGridButtonClickMode
{
    None,
    CallbackFunc,
    MultiSelect,
    Select,
}

public enum PartInfoShowFlag
{
    None = 0,
    /// <summary>
    /// Like DamageType, the flags start at 1 &lt;&lt; 1. Showing the sell and level-up prices
    /// together is 2 | 4 = 6, and None turns everything off.
    /// </summary>
    SellPrice = 1<<1,
    LevelUpPrice = 1<<2,
    InstallState = 1<<3,
    OemUpgrade = 1<<4,
    Sell = SellPrice,
    LevelUp = LevelUpPrice,
    BatteryInstallState = InstallState,
    Full = SellPrice | LevelUpPrice | InstallState | OemUpgrade,
}

public enum PartType
{
    MainFrame,
    Weapon,
    ShieldGen,
    Armor,
    Module,
    Extend,
    SimpleUnit,
    Error,
    Base = MainFrame,// 机械体的主体零件, 即MainFrame
    Body = MainFrame,
}

public enum PartSub
{
    _Error,//0
    MainFrame,//1
    WeaponHeavy,
    WeaponLight,
    ModuleSkill,//4
    ShieldGen,//5
    ArmorLeft,
    ArmorRight,
    ArmorBack,
    ModuleNormal,
    /// <summary>
    /// __Count is 10, the number of members declared before it, with _Error counted.
    /// </summary>
    __Count,
}

public enum PartRType
{
    /// <summary>
    /// Members with the same name have different values than in PartSub. WeaponHeavy is 0 here but
    /// 2 there, so a plain cast between the two enums gives the wrong kind.
    /// </summary>
    WeaponHeavy,//0
    WeaponLight,
    ModuleSkill,
    ShieldGen,
    Armor,//4
    ModuleNormal,//5
    /// <summary>
    /// __Count is 6. A loop from 0 up to but not including __Count covers the six slot kinds and
    /// never reaches _MainFrame (7) or _Error (8).
    /// </summary>
    __Count,//6
    _MainFrame,
    _Error,
}
public enum QuestType
{
    MissionFirstPass = 0, //mission, 通关新的关卡
    PlayerBaseLevel = 1,//basieinfo, 玩家提升到x等级
    Mission3Star = 2,//mission, 三星通关

    AnyBattleLoot = 3,//战斗, 掠夺xx累计有xx建筑物
    MissionBattleLoot = 4,//mission, 掠夺xx累计有xx建筑物
    MissionBattleWin = 5,//战斗, 通关n关

    AnyBattleWin = 6,//战斗, 战斗胜利多少次(任意战斗)
    AnyMissionBattleWin = 7,//战斗, 战斗胜利多少次(1任意关卡)
    PirateBattleWin = 8,//战斗, 战斗胜利多少次(3海盗的)
    EndlessBattleWin = 9,//战斗, 战斗胜利多少次(2第几关无尽模式)

    ShopPurchase = 10,//shop, 商店购买X次
    AccountUse = 11,//用账户货币x次
    FuelUse = 12,//商店替换货币使用
    
    PlayerItemUse = 13,//使用玩家物品
    PlayerItemGet = 14,//获得玩家物品
    DriverCreate = 15,//生成军官
    Mission = MissionFirstPass,//mission, 通关关卡
}

public enum QuestCategory
{
    Normal,
    Daily,
};

public enum RewardClazz
{
    Account, 
    Blueprint, 
    PlayerItem, 
    PlayerBaseExp,
    TopUpPoint,
    Part,
    Driver,
    /// <summary>
    /// The value 99 is well apart from the real classes 0 to 6, so new classes can be added after
    /// Driver without changing the error value.
    /// </summary>
    _Error = 99,
}

public enum RewardPartMode
{
    Random,
    Special,
    Data,
    _Error = 99,
}
public enum RspState
{
    RspSucc,
    RspFail,
    Waiting,
    Error,
    NoStart,// 没有开始状态
}

public enum ShopCostType
{
    Game,
    IAP,
    VideoReward,
    GameCoin = Game,
    GameResource = Game,
}

public enum SkillCategory
{
    None,
    Damage, // 伤害
    Support,// 增益
    Modify,//变身
    AttackEffect,//攻击特效
    Null = None,
}
public enum SkillMode
{
    Active,
    TriggerCast,
    Passive,
    Special,
    ToggleCast,// 开关施放: 再次施放即关闭
}
public enum SkillState
{
    Casting,// 正在施放
    Cooldown,// 冷却
    Ready,// 就绪状态
    Cooling = Cooldown,
}

public enum SkillTargetType
{
    SingleEnemy,// 单体的敌人,
    Circle, // 圆形
    Position,// 某个方向/位置
    Direciton,
    Self,// 对自己, 无需指定,
    None,//无目标(原地起算)
};
public enum SlotLayer
{
    Weapon,
    Module,
    ModuleSkill,
    Defence,
    None,//无层限制的模块
    Hull,// 机体主体
    Offence = Weapon,
    Basic = None,
}

public enum SlotShowPosition
{
    Left,
    Right,
    TopLeft,
    TopRight,
    Bottom,
    Inside,
}

public enum SlotSide
{
    Left,
    Right,
    Auto,
}

public enum SlotType
{
    Normal,
    Reserved,
}

public enum StatGainType
{
    Attack = 0,  // Base
    AttackKinetic = 1,//动能伤害
    AttackEnergy = 2,//能量伤害
    AttackExplosive = 3,//爆炸伤害
    AttackParticle = 4,//微粒伤害
    AttackQuantum = 5,//量子伤害
    ShieldHp = 6,  //  Enhance
    ShieldDefence = 7,//  Enhance
    Hp = 8,  //   Format
    Defence = 9,  //   Format
    PowerSupply = 10,//   Format
    MoveSpeed = 11,//   Format
    ArmorHp = 12,//   Format
    Armor = 13,//   Format
    SkillAttr = 14,// 技能属性
    AllAttack = Attack,// 所有类型的伤害
}

public enum Style
{
    Human,
    Alien,
}

public enum TaskType
{
    Daily = 0,
    Star = 1,
    Achievement = 2,
    Welfare = 3,
}

public enum ToDoTipsType
{
    /// <summary>
    /// _NoInit is 0, so a field left at its default starts in the not-initialised state. Real tip
    /// kinds begin at None, which is 1.
    /// </summary>
    _NoInit = 0,//是还没初始化，但凡-1的都是需要红点显示的
    None = 1,//无
    Normal = 2,//蓝色的
    New = 3,//newfeture，提示可以第一次解锁没点击过的新东西
    Shop = 4,//商店。计时的提示，比如gatcha，steam，会员，订阅制。
    Warn = 5,//警告，上面都不能通过调用接口的方式实现的的。
}

public struct TutorialItem
{
    public string pictureName;
    public string text;
    public string title;
    public string align;
}
public enum UnitClass
{
    None,
    Simple,
    Custom,
    Prefab,
    Empty,
    BaseZero,
}

public enum MoveType
{
    Heavy, 
    Middle,
    Light,
    Mini,
    Fixed,//不同于飞机的noblock
    Special,
    Super,
    NoBlock,//不同与飞船的fiexd
    Assemble,
    SimpleBossNoTurn,
    SimpleBossFlagTurn,
}

/// <summary>
/// Ids are explicit and run without gaps from 0 to 23. Each ad format has a block of four events,
/// and rewarded video adds two more: a reward event (18) and a show-failure event (19).
/// </summary>
public enum CibaAnalyticsServerInterface
{
    Event_LevelStart = 0,
    Event_LevelFinish = 1,
    Event_LevelFail = 2,
    Event_PurchaseRequest = 3,
    Event_PurchaseSuccess = 4,
    Event_PurchaseFail = 5,
    Event_Ads_Banner_Request = 6,
    Event_Ads_Banner_Show = 7,
    Event_Ads_Banner_Click = 8,
    Event_Ads_Banner_LoadFail = 9,
    Event_Ads_Interstitial_Request = 10,
    Event_Ads_Interstitial_Show = 11,
    Event_Ads_Interstitial_Click = 12,
    Event_Ads_Interstitial_LoadFail = 13,
    Event_Ads_RewardedVideo_Request = 14,
    Event_Ads_RewardedVideo_Show = 15,
    Event_Ads_RewardedVideo_Click = 16,
    Event_Ads_RewardedVideo_LoadFail = 17,
    Event_Ads_RewardedVideo_VideoReward = 18,
    Event_Ads_RewardedVideo_ShowFail = 19,
    Event_Item_Use = 20,
    Statistic_AdsShow = 21,
    Statistic_LevelPlay = 22,
    Statistic_UserInfo = 23,
}
/// <summary>
/// Ad event handlers identify their source by name and index. The AdsCallback forms below drop both
/// and carry only the result.
/// </summary>
public delegate void AdsEvent_VideoReward(string name, int index,string type, int amount);
public delegate void AdsEvent_Click(string name, int index);
public delegate void AdsEvent_LoadFail(string name, int index, string msg);
public delegate void AdsEvent_Loaded(string name, int index);
public delegate void AdsEvent_PlayFail(string name, int index, string msg);
public delegate void AdsEvent_Show(string name, int index);

public delegate void AdsCallback_LoadFail(string msg);   // 不必填充为NULL
public delegate void AdsCallback_VideoReward(string type, int amount);  // 不必填充为NULL

public enum AmountStringFormat
{
	No,
	PrefixInlineIcon,
	PostfixName,
	TextFormatName,
}

public enum AmountClazz
{
	Account,
	Blueprint,
	PlayerItem,
	ResourceOrCurrency = Account,
}

public enum AnimType
{
	OneTime,
	Loop,
	Once = OneTime,
}

/// <summary>
/// Normal (0) and DPC (1) have the same values as in DamageMode, and Cooldown is added as 2.
/// AttackModeDesc splits Normal into Fast, Normal and Slow, so its numbers differ; for example, DPC
/// is 3 there.
/// </summary>
public enum AttackMode
{
	Normal,
	DPC,
	Cooldown,
}
public enum AttackModeDesc
{
	Fast,
	Normal,
	Slow,
	DPC,
	Cooldown
}

public enum AuraAreaType
{
	Channel,
	All,
	Radius
}

public enum BackgroundLayer
{
    BL0 = 0,
    BL1 = 1,
    BL2 = 2,
    BL3 = 3
}
/// <summary>
/// The values are sequential, not single bits. FadeBreath is 3, which equals FadeDown | FadeUp
/// numerically, so effects cannot be combined as flags.
/// </summary>
public enum BgEffect
{
	Null = 0x0000,
	FadeDown = 0x0001,
	FadeUp= 0x0002,
	FadeBreath= 0x0003,
	MoveShock=0x0004,
}
public enum BuffType
{
	Buf,
	Debuf,
}
public enum TransparentRamp
{
	None,
	BecomeOpaque,
	BecomeTransparent,
	BecomeTransparentHalf,
}
public enum RTEffectType
{
	Outterline,
	Glow,
}

/// <summary>
/// Ordered from small to big: code tests sizes with &gt;= and &lt;=. The first four line up with
/// DefenceType's Mini to Heavy, so a simple unit's size can be cast from its defence type. M is
/// the old name of Middle.
/// </summary>
public enum UnitSize
{
    Mini,
    Small,
    Middle,
    Large,
    VeryLarge,
    Huge,
    M = Middle,
}

/// <summary>
/// Borning is None: a unit that Init or Reinit puts into Borning becomes Valid when Valid() is
/// called on its first frame in play.
/// </summary>
public enum UnitState
{
    None,// 刚创建
    Borning = None,// 出生中(尚未进入战场)
    Valid,// 有效
    Dying,// 死亡中
    Free,// 已回收
}

public enum UnitRarity
{
    Normal,
    Radiant,
    Elite,
    _All,
}

/// <summary>
/// Defence kinds beyond DefenceType's. Stealth takes the next number after DefenceType.Damaged, so
/// a unit's DefenceType compared as this type is never taken for stealth by mistake.
/// </summary>
public enum UnitDefenceType
{
    Stealth = (int)DefenceType.Damaged + 1,
}

/// <summary>
/// Index into Unit.summaryAttr; MaxSummaryAttrKey is the array's length.
/// </summary>
public enum AttrKey
{
    Attack,// 每秒伤害
    ProfitAttackShow,// 单发伤害
    Armor,
    ArmorHp,
    ArmorRps,
    Shield,
    ShieldRps,
    ShieldHpRecoveryShow,
    HpShow,
    Defence,
    MoveSpeed,
    PowerSupply,
    MaxSummaryAttrKey,
}

/// <summary>
/// The summary attributes a skill's attribute can gain from (InfoSkill); same numbers as AttrKey.
/// </summary>
public enum UnitSummaryAttrType
{
    Attack = (int)AttrKey.Attack,
    ProfitAttackShow = (int)AttrKey.ProfitAttackShow,
    Armor = (int)AttrKey.Armor,
    ArmorHp = (int)AttrKey.ArmorHp,
    ArmorRps = (int)AttrKey.ArmorRps,
    Shield = (int)AttrKey.Shield,
    ShieldRps = (int)AttrKey.ShieldRps,
    ShieldHpRecoveryShow = (int)AttrKey.ShieldHpRecoveryShow,
    HpShow = (int)AttrKey.HpShow,
    Defence = (int)AttrKey.Defence,
    MoveSpeed = (int)AttrKey.MoveSpeed,
    PowerSupply = (int)AttrKey.PowerSupply,
}

/// <summary>
/// Old names of some AttrKey entries, as the unit info panel reads them.
/// </summary>
public enum AttrId
{
    AttCoeff_ePSDPS = (int)AttrKey.Attack,
    DPH = (int)AttrKey.ProfitAttackShow,
    amr_fPSArmor = (int)AttrKey.Armor,
    ArmorHP = (int)AttrKey.ArmorHp,
}

/// <summary>
/// Root element names of the unit definition files.
/// </summary>
public enum ObjectType
{
    SimpleUnit,
}

/// <summary>
/// Commands of the combat AI (VSUnitAI) that summoning code pushes; VSUnitAI takes them as int.
/// </summary>
public static class CombatUnitCmdType
{
    public const int IDLE = VSUnitAI.Hold;// 原地待命, 没有命令时的默认
}

public enum DriverQuality
{
    Red = 5,// 驾驶员最高品质, 显示为传说品质的颜色
}

public enum EquipQuality
{
    NORMAL_GRAD = PartQuality.Peerless4,// 普通品级的最高品质, 之上为特殊品质
}

public enum InstallPos
{
    NOT_USE = 0,// 未安装
}

/// <summary>
/// InfoFaction.defaultPartLooks values; 0 is the basic look with no sprite suffix.
/// </summary>
public static class FactionPartLooks
{
    public const int Basic = 0;
}
