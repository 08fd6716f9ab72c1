/*
 * Holds the local account; only id and password are written to the User XML file, the other fields
 * come from server responses. UserAPI builds the guest, register, sign-in, login and logout
 * messages, each request carrying the device id and an auth value from _MakeAuth. Success
 * callbacks call the matching Rsp_ method on GameClient.dataUser, which updates fields and, except
 * for Rsp_Login, saves the file. NewGuest exists both as an immediate real-time request and as a
 * CibaRequestTask; login exists only as a task.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[XmlRoot("User")]
public class DataUser
{
	public const string filename = "User";
	
	/// <summary>
	/// Only Id and Password are XML elements; every other field is XmlIgnore, so after Load it
	/// stays empty until a response fills it.
	/// </summary>
	[XmlElement("Id")]
	public string id = string.Empty;
	[XmlElement("Password")]
	public string password = string.Empty;

	/// <summary>
	/// 正常账户才有的属性
	/// </summary>
	[XmlIgnore]
	public string nickName = string.Empty;
	/// <summary>
	/// 正常账户才有的属性，可以用来登入
	/// </summary>
	[XmlIgnore]
	public string phoneNumber = string.Empty;
	/// <summary>
	/// 正常账户才有的属性，可以用来登入
	/// </summary>
	[XmlIgnore]
	public string email = string.Empty;
	
	/// <summary>
	/// 当前登入会话的token
	/// </summary>
	[XmlIgnore]
	public string token = string.Empty;
	/// <summary>
	/// Rsp_NewGuest sets this false, the register and sign-in responses set it true, and Rsp_Login
	/// takes the server's value.
	/// </summary>
	[XmlIgnore]
	public bool isRegister;
	/// <summary>
	/// 最后登入的时间
	/// </summary>
	[XmlIgnore]
	public DateTime loginTime;
	/// <summary>
	/// 最后在线的时间
	/// </summary>
	[XmlIgnore]
	public DateTime onlineTime;
	/// <summary>
	/// 账户创建的时间
	/// </summary>
	[XmlIgnore]
	public DateTime createTime;
	/// <summary>
	/// 账户注册的时间
	/// </summary>
	[XmlIgnore]
	public DateTime registerTime;

	public void Save()
	{
		CibaXmlFile.SaveData(this, filename);
	}

	/// <summary>
	/// Removes the User file and clears the save slot, but keeps id in memory and the per-user save
	/// folder.
	/// </summary>
	public void SignOutClear()
	{
		CibaXmlFile.Delete(filename);
		CibaSavingFile.SetSaveSlot(string.Empty);
	}

	/// <summary>
	/// Also deletes the save folder named after id, then clears id; the folder path depends on id,
	/// so the clear must come after.
	/// </summary>
	public void DeleteLocalData()
	{
		CibaXmlSavingFile.Delete(filename);
		if(id != string.Empty)
		{
			string src = CibaSavingFile.savePath + "/" + id;
			if(System.IO.Directory.Exists(src))
			{
				System.IO.Directory.Delete(src, true);
			}
		}
		id = string.Empty;
		CibaXmlFile.Delete(filename);
		CibaSavingFile.SetSaveSlot(string.Empty);
	}

	public static DataUser Load()
	{
		// With no file a fresh user with empty id and password is returned.
		if(!CibaXmlFile.Exists(filename))
			return new DataUser();

		return CibaXmlFile.LoadData<DataUser>(filename, true);
	}

	public void Rsp_NewGuest(JSONObject dataRsp)
	{
		id = dataRsp["id"].str;
		isRegister = false;
		// Guests have no password, so it is cleared before saving.
		password = string.Empty;
		Save();
	}

	public void Rsp_NewRegister(JSONObject dataRsp)
	{
		id = dataRsp["id"].str;
		isRegister = true;
		Save();
	}

	/// <summary>
	/// Password and profile were set by UserAPI.Register before sending; this only marks
	/// registration and saves.
	/// </summary>
	public void Rsp_Register(JSONObject dataRsp)
	{
		isRegister = true;
		Save();
	}

	public void Rsp_SignIn(JSONObject dataRsp)
	{
		id = dataRsp["id"].str;
		isRegister = true;
		Save();
	}

	/// <summary>
	/// No Save here, so these fields live only in memory.
	/// </summary>
	public void Rsp_Login(JSONObject dataRsp)
	{
		token = dataRsp["token"].str;
		isRegister = dataRsp["isRegister"].b;
		nickName = dataRsp["nickName"].str;
		phoneNumber = dataRsp["phoneNumber"].str;
		email = dataRsp["email"].str;
		loginTime = CibaDateTime.TimestampToDateTime(dataRsp["loginTimestamp"].str);
		onlineTime = CibaDateTime.TimestampToDateTime(dataRsp["onlineTimestamp"].str);
		createTime = CibaDateTime.TimestampToDateTime(dataRsp["createTimestamp"].str);
		registerTime = CibaDateTime.TimestampToDateTime(dataRsp["registerTimestamp"].str);
		CibaLog.Debug("loginTime=" + loginTime.ToString()
			+ "\nonlineTime=" + onlineTime.ToString()
			+ "\ncreateTime=" + createTime.ToString()
			+ "\nregisterTime=" + registerTime.ToString() + "\n");
		// 每次 login 都重新赋值防止 CibaSavingFile loadAll 失败时 token 依然为 string.empty 导致请求将会非法
		token = dataRsp["token"].str;
	}
}

public static class UserAPI
{
	public static WelveNo.CibaRequest NewGuest()
	{
		// No id exists yet, so the request is built without one.
		JSONObject reqData = GameClient.GenReqJsonWithoutId();
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		reqData.AddField("deviceId", deviceId);
		reqData.AddField("password", string.Empty);
		string hello;
		reqData.AddField("auth", _MakeAuth(deviceId, string.Empty, out hello));
		reqData.AddField("hello", hello);
		reqData.AddField("guestPrefix", CibaLocalization.Get("GuestPrefix"));
		// The real-time request starts at once and is returned so the caller can follow it;
		// success stores the new id through Rsp_NewGuest.
		WelveNo.CibaRTRequest r = GameClient.RTRequestManager.Get(immediatelySend : true);
		r.AddRspSucc(require => GameClient.dataUser.Rsp_NewGuest(require.dataRsp));
		r.Start("user.newGuest", reqData);
		return r;
	}

	/// <summary>
	/// Same payload as NewGuest, but built by a delegate handed to the task rather than now.
	/// </summary>
	public static WelveNo.CibaRequestTask NewGuset_Task()
	{
		return new WelveNo.CibaRequestTask(
			"user.newGuest",
			() => {
				JSONObject reqData = GameClient.GenReqJsonWithoutId();
				string deviceId = SystemInfo.deviceUniqueIdentifier;
				reqData.AddField("deviceId", deviceId);
				reqData.AddField("password", string.Empty);
				string hello;
				reqData.AddField("auth", _MakeAuth(deviceId, string.Empty, out hello));
				reqData.AddField("hello", hello);
				reqData.AddField("guestPrefix", CibaLocalization.Get("GuestPrefix"));
				return reqData;
			},
			require => GameClient.dataUser.Rsp_NewGuest(require.dataRsp)
		);
	}

	public static WelveNo.CibaRequest NewRegister(string nickName, string phoneNumber, string email, string password)
	{
		JSONObject reqData = GameClient.GenReqJsonWithoutId();
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		reqData.AddField("deviceId", deviceId);
		reqData.AddField("nickName", nickName);
		reqData.AddField("phoneNumber", phoneNumber);
		reqData.AddField("email", email);
		reqData.AddField("password", password);
		string hello;
		reqData.AddField("auth", _MakeAuth(deviceId, password, out hello));
		reqData.AddField("hello", hello);
		// Stored before sending so Rsp_NewRegister saves it together with the returned id.
		GameClient.dataUser.password = password;
		WelveNo.CibaRTRequest r = GameClient.RTRequestManager.Get(immediatelySend : true);
		r.AddRspSucc(require => GameClient.dataUser.Rsp_NewRegister(require.dataRsp));
		r.Start("user.newRegister", reqData);
		return r;
	}

   
    public static WelveNo.CibaRequest Register(string nickName, string phoneNumber, string email, string password)
	{
		// Unlike NewRegister and SignIn this builds the request without the token rather than
		// without the id, and copies the profile to dataUser before sending.
		JSONObject reqData = GameClient.GenReqJsonWithoutToken();
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		reqData.AddField("deviceId", deviceId);
		reqData.AddField("nickName", nickName);
		reqData.AddField("phoneNumber", phoneNumber);
		reqData.AddField("email", email);
		reqData.AddField("password", password);
		string hello;
		reqData.AddField("auth", _MakeAuth(deviceId, password, out hello));
		reqData.AddField("hello", hello);
		GameClient.dataUser.password = password;
		GameClient.dataUser.nickName = nickName;
		GameClient.dataUser.phoneNumber = phoneNumber;
		GameClient.dataUser.email = email;
		WelveNo.CibaRTRequest r = GameClient.RTRequestManager.Get(immediatelySend : true);
		r.AddRspSucc(require => GameClient.dataUser.Rsp_Register(require.dataRsp));
		r.Start("user.register", reqData);
		return r;
	}

	public static WelveNo.CibaRequest SignIn(string phoneNumber, string email, string password)
	{
		JSONObject reqData = GameClient.GenReqJsonWithoutId();
		string deviceId = SystemInfo.deviceUniqueIdentifier;
		reqData.AddField("deviceId", deviceId);
		reqData.AddField("phoneNumber", phoneNumber);
		reqData.AddField("email", email);
		reqData.AddField("password", password);
		string hello;
		reqData.AddField("auth", _MakeAuth(deviceId, password, out hello));
		reqData.AddField("hello", hello);
		GameClient.dataUser.password = password;
		WelveNo.CibaRTRequest r = GameClient.RTRequestManager.Get(immediatelySend : true);
		r.AddRspSucc(require => GameClient.dataUser.Rsp_SignIn(require.dataRsp));
		r.Start("user.signIn", reqData);
		return r;
	}

	public static void LogOut()
	{
		// A notice rather than a request, sent only when a user with an id exists.
		if(GameClient.dataUser != null && GameClient.dataUser.id != string.Empty)
			GameClient.IOClient.Notice("user.logout", GameClient.GenReqJsonWithoutToken());
	}

	public static WelveNo.CibaRequestTask Login_Task()
	{
		return new WelveNo.CibaRequestTask(
			"user.login",
			() => {
				JSONObject reqData = GameClient.GenReqJsonWithoutToken();
				string deviceId = SystemInfo.deviceUniqueIdentifier;
				reqData.AddField("deviceId", deviceId);
				reqData.AddField("chlName", CibaAppTool.cfg.chlName);
				reqData.AddField("platform", "android");
				// The zz format gives the signed hour offset with two digits, such as +08.
				reqData.AddField("timeZone", DateTime.Now.ToString("zz"));
				// Read from dataUser when the task builds the request; empty for a guest.
				reqData.AddField("password", GameClient.dataUser.password);
				string hello;
				reqData.AddField("auth", _MakeAuth(deviceId, GameClient.dataUser.password, out hello));
				reqData.AddField("hello", hello);
				return reqData;
			},
			require => GameClient.dataUser.Rsp_Login(require.dataRsp)
		);
	}

	static string _MakeAuth(string deviceId, string password, out string hello)
	{
		hello = string.Empty;
		using(System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
		{
			byte[] b = new byte[1];
			// hello becomes eight random decimal digits; bytes 250 to 255 are skipped because 250
			// is a multiple of 10, so each digit comes from exactly 25 byte values.
			while(hello.Length < 8)
			{
				rng.GetBytes(b);
				if(b[0] < 250)
					hello += (b[0] % 10).ToString();
			}
		}
		// 如果 password 为空则为游客登入
		return WelveNo.CibaSecurityCfg.EncryptMainKey(deviceId + password + hello + WelveNo.CibaSecurityCfg.authText);
	}
}
