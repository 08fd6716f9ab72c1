/*
 * The result codes of the requests and their messages: 0 is success, the positive codes come from
 * the server, the negative ones are the client's own (GameClient, CibaNetworkTime, the requests).
 */
using System.Collections.Generic;

public static class RspCode
{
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

	private static Dictionary<int, string> _msgs = new Dictionary<int, string>()
	{
		{ Succ, "OK" },
		{ ServerError, "Server error" },
		{ VersionError, "The game version is not supported, please update" },
		{ TokenInvalid, "The session has expired, please log in again" },
		{ FaultForceQuit, "The server closed the game" },
		{ UserNotFound, "The account does not exist" },
		{ UserPasswordError, "Wrong password" },
		{ UserExists, "The phone number or e-mail is already registered" },
		{ CruiseNoPVPEnemy, "No enemy fleet found" },
		{ RspTimeout, "The server did not answer" },
		{ ReqNotSent, "The request was not sent: connection lost" },
		{ Disconnected, "Connection lost" },
		{ ClientDataCheckError, "Client data check failed" },
		{ RspDataParseError, "The server's answer could not be read" },
		{ ClientTimeChanged, "The device time has been changed" },
		{ DataLoadError, "Loading the game data failed" },
		{ DataLogicError, "The game data does not match the server's" },
		{ GameLogicError, "Game logic error" },
		{ Cheat, "Cheating detected" },
	};

	public static string GetMsg(int code)
	{
		string msg;
		if (_msgs.TryGetValue(code, out msg))
		{
			return msg;
		}
		return "Error " + code;
	}

	// 账号错误: 本地的账号不再可用
	public static bool IsUserError(int code)
	{
		return code == UserNotFound || code == UserPasswordError;
	}
}
