// Start: the start program (stubs/UnityPlayer) run as the README runs it, in its own process (the
// boot sets many statics), against the game server stand-in: VSFirstLoading connects, passes the
// version check, extracts the updatable resources with their MD5 records, loads the configs, Lua,
// billing and ads, a new guest taps the Guest button and the lobby is reached; and the running
// game's resource verify loop reports a resource file changed after the extraction. Needs `npm ci`
// in stubs/GameServer.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class StartTests : IClassFixture<GameServerFixture>
{
	readonly GameServerFixture server;

	public StartTests(GameServerFixture server)
	{
		this.server = server;
	}

	/// <summary>Runs the start program on a persistent folder of its own; onLine sees each line it prints.</summary>
	string Run(string persistent, Action<string> onLine, params string[] args)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet")
		{
			ArgumentList = { Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll"), "--data", server.dataPath, "--persistent", persistent },
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		foreach (string arg in args)
			start.ArgumentList.Add(arg);
		Process run = Process.Start(start);
		System.Text.StringBuilder output = new System.Text.StringBuilder();
		for (string line; (line = run.StandardOutput.ReadLine()) != null;)
		{
			output.AppendLine(line);
			onLine(line);
		}
		run.WaitForExit();
		Assert.True(run.ExitCode == 0, output.ToString());
		return output.ToString();
	}

	[Fact]
	public void StartReachesTheLobbyAsANewGuest_ThenAsTheSavedUser()
	{
		string persistent = Path.Combine(server.persistentDataPath, "Start");
		string first = Run(persistent, line => { }, "--press", "buttonGuestEnter", "--scene", "VSLobby", "--scene-seconds", "1", "--seconds", "60");

		Assert.Contains("[Player] press buttonGuestEnter", first);
		Assert.Contains("[Player] reached scene VSLobby", first);
		Assert.DoesNotContain("SetClientCheatError", first);
		string config = Path.Combine(persistent, "URData/data/config.abb");
		Assert.False(File.Exists(config + ".za"));
		Assert.StartsWith(File.ReadAllLines(Path.Combine(persistent, "URData/index.list")).First(l => l.StartsWith("data/config.abb|")).Split('|')[1] + "|",
			File.ReadAllText(config + ".md5"));
		Assert.True(File.Exists(Path.Combine(persistent, "User.xml")));

		string second = Run(persistent, line => { }, "--scene", "VSLobby", "--scene-seconds", "1", "--seconds", "60");
		Assert.DoesNotContain("[Player] press", second);
		Assert.Contains("[Player] reached scene VSLobby", second);
	}

	[Fact]
	public void ResourceFileChangedAfterTheExtractionIsReportedByTheVerifyLoop()
	{
		string persistent = Path.Combine(server.persistentDataPath, "Tamper");
		string changed = Path.Combine(persistent, "URData/data/define/part.abb");
		string output = Run(persistent, line =>
		{
			if (line == "[Player] reached scene VSLobby")
				File.AppendAllText(changed, "x");
		}, "--press", "buttonGuestEnter", "--scene", "VSLobby", "--scene-seconds", "5", "--seconds", "60");

		string lobby = output.Substring(0, output.IndexOf("[Player] reached scene VSLobby"));
		Assert.DoesNotContain("SetClientCheatError", lobby); // the loop ran over the unchanged files since the configs were loaded
		Assert.Contains("GameClient.SetClientCheatError [" + changed + "]: URFileVerify - enc md5 unmatch", output);
		Assert.True(System.Threading.SpinWait.SpinUntil(() => server.output.Any(l => l.Contains("helper.tamper") && l.Contains(changed)), 5000));
	}
}
