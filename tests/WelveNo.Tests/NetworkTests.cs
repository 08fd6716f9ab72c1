// Networking: GameClient connecting to the game server stand-in (stubs/GameServer, started on a
// free loopback port that the INI setting Data/Net/Server names) and a DataAPI request with a token
// the server does not know failing with its code and message (a new guest logging in and the five
// data pulls: GameFixture and LobbyTests). Needs `npm ci` in stubs/GameServer.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using WelveNo;
using Xunit;

public sealed class GameServerFixture : IDisposable
{
	public static readonly string repoRoot = typeof(GameServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RepoRoot").Value;

	readonly Process server;
	public readonly string dataPath;
	public readonly string persistentDataPath;
	/// <summary>What the server printed after "listening" (e.g. the bug reports it got).</summary>
	public readonly ConcurrentQueue<string> output = new ConcurrentQueue<string>();

	public GameServerFixture()
	{
		// the game's data (also served by the server: URData), with the INI pointing at its port
		string temp = Path.Combine(Path.GetTempPath(), "WelveNoNet_" + Guid.NewGuid().ToString("N"));
		dataPath = Path.Combine(temp, "Assets");
		persistentDataPath = Path.Combine(temp, "PersistentData");
		string assets = Path.Combine(repoRoot, "001_WelveNo");
		foreach (string file in Directory.GetFiles(assets, "*", SearchOption.AllDirectories).Where(f => !f.Contains("/src/")))
		{
			string copy = Path.Combine(temp, Path.GetRelativePath(assets, file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		server = Process.Start(new ProcessStartInfo("node")
		{
			ArgumentList = { "server.js", "0", dataPath },
			WorkingDirectory = Path.Combine(repoRoot, "stubs/GameServer"),
			RedirectStandardOutput = true,
			UseShellExecute = false,
		});
		string port = server.StandardOutput.ReadLine().Split(' ')[1];
		new Thread(() =>
		{
			for (string line; (line = server.StandardOutput.ReadLine()) != null;)
				output.Enqueue(line);
		}) { IsBackground = true }.Start();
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
		Assert.Equal("登入已過期，請重新登入", msg);
		Assert.True(GameClient.ANRequestManager.rspError);
	}
}
