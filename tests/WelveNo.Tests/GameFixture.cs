// The booted game, logged in as a new guest and in the lobby, shared by the tests of the game's jobs.
// Usage: mark the test class [Collection(GameCollection.name)] and take a GameFixture in its
// constructor. The collection boots once (a few seconds) and its tests run one after another on
// that game: don't call UnityPlayerLoop.Reset. realTime is false: run frames with
// UnityPlayerLoop.RunFrames, and wait on the server with GameFixture.Until (wall-clock timeout).
// A test that needs a new user or leaves the lobby calls GameClient.SignOut() and/or game.Boot()
// (a new guest, if signed out, logs in and the lobby loads again); leave the game in the lobby.
//
// The boot begins behind the resource-integrity check, which stops the real boot (the key,
// CibaURConfig.localFileMd5Key, is the placeholder): the fixture leaves the persistent URData as
// the extraction leaves it (index copied, bundles unpacked, no .md5 records), then runs the rest of
// VSFirstLoading.Start's steps in its order through the game's own code. The tamper-proofing file
// verify loop (CibaTPProtector.StartVerifyLoop) is not started: the boot starts it only after the
// updater, and it checks the files against the .md5 records that the missing key would sign.
// Needs `npm ci` in stubs/GameServer.
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CibaLua;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelveNo;
using Xunit;

[CollectionDefinition(GameCollection.name)]
public class GameCollection : ICollectionFixture<GameFixture>
{
	public const string name = "Game";
}

public sealed class GameFixture : IDisposable
{
	public readonly GameServerFixture server = new GameServerFixture();
	/// <summary>The game's (internal) HelperAPI.</summary>
	static readonly Type helperAPI = typeof(GameClient).Assembly.GetType("HelperAPI");

	public GameFixture()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityPlayerLoop.Reset();
		UnityPlayerLoop.dataPath = server.dataPath;
		UnityPlayerLoop.persistentDataPath = server.persistentDataPath;
		UnityPlayerLoop.sceneLoader = UnityPlayer.Scenes.Load;
		CibaServerINI.instance.LoadResource("Data/Net/Server"); // read once per process: this server's port

		// what the extraction leaves in the persistent URData (CibaURFileUpdater.ExtractResource)
		string from = CibaURConfig.urStreamingAssetRuntimePath, to = CibaURConfig.updatableResourcePath;
		Directory.CreateDirectory(to);
		File.Copy(from + "/index.list", CibaURConfig.updatableResourceIndexPath);
		foreach (string line in File.ReadAllLines(CibaURConfig.updatableResourceIndexPath))
		{
			if (line.StartsWith("!!") || line.Trim() == string.Empty)
				continue;
			string name = line.Split('|')[0];
			Directory.CreateDirectory(Path.GetDirectoryName(to + "/" + name));
			if (CibaAssetBundleExt.IsAssetBundleExtension(Path.GetExtension(name)))
				GZipTool.Decompress(from + "/" + name + CibaURConfig.gzFilePostfix, to + "/" + name, 4096, 6);
			else
				File.Copy(from + "/" + name, to + "/" + name);
		}

		GameObject host = new GameObject("Boot");
		UnityEngine.Object.DontDestroyOnLoad(host);
		BootHost boot = host.AddComponent<BootHost>();
		UnityPlayerLoop.realTime = true; // the connection is made in wall-clock time
		Assert.True(UnityPlayerLoop.RunUntil(() => boot.done || boot.error != null, 20), "boot timed out at " + boot.step);
		Assert.True(boot.error == null, boot.error);
		UnityPlayerLoop.realTime = false;
		Boot();
	}

	/// <summary>Logs a new guest in (as VSFirstLoading does after the user chose "guest") and loads the lobby.</summary>
	public void Boot()
	{
		GameClient.autoReloginAllowRspCode = new int[0];
		GameClient.autoReloginTime = 5;
		GameClient.LoadLocalUserId();
		if (GameClient.dataUser.id == string.Empty)
		{
			CibaRequest guest = UserAPI.NewGuest();
			Assert.True(Until(() => guest.isRsp));
			Assert.Equal(RspState.RspSucc, guest.rspState);
		}
		GameClient.Login();
		Assert.True(Until(() => GameClient.isLoginOK || GameClient.isLoginError));
		Assert.True(GameClient.isLoginOK, GameClient.errorMsg);
		VSFirstLoading.gameInitAndLoginOK = true;

		// the scene the boot loads (activated once the login is done)
		object lobby = VSLobbyMain.instance;
		SceneManager.LoadScene("VSLobby");
		Assert.True(Until(() => VSLobbyMain.instance != null && (object)VSLobbyMain.instance != lobby && LobbyPageManager.instance.curPage != null
			|| GameClient.isLoginError));
		Assert.True(GameClient.isLoginOK, GameClient.errorMsg);
	}

	/// <summary>Runs frames (as fast as the server answers) until done() or seconds of wall-clock time; returns done().</summary>
	public static bool Until(Func<bool> done, double seconds = 10)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done() && clock.Elapsed.TotalSeconds < seconds)
		{
			UnityPlayerLoop.RunFrame();
			Thread.Sleep(1);
		}
		return done();
	}

	/// <summary>Waits for the queued requests, then asks the server (a later pull); the reply must succeed.</summary>
	public static JSONObject Server(string msg, string field = null, JSONObject value = null)
	{
		Assert.True(Until(() => !GameClient.ANRequestManager.inBusy));
		Assert.True(GameClient.ANRequestManager.isReady, GameClient.ANRequestManager.errorMsg);
		JSONObject req = GameClient.GenReqJson();
		if (field != null)
			req.AddField(field, value);
		CibaRequest r = GameClient.RTRequestManager.Get(true).Start(msg, req);
		Assert.True(Until(() => r.isRsp));
		Assert.True(r.rspState == RspState.RspSucc, msg + ": " + r.rspCode + " " + RspCode.GetMsg(r.rspCode));
		return r.dataRsp;
	}

	/// <summary>Mails the attachments (JSON rewards) to the player (a test-only message of the server stand-in), who claims them.</summary>
	public static void Grant(string attachments)
	{
		string id = Server("test.mailAdd", "mail", new JSONObject("{\"title\":\"Grant\",\"text\":\"\",\"attachments\":[" + attachments + "]}"))["mailId"].str;
		CibaRequest get = VSWorldData.MailGet();
		Assert.True(Until(() => get.isRsp));
		typeof(GameClient).Assembly.GetType("DataAPI").GetMethod("Mail_Claim").Invoke(null, new object[] { VSWorldData.mails.list.First(m => m.id == id) });
		Assert.True(Until(() => !GameClient.ANRequestManager.inBusy));
	}

	/// <summary>A heart beat: the game sends one when it comes back to the foreground.</summary>
	public static void Heart()
	{
		CibaRequest heart = null;
		Action<CibaRequest> onHeart = CibaNetworkTime.onHeart;
		CibaNetworkTime.onHeart = r => { heart = r; onHeart(r); };
		UnityPlayerLoop.SetPaused(true);
		UnityPlayerLoop.SetPaused(false);
		Assert.True(Until(() => heart != null));
		CibaNetworkTime.onHeart = onHeart;
	}

	/// <summary>A second and a bit of game time.</summary>
	public static void Second()
	{
		UnityPlayerLoop.RunFrames(Mathf.CeilToInt(1.1f / UnityPlayerLoop.frameTime));
	}

	public void Dispose()
	{
		UnityPlayerLoop.Reset();
		UnityPlayerLoop.realTime = true;
		server.Dispose();
	}

	/// <summary>VSFirstLoading's Awake and Start steps but the updater, in their order, up to the user's choice.</summary>
	sealed class BootHost : MonoBehaviour
	{
		public bool done;
		public string error;
		public string step = "start";

		IEnumerator Start()
		{
			// VSFirstLoading.Awake
			CibaFile.encryption = true;
			CibaSavingFile.saveEncryption = true;
			CibaLog.level = CibaLogLevel.Warning;

			GameClient.Init(VSWorldData.OnDataPulling, Common.OnDataLoaded, null, VSWorldData.OnHeart);
			CibaErrorCatch.logSendAPI = helperAPI.GetMethod("Bug").CreateDelegate<Action<string, string, string>>();
			CibaTPProtector.Init<GameTPProtector>();
			VSWorldData.Init();
			LobbyPageManager.ClearHistory();

			step = "first init";
			Common.InitOption();
			AlviTecSoundPlayer.Init(typeof(VSAudio), VSAudio.None, "GlobalObject/AlviTecSoundPlayer")
				.SetUISound((int)AlviTecSoundPlayer.UISoundType.ButtonClick, VSAudio.UIButtonClick)
				.SetUISound((int)AlviTecSoundPlayer.UISoundType.ButtonClick2, VSAudio.UIButtonClick)
				.SetUISound((int)AlviTecSoundPlayer.UISoundType.ButtonClick3, VSAudio.UIButtonClick)
				.SetUISound((int)AlviTecSoundPlayer.UISoundType.ButtonClickBack, VSAudio.UIButtonClick)
				.SetUISound((int)AlviTecSoundPlayer.UISoundType.Error, VSAudio.UIError);
			VSAudioPlayer.Init();
			VSAudioPlayer.PlayBGM(5, true);
			AppFacade.Init();
			CibaLocalization.InitEnv(new string[] { "Story", "Shop" }, "BadWord", "Data/Lang", SystemLanguage.ChineseSimplified);
			CibaLocalization.LoadFromResources();
			yield return null;
			CibaAppTool.InitChlCfg();
			yield return StartCoroutine(CibaAppTool.cfg.LoadAppConfigFromNet(CibaServerINI.instance.Get("ChlAppCfg.URL", string.Empty)));
			CibaAppTool.AnalyticsInit();
			CibaAppTool.InitSystemUtils();
			VSFirstLoading.firstInit = true;

			step = "connect";
			while (!GameClient.isConnectionOK)
				yield return null;
			step = "version";
			CibaRequest version = (CibaRequest)helperAPI.GetMethod("Verison").Invoke(null, null);
			while (!version.isRsp)
				yield return null;
			if (version.isRspFailOrError)
			{
				error = "version: " + RspCode.GetMsg(version.rspCode);
				yield break;
			}

			// behind the updater
			GameClient.urListMD5 = CibaSecurity.MD5File(CibaURConfig.updatableResourceIndexPath, false);
			GameClient.urdataTime = AppFacade.instance.AddManager<CibaURFileUpdater>("URFileUpdater").urdataTime;

			step = "asset bundles";
			CibaAsyncResourceWait abWait = AppFacade.instance.AddManager<CibaAssetBundleManager>("AssetBundleManager").InitAsync();
			while (!abWait.isDone && !abWait.isError)
				yield return null;
			if (abWait.isError)
			{
				error = "asset bundles: " + abWait.messsage;
				yield break;
			}

			step = "resources";
			var resMgr = AppFacade.instance.AddManager<CibaResourceManager_Updatable>("ResourceManager");
			ConfigInlineIcon.Init();
			CibaLocalization.SetInlineIconConfig(ConfigInlineIcon._);
			var langAB = CibaLocalization.LoadFromURAssetBundle();
			if (langAB == null || !VSDialog.Load(langAB))
			{
				error = "language bundle";
				yield break;
			}
			resMgr.UnloadAssetBundleManual(langAB);
			yield return null;

			step = "configs";
			yield return Common.InitBasicConfig(this);
			if (!Common.configLoaded)
			{
				error = "configs";
				yield break;
			}

			step = "lua";
			EmojiText.Taurus.InlineManager.Init();
			AppFacade.instance.AddManager<CibaFramework.CibaLuaUIViewManager>("UIViewManager");
			var luaMgr = AppFacade.instance.AddManager<CibaLuaManager>("LuaManager");
			luaMgr.InitStart();
			luaMgr.DoFile("Main/Main");
			luaMgr.Call("Main");
			VSFirstLoading.gameDataInit = true;

			step = "shop";
			if (!ShopMain.InitIAPAndAds())
			{
				error = "ShopMain.InitIAPAndAds";
				yield break;
			}
			yield return null;
			Common.InitScene(GameState.Loading);
			done = true;
		}
	}
}
