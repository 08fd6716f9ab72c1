// Start: the start program (stubs/UnityPlayer) run as the README runs it, in its own process (the
// boot sets many statics), against the game server stand-in: VSFirstLoading connects, passes the
// version check and extracts the updatable resources, and the boot goes no further, because the
// resource integrity key (CibaURConfig.localFileMd5Key) is still the placeholder: no MD5 record of
// a resource is written, no resource is loaded, nobody logs in and the lobby is not reached. Needs
// `npm ci` in stubs/GameServer.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests : IClassFixture<GameServerFixture>
{
	readonly GameServerFixture server;

	public StartTests(GameServerFixture server)
	{
		this.server = server;
	}

	[Fact]
	public void BootStopsAtTheUpdatableResourcesWhileTheIntegrityKeyIsThePlaceholder()
	{
		string player = Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll");
		Process run = Process.Start(new ProcessStartInfo("dotnet")
		{
			ArgumentList = { player, "--data", server.dataPath, "--persistent", server.persistentDataPath,
				"--press", "buttonGuestEnter", "--scene", "VSLobby", "--seconds", "10" },
			RedirectStandardOutput = true,
			UseShellExecute = false,
		});
		string output = run.StandardOutput.ReadToEnd();
		run.WaitForExit();

		Assert.Equal(1, run.ExitCode);
		Assert.Contains("[Player] limit reached in scene VSFirstLoading", output);
		Assert.Contains("at CibaSecurity.HexStringToBytes", output);
		Assert.Contains("at CibaURFileUpdater.ProcessFile", output);
		// extracted from StreamingAssets and unpacked, with no record of its MD5
		string config = Path.Combine(server.persistentDataPath, "URData/data/config.abb");
		Assert.True(File.Exists(config));
		Assert.False(File.Exists(config + ".za"));
		Assert.False(File.Exists(config + ".md5"));
		Assert.False(File.Exists(Path.Combine(server.persistentDataPath, "User.xml")));
	}
}
