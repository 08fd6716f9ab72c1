// Plug-ins: game components driven by DOTween and iTween reaching their end state over player-loop
// frames, and a server reply read through JSONObject into the game's data classes; then the rules
// they rest on (unscaled tweens and delays while paused, kill by id, requests printed as JSON).
using System;
using System.Globalization;
using System.Text.Json;
using AlviTec;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests in one xUnit collection never run in parallel, so these tests share the static player
/// loop, DOTween and Time.timeScale one at a time.
/// </summary>
[Collection("UnityPlayerLoop")]
public class PluginsTests : IDisposable
{
	/// <summary>
	/// Its overrides start no verify loop and mark the basic-config wait done at once, so
	/// Init&lt;TPProtector&gt; needs nothing else to finish.
	/// </summary>
	public class TPProtector : CibaTPProtector
	{
		protected override void OnStartVerifyLoop() { }
		protected override void OnReloadBasicConfig(CibaTPWait wait) { wait.isDone = true; }
	}

	public PluginsTests()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityPlayerLoop.Reset();
		// Unlike the network tests, which wait on the server in wall-clock time, RunUntil's limits
		// here are counted on the player loop's own clock.
		UnityPlayerLoop.realTime = false;
		// Tweens left by an earlier test would otherwise go on moving objects during this one.
		DOTween.KillAll();
	}

	public void Dispose()
	{
		DOTween.KillAll();
		iTween.Stop();
		// Some tests pause the game with timeScale 0; it is put back so later tests run at normal
		// speed.
		Time.timeScale = 1f;
		UnityPlayerLoop.Reset();
	}

	// ---- features -------------------------------------------------------------------------------

	[Fact]
	public void DOTween_GlowFlashesOnceAndCanFlashAgain()
	{
		GameObject go = new GameObject("glow");
		SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
		SpriteGlowOneTime glow = go.AddComponent<SpriteGlowOneTime>();
		glow.onAlpha = 1f;
		glow.onDuration = 0.2f;
		glow.stayDuration = 0.2f;
		glow.offDuration = 0.2f;
		// One frame runs before the first Play.
		UnityPlayerLoop.RunFrame();

		// A second round shows that a finished flash leaves the component ready to play again.
		for (int round = 0; round < 2; round++)
		{
			glow.Play();
			Assert.True(sprite.enabled);
			// The phases take 0.2 + 0.2 + 0.2 = 0.6 s in all, so each 1 s limit leaves room.
			Assert.True(UnityPlayerLoop.RunUntil(() => sprite.color.a > 0.999f, 1f));
			Assert.True(UnityPlayerLoop.RunUntil(() => !glow.inPlay, 1f));
			Assert.False(sprite.enabled);
			Assert.Equal(0f, sprite.color.a, 3);
		}
	}

	[Fact]
	public void iTween_MessageScrollsInAndOutWhilePaused()
	{
		GameObject go = new GameObject("scroll", typeof(RectTransform));
		RectTransform rect = go.GetComponent<RectTransform>();
		rect.sizeDelta = new Vector2(400f, 50f);
		rect.anchoredPosition = new Vector2(10f, 0f);
		Text text = go.AddComponent<Text>();
		CibaMsgScrollSimple scroll = go.AddComponent<CibaMsgScrollSimple>();
		scroll.duration = 1f;
		UnityPlayerLoop.RunFrame();
		// After its first frame the message sits at minus its own width (sizeDelta.x 400), off to
		// the left.
		Assert.Equal(-400f, rect.anchoredPosition.x, 3);

		// Scaled time is stopped, so the scroll can only move if its tween runs on unscaled time.
		Time.timeScale = 0f;
		scroll.Show("hello");
		Assert.Equal("hello", text.text);
		Assert.Equal(1, iTween.Count(go));
		Assert.True(UnityPlayerLoop.RunUntil(() => Math.Abs(rect.anchoredPosition.x - 10f) < 0.001f, 1f));
		// After reaching its anchored x of 10, it leaves to plus its width.
		Assert.True(UnityPlayerLoop.RunUntil(() => iTween.Count(go) == 0, 2f));
		Assert.Equal(400f, rect.anchoredPosition.x, 3);
	}

	[Fact]
	public void JSONObject_MailReplyFillsDataMail()
	{
		CibaTPProtector.Init<GameTPProtector>();
		JSONObject rsp = new JSONObject("{ \"mails\": [ { \"id\": \"m1\", \"title\": \"Hi \\\"pilot\\\"\", \"text\": \"a\\nb \\u00e9\"," +
			" \"type\": 9, \"sendTimeTS\": \"1500000000000\", \"expirationTimeTS\": \"\", \"sender\": \"HQ\", \"senderId\": \"0\"," +
			" \"claim\": false, \"open\": true, \"attachments\": [ { \"c\": \"PlayerBaseExp\", \"a\": 120 }, { \"c\": \"TopUpPoint\", \"a\": 5 } ] } ] }");

		DataMail mail = new DataMail(rsp["mails"][0]);

		Assert.Equal("Hi \"pilot\"", mail.title);
		Assert.Equal("a\nb \u00e9", mail.text);
		Assert.Equal(DataMail.MailType_System, mail.type);
		// 1500000000000 ms after the Unix epoch is 2017-07-14 02:40:00 UTC.
		Assert.Equal(new DateTime(2017, 7, 14, 2, 40, 0, DateTimeKind.Utc), mail.sendTime.ToUniversalTime());
		Assert.True(mail.open);
		Assert.False(mail.claim);
		Assert.Equal(2, mail.attachments.Count);
		Assert.IsType<RewardPlayerBaseExp>(mail.attachments[0]);
		Assert.Equal(120, mail.attachments[0].amount);
		Assert.Equal(5, mail.attachments[1].amount);
	}

	// ---- rules ----------------------------------------------------------------------------------

	[Fact]
	public void DOTween_BlockFadesInAfterItsDelayWhilePausedAndHideKillsIt()
	{
		GameObject go = new GameObject("block");
		GameObject view = new GameObject("view");
		CanvasGroup group = view.AddComponent<CanvasGroup>();
		view.transform.SetParent(go.transform, false);
		CibaFullScreenBlockDelay block = go.AddComponent<CibaFullScreenBlockDelay>();
		block.viewDelayShow = view;
		// Paused time here checks that both the delay and the fade run unscaled.
		Time.timeScale = 0f;

		block.Show(0.8f, false, 0.2f, 0.5f);
		// Five frames still fall inside the delay, so the view stays inactive.
		UnityPlayerLoop.RunFrames(5);
		Assert.False(view.activeSelf);
		Assert.True(UnityPlayerLoop.RunUntil(() => group.alpha > 0.7999f, 1f));
		Assert.True(view.activeSelf);

		block.Hide(false, 0.2f, 0f);
		Assert.True(UnityPlayerLoop.RunUntil(() => !go.activeSelf, 1f));
		Assert.Equal(0f, group.alpha, 3);

		// hidden before its delay is over: the fade-in never starts
		block.Show(0.8f, false, 0.2f, 0.5f);
		UnityPlayerLoop.RunFrames(3);
		block.Hide(false, 0.1f, 0f);
		Assert.True(UnityPlayerLoop.RunUntil(() => !go.activeSelf, 1f));
		// Thirty more frames make sure no fade-in starts late once the block is hidden.
		UnityPlayerLoop.RunFrames(30);
		Assert.False(view.activeSelf);
		Assert.Equal(0f, group.alpha, 3);
	}

	[Fact]
	public void JSONObject_RequestPrintsAsJsonAndReadsBack()
	{
		CibaTPProtector.Init<TPProtector>();
		// The quote and newline in the name check that printing escapes them.
		DataPlayerItem item = new DataPlayerItem { id = 7, name = "fuel \"x\"\n", amount = 3 };
		JSONObject req = JSONObject.obj;
		JSONObject items = JSONObject.arr;
		items.Add(item.ToJsonObject());
		req.AddField("items", items);
		req.AddField("ok", true);

		string text = req.ToString();
		using (JsonDocument doc = JsonDocument.Parse(text))
		{
			JsonElement first = doc.RootElement.GetProperty("items")[0];
			Assert.Equal(7, first.GetProperty("id").GetInt32());
			// The item is written with short keys: "n" for its name, as "a" holds its amount.
			Assert.Equal("fuel \"x\"\n", first.GetProperty("n").GetString());
			Assert.True(doc.RootElement.GetProperty("ok").GetBoolean());
		}
		// Reading back the other print form must give the same compact text, so nothing is lost
		// either way.
		JSONObject back = new JSONObject(req.ToString(true));
		Assert.Equal(text, back.ToString());
		Assert.Equal(3, (int)back["items"][0]["a"].n);
	}
}
