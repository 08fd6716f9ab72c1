/*
 * The result codes of the requests and their messages: 0 is success, the positive codes come from
 * the server, the negative ones are the client's own (GameClient, CibaNetworkTime, the requests).
 */
using System.Collections.Generic;

public static class RspCode
{
	/// <summary>
	/// Zero is the only success code, and CibaRequest compares each reply's code with it.
	/// </summary>
	public const int Succ = 0;
	// 服务器
	public const int ServerError = 1;
	public const int VersionError = 2;
	public const int TokenInvalid = 3;
	public const int FaultForceQuit = 9;
	public const int UserNotFound = 101;
	public const int UserPasswordError = 102;
	public const int UserExists = 103;
	public const int CruiseNoPVPEnemy = 201;
	// 客户端
	public const int RspTimeout = -3;
	public const int ReqNotSent = -4;
	public const int Disconnected = -5;
	public const int ClientDataCheckError = -6;
	public const int RspDataParseError = -7;
	public const int ClientTimeChanged = -8;
	public const int DataLoadError = -9;
	public const int DataLogicError = -10;
	public const int GameLogicError = -11;
	public const int Cheat = -12;

	/// <summary>
	/// Each code has one message. The keys must stay distinct, because a duplicate key in this
	/// initializer throws when the class is first used.
	/// </summary>
	private static Dictionary<int, string> _msgs = new Dictionary<int, string>()
	{
		{ Succ, "成功" },
		{ ServerError, "伺服器錯誤" },
		{ VersionError, "遊戲版本過舊，請更新" },
		{ TokenInvalid, "登入已過期，請重新登入" },
		{ FaultForceQuit, "伺服器已結束遊戲" },
		{ UserNotFound, "帳號不存在" },
		{ UserPasswordError, "密碼錯誤" },
		{ UserExists, "此手機號碼或電子郵件已註冊" },
		{ CruiseNoPVPEnemy, "找不到敵方艦隊" },
		{ RspTimeout, "伺服器沒有回應" },
		{ ReqNotSent, "連線中斷，請求未送出" },
		{ Disconnected, "連線中斷" },
		{ ClientDataCheckError, "用戶端資料檢查失敗" },
		{ RspDataParseError, "無法讀取伺服器的回應" },
		{ ClientTimeChanged, "裝置時間已被更改" },
		{ DataLoadError, "遊戲資料載入失敗" },
		{ DataLogicError, "遊戲資料與伺服器不符" },
		{ GameLogicError, "遊戲邏輯錯誤" },
		{ Cheat, "偵測到作弊" },
	};

	/// <summary>
	/// A code that is not listed falls back to a generic text followed by the number, so 404 gives
	/// that text plus 404. CibaANRequestManager adds the api name after it.
	/// </summary>
	public static string GetMsg(int code)
	{
		string msg;
		if (_msgs.TryGetValue(code, out msg))
		{
			return msg;
		}
		return "錯誤 " + code;
	}

	// 账号错误: 本地的账号不再可用
	public static bool IsUserError(int code)
	{
		// Only these two codes count. TokenInvalid is not one of them, so an expired login does
		// not mark the account as unusable.
		return code == UserNotFound || code == UserPasswordError;
	}
}
