/// <summary>
/// Battle and world-map vocabulary of the VS game: game and cruise modes, battle items, dialog
/// triggers, talent techs, unit positions for the computer player, sound ids, and the notify
/// delegates of battle items and base skills. Most of these are stored and sent by name (XML
/// attributes, server JSON, PlayerPrefs), so their names must stay as they are; where a number
/// matters it is said beside the type.
/// </summary>
using UnityEngine;

public enum VSGameMode
{
    _None,
    Mission,// 关卡
    Endless,// 无尽模式
    Pirate,// 海盗
    Cruise,// 巡航
}

/// <summary>
/// In cruise battles the mode is kept in VSBattle.diffcult as its number, so the values are fixed.
/// </summary>
public enum VSCruiseMode
{
    _None = 0,
    Guerrilla = 1,// 游击
    Normal = 2,
    Boss = 3,
    PVP = 4,
}

public enum VSPirateMode
{
    None,
    Leave,// 海盗已离开
    Tower,// 海盗塔
    MyTower,// 自己占领的塔
    Merchant,// 商船
    MyMerchant,// 自己的商船
}

public enum VSCruisePVPType
{
    _Error,
}

public enum VSItemType
{
    None,
    Money,
    Bill,
    ProductPoint,
    BuildPoint,
    SkillPoint,
    Bomb,
    Missiles,
    DoubleReward,
    FastFightToken,
    Part,
    PartComponent,
    PartDesign,
    Blueprint,
    HQPart,
    HQBlueprint,
}

public delegate void VSItemDropNotify(Vector3 worldPosition);
public delegate void VSItemGetNotify(VSItemType type);
public delegate void VSBaseSkillCastNotifyDelegate(BaseSkill skill);

public enum VSDialogCondition
{
    MainMenuFirst,
    WorldMapFirst,
    WorldMapMissionEnter,
    WorldMapMissionUnlock,
    WorldMapMissionPass,
    WorldMapPirateAppear,
    Battle,
    BattleBossIn,
    BattleWin,
    BattleTutorial,
    BattleTutorialSkill,
    BattleTutorialSkillUnit,
    BattleTutorialItemStart,
    BattleTutorialItem,
    BattleTutorialOver,
    EndlessStart,
}

public enum VSTalentTechType
{
    CommonBuildPointInit,
    CommonBuildPointRecoverAdd,
    CommonSkillPointRecoverAdd,
    CommonTurretGetSkillPoint,
    CommonAntiDamageAdd,
    CommonReinforceLight,
    CommonReinforceMiddle,
    CommonReinforceHeavy,
    LightAttackAdd,
    LightHpAdd,
    LightDodgeAdd,
    LightSpeedAdd,
    MiddleAttackAdd,
    MiddleHpAdd,
    MiddleDefencePenAdd,
    MiddleCritAdd,
    HeavyAttackAdd,
    HeavyHpAdd,
    HeavyShield,
    HeavyShieldHpAdd,
    HeavyShieldDefenceAdd,
    BulidAttackAdd,
}

public enum VSTalentTechFuncTarget
{
    DefenceType,// 按防御类型
    NameMatch,// 按单位名
}

/// <summary>
/// The tech tree's branches, as the tech names group them. A tech's front condition
/// "Classify" + name counts the points spent in that branch.
/// </summary>
public enum VSTalentTechClassify
{
    Common,
    Light,
    Middle,
    Heavy,
}

/// <summary>
/// The computer player keeps one unit list per position, indexed by this number, so None stays 0
/// and the count stays six.
/// </summary>
public enum VSUnitPosition
{
    None,
    Main,// 主破甲，在前线
    Tank,// 前线
    Carry,// 副破甲但是不在前线
    Support,
    Speed,
}

/// <summary>
/// Sound ids in the order the Lua binding lists them. The clip manager loads one clip per name
/// from Audio/Game; __Count is the number of ids.
/// </summary>
public enum VSAudio
{
    None,
    FireNormal,
    FireFlash,
    FireIon,
    FireLance,
    EffectAOE,
    EffectHit,
    EffectHitLarge,
    EffectExplode,
    EffectFortress,
    UIUnitAdd,
    UIGetItem,
    UILoading,
    UIMenuSwitch,
    UIButtonClick,
    UIButtonClickHouse,
    UIButtonClickMechanical,
    UIButtonClickPlant,
    UIButtonEnterChapter,
    UIButtonEnterEndless,
    UIButtonSwitchChapter,
    UIError,
    SkillCast,
    UILevelUp,
    UIUnlock,
    UIUnitUse,
    UIChestRoll,
    UIChestOpen,
    UIChestGet,
    UIDriverCreate,
    UIDriverInstall,
    UIDriverUninstall,
    UIPartInstall,
    UISell,
    UICancel,
    __Count,
}
