/*
 * Declares the contract for an amount that can be checked against a balance, charged or credited.
 * It also holds shared enums and delegates for player kinds, pathfinding logging, unit control
 * events, graph callbacks and mission objectives. CheckBalance comes in a plain form and a ref
 * form that also returns the failure text, with its arguments separated by §. AS_Cost and AS_Add
 * both read a request JSONObject; AS_Cost reports its outcome as a bool, while AS_Add returns
 * nothing.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 账户扣钱类接口定义
/// </summary>
public interface IAmountChange
{
	/// <summary>
	/// 检查是否足够扣除
	/// </summary>
	/// <returns></returns>
	bool CheckBalance();

	/// <summary>
	/// 检查是否足够扣除
	/// </summary>
	/// <param name="errMsg">错误提示，以及提示使用的参数，参数以§隔开</param>
	/// <returns></returns>
	bool CheckBalance(ref string errMsg);

	/// <summary>
	/// 返回信息表示的字符串
	/// </summary>
	/// <returns></returns>
	string ToString(CibaAmount.Format amountFormat = CibaAmount.Format.OneDivCurrency, string separator = " ", bool errorCheck = true, bool costAndBalanceFormat=false, AmountStringFormat strFormat=AmountStringFormat.PrefixInlineIcon);

	/// <summary>
	/// 减去请求中所定义的信息
	/// </summary>
	/// <param name="req"></param>
	/// <returns></returns>
	bool AS_Cost(JSONObject req);
	/// <summary>
	/// 加上请求中所定义的信息
	/// </summary>
	/// <param name="req"></param>
	/// <returns></returns>
	void AS_Add(JSONObject req);
}

#region AnalyticsStatsEnum
/// <summary>
/// MainUser is 0, so a field left at its default reads as the main user.
/// </summary>
public enum PlayerType
{
	MainUser,
	Computer,
	RealPlayer,
	SimPlayer,
	Player = MainUser,
	Human = MainUser,
}

/// <summary>
/// Numeric order does not follow the amount of logging. Heavy is 2, but InGame is 3 and OnlyErrors
/// is 4, so compare members for equality rather than with greater-than or less-than.
/// </summary>
public enum PathLog
{
	/// <summary>
	/// No logging at all. Useful in production.
	/// </summary>
	None,

	/// <summary>
	/// Normal logging. Multiline logging is used by default.
	/// Will log info about when paths are completed, average number of nodes searched per frame. A system for warning about iffy settings is also included
	/// </summary>
	Normal,

	/// <summary>
	/// Will log additional things, such as the area to be scanned by graphs, when graphs completed scanning, how long the Pathfinding.Path.Claim function took to execute, and similar peformance related things
	/// </summary>
	Heavy,

	/// <summary>
	/// Only logs the log messages from scripts. 
	/// Typically you only log these things in the unity console. They are not necessarily written to disk even if PathLog.OnlyErrors or PathLog.Heavy is used.
	/// </summary>
	InGame,

	/// <summary>Only logs messages about paths resulting in errors. Good for debugging why a path is not found.</summary>
	OnlyErrors
}
#endregion

#region Play Mode
public delegate void UnitFaceToDelegate(Vector3 dir);
public delegate void UnitFireDelegate(FireControl mode);
public delegate void UnitMoveDelegate(MoveControl mode);
public delegate void UnitMoveToDelegate(Vector3 destPos);
public delegate void UnitAimTargetDelegate(Unit target);
public delegate void UnitAimToDelegate(Vector3 dir);
public delegate void UnitDieDelegate(Unit unit);
public delegate void OnBuffChange();
public delegate void OnMerchantEvent();
public delegate void OnTowerBaseEvent();
#endregion

#region Events
public delegate void OnGraphDelegate(Pathfinding.NavGraph graph);
public delegate void NodeDelegate(Pathfinding.GraphNode node);
public delegate void OnScanStatus(Pathfinding.Progress progress);
public delegate void OnScanDelegate(AstarPath script);
public delegate void OnPathDelegate(Pathfinding.Path p);
/// <summary>
/// Unlike the other path callbacks, this one returns a point array, built from the path and the
/// current position.
/// </summary>
public delegate Vector3[] GetNextTargetDelegate(Pathfinding.Path p, Vector3 currentPosition);
#endregion

#region 管卡类型
/// <summary>
/// These numbers are separate from MissionQuestType. DestroyBase is 0 in both, but WinInTime is 1
/// here and 3 there, and PlayerShipDead is 2 here and 14 there, so values must not be cast between
/// the two.
/// </summary>
public enum MissionLoseQuestType
{

    DestroyBase, //摧毁敌方的主基地
    WinInTime, //限时数字秒以内摧毁敌方的主基地
    PlayerShipDead, //我军无畏必须保证存活
    PlayerTowerDead,//我军无堡垒
    PlayerMerchantDead,//我军无运输船

    EnemyMerchantDead,//敌方无运输船

}
public enum MissionQuestType
{
    /// <summary>
    /// DestroyBase fixes the first value at 0, and the rest count up to PlayerShipDead at 14.
    /// </summary>
    DestroyBase = 0, //摧毁敌方的主基地
    TurretLive, //使自己的炮塔数字N个不被击毁
    TurretNoDamaged, //良好的防守使自身的炮塔N个不被摧毁
    WinInTime, //限时数字秒以内摧毁敌方的主基地
    MerchantDead, //不能被击毁
    MerchantPass,//安全到达安全区域
    MerchantNoPass,//未成功到达安全区域
    MerchantAttack,//进攻敌方堡垒数字x
    FiveMinutesLive, //存活超过5分钟
    TowerLive,//保证堡垒的生存
    EnemyBossKill,//敌方无畏
    EnemyTowerKill,//敌方堡垒
    EnemyTurretKill,//敌方无终端机
    EnemyShipDead,//敌方无畏
    PlayerShipDead, //我军无畏
}
#endregion

#region 技能内模型枚举
public enum ModuleType
{
    Normal,
    Skill
};
#endregion
