// Networking: GameClient connecting to the game server stand-in (stubs/GameServer, started on a
// free loopback port that the INI setting Data/Net/Server names), a new guest logging in and the
// five data pulls filling VSWorldData, and a DataAPI request with a token the server does not know
// failing with its code and message. Needs `npm ci` in stubs/GameServer.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using WelveNo;
using Xunit;

public sealed class GameServerFixture : IDisposable
{
	static readonly string repoRoot = typeof(GameServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value;

	readonly Process server;
	public readonly string dataPath;
	public readonly string persistentDataPath;

	public GameServerFixture()
	{
		server = Process.Start(new ProcessStartInfo("node", "server.js 0")
		{
			WorkingDirectory = Path.Combine(repoRoot, "stubs/GameServer"),
			RedirectStandardOutput = true,
			UseShellExecute = false,
		});
		string port = server.StandardOutput.ReadLine().Split(' ')[1];

		// the game's data, with the INI pointing at this server's port
		string temp = Path.Combine(Path.GetTempPath(), "WelveNoNet_" + Guid.NewGuid().ToString("N"));
		dataPath = Path.Combine(temp, "Assets");
		persistentDataPath = Path.Combine(temp, "PersistentData");
		string assets = Path.Combine(repoRoot, "001_WelveNo/Assets");
		foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories))
		{
			string copy = Path.Combine(dataPath, Path.GetRelativePath(assets, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		string ini = Path.Combine(dataPath, "Resources/Data/Net/Server.txt");
		File.WriteAllText(ini, Regex.Replace(File.ReadAllText(ini), @"(?m)^URL=http://127\.0\.0\.1:\d+", "URL=http://127.0.0.1:" + port));
	}

	public void Dispose()
	{
		server.Kill(true);
		server.WaitForExit();
		Directory.Delete(Path.GetDirectoryName(dataPath), true);
	}
}

public class NetworkTests : IDisposable, IClassFixture<GameServerFixture>
{
	public NetworkTests(GameServerFixture server)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityPlayerLoop.Reset();
		UnityPlayerLoop.realTime = true; // waits on the server in wall-clock time
		UnityPlayerLoop.dataPath = server.dataPath;
		UnityPlayerLoop.persistentDataPath = server.persistentDataPath;
		CibaServerINI.instance.LoadResource("Data/Net/Server");
	}

	public void Dispose()
	{
		UnityPlayerLoop.Reset();
	}

	[Fact]
	public void NewGuestLogsInAndPullsTheUserData()
	{
		// what the boot has done before the login (VSFirstLoading: language, channel, configs)
		if (CibaLocalization.langFileNames.Count == 0)
			CibaLocalization.InitEnv(null, "BadWord", "Data/Lang", SystemLanguage.English);
		if (CibaAppTool.cfg == null)
			CibaAppTool.cfg = new CibaChlCfg();
		if (VSTalentTechDefine.inst == null)
			VSTalentTechDefine.inst = new VSTalentTechDefine();
		if (ConfigCruise._ == null)
			ConfigCruise._ = new ConfigCruise { FleetCount = new CibaXmlField<int>(0) };

		GameClient.Init(VSWorldData.OnDataPulling, null, null, VSWorldData.OnHeart);
		CibaTPProtector.Init<GameTPProtector>();
		VSWorldData.Init();
		Assert.True(UnityPlayerLoop.RunUntil(() => GameClient.isConnectionOK, 10));

		GameClient.LoadLocalUserId();
		CibaRequest guest = UserAPI.NewGuest();
		Assert.True(UnityPlayerLoop.RunUntil(() => guest.isRsp, 10));
		Assert.Equal(RspState.RspSucc, guest.rspState);
		Assert.NotEqual(string.Empty, GameClient.dataUser.id);

		GameClient.Login();
		Assert.True(UnityPlayerLoop.RunUntil(() => GameClient.isLoginOK || GameClient.isLoginError, 20));
		Assert.True(GameClient.isLoginOK, GameClient.errorMsg);
		Assert.Equal(1.0f, GameClient.loginProgress);
		Assert.NotEqual(string.Empty, GameClient.dataUser.token);
		Assert.True(CibaNetworkTime.isStateOK);
		// one list of each pull
		Assert.True(VSWorldData.playerBase.init);
		Assert.True(VSWorldData.fleetInUse.init);
		Assert.True(VSWorldData.parts.init);
		Assert.Equal(3, VSWorldData.randomQuests.list.Count);
		Assert.True(VSWorldData.cruiseFleets.init);
		Assert.Equal(GameClient.dataUser.nickName, VSWorldData.playerBase.nickName);
	}

	[Fact]
	public void RequestWithUnknownTokenFailsWithItsCodeAndMessage()
	{
		GameClient.Init(null, null, null, null);
		Assert.True(UnityPlayerLoop.RunUntil(() => GameClient.isConnectionOK, 10));
		GameClient.dataUser = new DataUser { id = "100001", token = "unknown" };

		string msg = null;
		MethodInfo pvpRecordGet = typeof(GameClient).Assembly.GetType("DataAPI").GetMethod("CruisePVPRecord_Get");
		CibaRequest request = ((CibaRequest)pvpRecordGet.Invoke(null, null)).AddRspFail(r => msg = RspCode.GetMsg(r.rspCode));
		Assert.True(UnityPlayerLoop.RunUntil(() => request.isRsp, 10));

		Assert.Equal(RspState.RspFail, request.rspState);
		Assert.Equal(RspCode.TokenInvalid, request.rspCode);
		Assert.Equal("The session has expired, please log in again", msg);
		Assert.True(GameClient.ANRequestManager.rspError);
	}
}
