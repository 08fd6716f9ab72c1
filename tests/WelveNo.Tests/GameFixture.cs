// The booted game, logged in as a new guest and in the lobby, shared by the tests of the game's features.
// Usage: mark the test class [Collection(GameCollection.name)] and take a GameFixture in its
// constructor. The collection boots once (a few seconds) and its tests run one after another on
// that game: don't call UnityPlayerLoop.Reset. realTime is false: run frames with
// UnityPlayerLoop.RunFrames, and wait on the server with GameFixture.Until (wall-clock timeout).
// A test that needs a new user or leaves the lobby calls GameClient.SignOut() and/or game.Boot()
// (a new guest, if signed out, logs in and the lobby loads again); leave the game in the lobby.
//
// The boot is the start program's: the scene VSFirstLoading (UnityPlayer.Scenes) runs its steps,
// extraction of the updatable resources included, and the Guest button is tapped as the player's
// --press does.
// Needs `npm ci` in stubs/GameServer.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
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

	public GameFixture()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityPlayerLoop.Reset();
		UnityPlayerLoop.dataPath = server.dataPath;
		UnityPlayerLoop.persistentDataPath = server.persistentDataPath;
		UnityPlayerLoop.sceneLoader = UnityPlayer.Scenes.Load;
		CibaServerINI.instance.LoadResource("Data/Net/Server"); // read once per process: this server's port
		UnityPlayerLoop.realTime = true; // the first connection is made in wall-clock time
		Boot();
		UnityPlayerLoop.realTime = false;
	}

	/// <summary>Loads the lobby anew: after a sign-out by the start, the scene VSFirstLoading, where a new guest taps the Guest
	/// button and a saved user logs in; else as a battle's end loads it.</summary>
	public void Boot()
	{
		object lobby = VSLobbyMain.instance;
		SceneManager.LoadScene(GameClient.isLoginOK ? "VSLobby" : UnityPlayer.Scenes.first);
		bool pressed = false;
		Assert.True(Until(() =>
		{
			pressed = pressed || UnityPlayer.Program.Press("buttonGuestEnter");
			return VSLobbyMain.instance != null && (object)VSLobbyMain.instance != lobby && LobbyPageManager.instance.curPage != null;
		}, 30), GameClient.errorMsg);
		Assert.True(GameClient.isLoginOK, GameClient.errorMsg);
	}

	/// <summary>Logs a new guest in, as signing out and choosing "guest" does (the boot starts the lobby on its first page, the
	/// world map, whose first story the guest taps through: a tap shows its line, the next closes it).</summary>
	public void NewGuest()
	{
		GameClient.SignOut();
		Boot();
		IPointerDownHandler story = null;
		Assert.True(Until(() => (story = UnityEngine.Object.FindObjectOfType<VSMsgBoxDialog>()) != null));
		story.OnPointerDown(null);
		story.OnPointerDown(null);
		Assert.False(CibaModalDialogManager.inModel);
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

	/// <summary>A mailed part of that name (the whole part's data, as a reward carries it).</summary>
	public static string PartReward(string name, int quality = 0)
	{
		return "{\"c\":\"Part\",\"pm\":\"Data\",\"d\":{\"n\":\"" + name + "\",\"q\":" + quality + ",\"i\":0,\"l\":1,\"s\":0,\"p\":0,\"a\":\"\"}}";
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

	/// <summary>The lobby page's label button of that name ("Close"), once the label bar shows it.</summary>
	public static LobbyPageLabelButton Label(string name)
	{
		string text = CibaLocalization.GetUI("PageSubLabel", name);
		LobbyPageLabelButton label = null;
		Assert.True(Until(() => (label = LobbyPageManager.instance.subLabelBarList.SelectMany(b => b.GetComponentsInChildren<LobbyPageLabelButton>())
			.FirstOrDefault(b => b.textTitle.text == text)) != null));
		return label;
	}

	/// <summary>The texts shown under the object (a window, a page's icons) show words, no key: a missing text shows as
	/// %file-type-name%.</summary>
	public static void NoKey(Component shown)
	{
		Assert.All(shown.GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text).Concat(shown.GetComponentsInChildren<TextMesh>().Select(t => t.text)), NoKey);
	}

	public static void NoKey(string text)
	{
		Assert.DoesNotMatch(@"%\d+-\w*-\w*%", text);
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

	/// <summary>Drags the button (a unit's, a part's) onto the target (a slot, a list), as the pointer does.</summary>
	public static void Drag(Component button, IDropHandler target)
	{
		PointerEventData pointer = new PointerEventData(EventSystem.current) { pointerDrag = button.gameObject };
		((IBeginDragHandler)button).OnBeginDrag(pointer);
		target.OnDrop(pointer);
	}

	/// <summary>A tap on the unit editor's button of that slot layer.</summary>
	public static void Layer(SlotLayer layer)
	{
		VSUnitEditorPage.instance.GetComponentsInChildren<VSUnitEditorSlotLayerButton>().Single(b => b.slotLayer == layer).GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>Drags the unit editor's part button onto the unit's slot that lights up for it as the drag begins.</summary>
	public static void Fit(PartGridDragButton part)
	{
		PointerEventData pointer = new PointerEventData(EventSystem.current) { pointerDrag = part.gameObject };
		part.OnBeginDrag(pointer);
		VSUnitEditorPage.instance.GetComponentsInChildren<VSUnitEditorUnitSlot>().Single(s => s.imageDropHighlight.enabled).OnDrop(pointer);
	}

	/// <summary>A tap beside the info popup shown, which closes it (from 0.2 s after it shows); popups over popups take a tap each.</summary>
	public static void TapBeside(int popups = 1)
	{
		for (int i = 0; i < popups; i++)
		{
			UnityPlayerLoop.RunFrames(Mathf.CeilToInt(0.25f / UnityPlayerLoop.frameTime));
			UnityPlayerLoop.Touch(new Vector2(-1000, -1000));
			UnityPlayerLoop.RunFrame();
		}
		Assert.False(CibaModalDialogManager.inModel);
	}

	/// <summary>Runs the steps; the code whose stack trace names code ("Cruise"; "" for any) logs no exception meanwhile.</summary>
	public static void NoException(string code, Action steps)
	{
		string exceptions = string.Empty;
		Application.LogCallback log = (text, trace, type) => exceptions += type == LogType.Exception && trace.Contains(code) ? text + trace : string.Empty;
		Application.logMessageReceived += log;
		try
		{
			steps();
		}
		finally
		{
			Application.logMessageReceived -= log;
		}
		Assert.True(exceptions == string.Empty, exceptions);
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
}
