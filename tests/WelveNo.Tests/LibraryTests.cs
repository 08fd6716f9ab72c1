// Tests of the support library (002_AlviTec/src): one per feature, then the rules they rest on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in one xUnit collection run one after another, which these need: each constructor and
/// Dispose resets the static state of UnityPlayerLoop, and several tests change static settings of
/// the library.
/// </summary>
[Collection("UnityPlayerLoop")]
public class LibraryTests : IDisposable
{
    /// <summary>
    /// Stands in for the game's protector: it starts no verify loop, ends a config reload at once
    /// by marking the wait done, and keeps the data type of the last tamper report in the static
    /// field tampered for the tests to read.
    /// </summary>
    public class TestTPProtector : CibaTPProtector
    {
        /// <summary>
        /// Static, so tests can read it without finding the instance; the constructor sets it back
        /// to null before each test, and a test that expects no report checks that it is still
        /// null.
        /// </summary>
        public static string tampered;
        protected override void OnStartVerifyLoop() { }
        protected override void OnReloadBasicConfig(CibaTPWait wait) { wait.isDone = true; }
        protected override void OnDataTamper(string dataType, string msg) { tampered = dataType; }
    }

    /// <summary>
    /// Plain public fields, written and read back by the save-slot tests.
    /// </summary>
    public class SaveSample
    {
        public int level;
        public string nick;
    }

    /// <summary>
    /// Power-of-two values, so "A|C" reads as 1 | 4 = 5 and a single flag such as B stays distinct
    /// from any combination.
    /// </summary>
    [Flags]
    public enum Hit { A = 1, B = 2, C = 4 }

    /// <summary>
    /// XmlElement on the array makes each repeated Prob element one item, with no wrapping element
    /// around them.
    /// </summary>
    [XmlRoot("Skill")]
    public class SkillSample
    {
        [XmlElement("Param")] public CibaXmlParam param;
        [XmlElement("Growth")] public CibaXmlValueGrowthInt growth;
        [XmlElement("Prob")] public CibaXmlProb<string>[] probs;
    }

    /// <summary>
    /// Level comes after the three dictionary elements, so reading a dictionary that consumed too
    /// much would leave level at 0.
    /// </summary>
    [XmlRoot("Unit")]
    public class DictSample
    {
        [XmlElement("Counts")] public CibaXmlDictionary_ContentInt counts;
        [XmlElement("Names")] public CibaXmlDictionary_Content names;
        [XmlElement("Tags")] public CibaXmlDictionary_Value tags;
        [XmlElement("Level")] public int level;
    }

    /// <summary>
    /// A temp folder for this test alone, named with a new Guid in its 32-digit "N" form; Dispose
    /// deletes it with everything the test wrote.
    /// </summary>
    readonly string dir;

    public LibraryTests()
    {
        // Invariant culture, so "6.5" and "12.5" in the test files parse the same on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        dir = Path.Combine(Path.GetTempPath(), "welveno_lib_" + Guid.NewGuid().ToString("N"));
        UnityPlayerLoop.Reset();
        // Game time then moves only when a test runs frames, one frameTime per frame.
        UnityPlayerLoop.realTime = false;
        UnityPlayerLoop.dataPath = Path.Combine(dir, "Assets");
        UnityPlayerLoop.persistentDataPath = Path.Combine(dir, "Persistent");
        // Only the persistent folder is created here; Write creates folders under Assets as files
        // need them.
        Directory.CreateDirectory(UnityPlayerLoop.persistentDataPath);
        TestTPProtector.tampered = null;
        CibaTPProtector.Init<TestTPProtector>();
    }

    public void Dispose()
    {
        // Reset comes before the delete, while the folder still exists.
        UnityPlayerLoop.Reset();
        Directory.Delete(dir, true);
    }

    void Write(string assetsPath, string text)
    {
        // assetsPath is relative to Assets, for example "Resources/Data/Config/Misc.xml" becomes
        // dir/Assets/Resources/Data/Config/Misc.xml; an existing file is overwritten.
        string path = Path.Combine(UnityPlayerLoop.dataPath, assetsPath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    // ---- features -------------------------------------------------------------------------------

    [Fact]
    public void Resources_ConfigClassReadThroughXmlField()
    {
        // Each setting is an element with its value in a value attribute; the list setting holds
        // one Fleet element per entry.
        Write("Resources/Data/Config/Misc.xml",
            "<Misc><FuelIncreaseMinutes value=\"6.5\"/><BattleFuelCost value=\"5\"/>" +
            "<CruiseFleetUnlockVipLevelRequire><Fleet value=\"0\"/><Fleet value=\"3\"/></CruiseFleetUnlockVipLevelRequire>" +
            "<MoneyTokenAmount value=\"100\"/></Misc>");

        Assert.True(ConfigMisc.Init());
        Assert.Equal(5, (int)ConfigMisc._.BattleFuelCost);
        // The product with 1f turns the setting into a float to compare with 6.5f.
        Assert.Equal(6.5f, ConfigMisc._.FuelIncreaseMinutes * 1f);
        // Index 1 is the second Fleet element, whose value is 3.
        Assert.Equal(3, (int)ConfigMisc._.CruiseFleetUnlockVipLevelRequire[1]);
        Assert.Equal(100, ConfigMisc._.MoneyTokenAmount.value);
    }

    [Fact]
    public void Localization_TextsAndBadWordMask()
    {
        Write("Resources/Data/Lang/English/Common.xml",
            "<Lang><Default><Hello rich=\"true\">[b]Hi[/b] {0}</Hello></Default></Lang>");
        Write("Resources/Data/Lang/English/BadWord.txt", "# words\nfoo,barbaz\n");
        // Only the English folder under Data/Lang is written, and the language passed is English,
        // so LoadFromResources reads those two files.
        CibaLocalization.InitEnv(null, "BadWord", "Data/Lang", SystemLanguage.English);
        CibaLocalization.LoadFromResources();

        Assert.Equal("<b>Hi</b> Ann", CibaLocalization.Format("Default", "Hello", "Ann"));
        // A key that is not in the texts gives an empty string, not a key or null.
        Assert.Equal(string.Empty, CibaLocalization.GetEmptyIfNull(CibaLocalization.Common, "Default", "Missing"));
        // Check is false when the text holds a listed word: "xxfooyy" holds foo and "abarbaz"
        // holds barbaz; "fo bar" holds neither whole word and passes.
        Assert.False(CibaLocalization.badWordMask.Check("xxfooyy"));
        Assert.False(CibaLocalization.badWordMask.Check("abarbaz"));
        Assert.True(CibaLocalization.badWordMask.Check("fo bar"));
    }

    [Fact]
    public void TamperProof_ValueReadsBackAndPassesCheck()
    {
        var v = new CibaTPInt(42);
        // The change goes through value, so TP_Check must find the stored copy updated too.
        v.value += 1;
        v.TP_Check();
        Assert.Equal(43, (int)v);
        // A string value starts as null, and the empty string must also pass the check.
        var s = new CibaTPValue<string>();
        Assert.Null(s.value);
        s.value = "";
        s.TP_Check();
        Assert.Equal("", (string)s);
        Assert.Null(TestTPProtector.tampered);
    }

    [Fact]
    public void Random_WeightedEventFollowsWeights()
    {
        // Weights are 1 for "a" (the default), 3 for "b" and 0 for "never": "b" should come up 3
        // times in 4, about 3000 of 4000 draws, and a zero weight never.
        var we = new CibaWeightEvent<string>().AddEvent("a").AddEvent("b", 3).AddEvent("never", 0);
        int b = 0;
        for (int i = 0; i < 4000; i++)
        {
            string e = we.Get();
            Assert.NotEqual("never", e);
            if (e == "b") b++;
        }
        // About 200 draws either way leaves room for random spread.
        Assert.InRange(b, 2800, 3200);
    }

    [Fact]
    public void Math_LineIntersectionAndDistance()
    {
        Vector2 p;
        // The two diagonals of the square from (0,0) to (2,2) meet once, at (1,1).
        Assert.Equal(1, CibaMath2D.LineIntersection(new Vector2(0, 0), new Vector2(2, 2), new Vector2(0, 2), new Vector2(2, 0), out p));
        Assert.Equal(1f, p.x, 4);
        Assert.Equal(1f, p.y, 4);
        // y = 0 and y = 1 are parallel, so the count is 0.
        Assert.Equal(0, CibaMath2D.LineIntersection(new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1), out p));
        // The point (1,2) lies 2 above the x axis.
        Assert.Equal(2f, CibaMath2D.DistancePointToLine(new Vector2(0, 0), new Vector2(4, 0), new Vector2(1, 2)), 4);
        // In the library's angle convention the +x direction matches 270 degrees.
        Assert.True(CibaDir2D.IsSameDir(new Vector3(1, 0, 0), 270f));
        // Both points lie outside the unit circle at the origin, so each tangent ray found must
        // pass at distance 1, the radius, from the center.
        foreach (var q in new[] { new Vector2(3, 1), new Vector2(0, 3) })
            foreach (var ray in CibaMath2D.TangentLineToCircleThroughPoint(q, 1, Vector2.zero))
                Assert.Equal(1f, CibaMath2D.DistancePointToLine(ray.origin, ray.origin + ray.direction, Vector2.zero), 4);
    }

    [Fact]
    public void XmlData_ParamGrowthAndProbabilities()
    {
        // The attributes cover each reader used below: a float, flags joined by |, "yes" as a
        // bool, and a comma list; the Prob with -1 takes whatever weight the other leaves.
        var xml = "<Skill><Param name=\"p\" damage=\"12.5\" hit=\"A|C\" on=\"yes\" tags=\"x,y\"/>" +
            "<Growth basic=\"10\" addition=\"2\" addition2=\"3\" formula=\"LevelUp\"/>" +
            "<Prob type=\"rare\" prob=\"30\"/><Prob type=\"rest\" prob=\"-1\"/></Skill>";
        var s = CibaXmlSerialize.Deserialize<SkillSample>("Skill", Encoding.UTF8.GetBytes(xml));

        Assert.Equal("p", s.param.name);
        Assert.Equal(12.5f, s.param.GetFloat("damage"));
        Assert.Equal(Hit.A | Hit.C, s.param.GetEnumCombin("hit", Hit.B));
        Assert.Equal(Hit.B, s.param.GetEnum("none", Hit.B));
        Assert.True(s.param.GetBool("on"));
        Assert.Equal(new[] { "x", "y" }, s.param.GetStrList("tags"));
        // LevelUp at level 5 and quality 1 is 10 + 4 × 2 + 1 × 3 = 21, the same sum GrowthFormulas
        // checks.
        Assert.Equal(21, s.growth.Get(5, 1));
        var half = new CibaXmlValueGrowthFloat { basic = 1.5f };
        // min and max are the same growth, so the range gives 1.5.
        Assert.Equal(1.5f, new CibaXmlValueGrowthRangeFloat { min = half, max = half }.Get(GrowthFormula.Normal, 0f));
        // 30 for "rare" plus the 70 left to "rest" makes a total weight of 100 over 2 events.
        var we = CibaXmlProb<string>.CreateWeightEvent(s.probs);
        Assert.Equal(2, we.Count);
        Assert.Equal(100f, we.totalWeight);
    }

    [Fact]
    public void Security_EncryptDecryptAndMd5()
    {
        // 32 hex digits give a 16-byte key.
        var key = CibaSecurity.HexStringToBytes("000102030405060708090A0B0C0D0E0F");
        var cipher = CibaSecurity.Encrypt(key, "secret text");
        Assert.NotEqual("secret text", cipher);
        Assert.Equal("secret text", CibaSecurity.Decrypt(key, cipher));
        // A fixed seed makes the 5000 bytes the same on every run; the byte overload must
        // round-trip data far longer than one cipher block.
        var bytes = new byte[5000];
        new System.Random(1).NextBytes(bytes);
        Assert.Equal(bytes, CibaSecurity.Decrypt(key, CibaSecurity.Encrypt(key, bytes)));
        // The well-known MD5 digest of "abc", written as uppercase hex.
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", CibaSecurity.MD5("abc"));
    }

    [Fact]
    public void Log_LevelFiltersDebugButNotWarnings()
    {
        var logged = new List<string>();
        // Only messages with "LT_" are kept, so other logging during the test cannot change the
        // count.
        Application.LogCallback cb = (c, s, t) => { if (c.Contains("LT_")) logged.Add(c); };
        Application.logMessageReceived += cb;
        try
        {
            // At Warning, Debug and Info are dropped and Warning passes; after the switch to
            // DebugLog, Debug passes, giving 2 entries in that order.
            CibaLog.level = CibaLogLevel.Warning;
            CibaLog.Debug("LT_dbg");
            CibaLog.Info("LT_info");
            CibaLog.Warning("LT_warn");
            CibaLog.level = CibaLogLevel.DebugLog;
            CibaLog.Debug("LT_dbg2");
        }
        finally
        {
            // The level is static, so it is put back and the callback removed even if a log call
            // throws.
            CibaLog.level = CibaLogLevel.DebugLog;
            Application.logMessageReceived -= cb;
        }
        Assert.Equal(2, logged.Count);
        Assert.Contains("LT_warn", logged[0]);
        Assert.Contains("LT_dbg2", logged[1]);
    }

    [Fact]
    public void StateMachineAndRepeatExecutor()
    {
        var sm = new CibaStateMachine<int, string>();
        sm.AddState(0, (float dt) => 0);
        sm.AddState(1, (float dt) => 1);
        sm.AddState(2, (float dt) => 2);
        // "go" is the only event that leads out of state 0.
        sm.AddEvent(0, "go", 1);
        // State 1 moves on to state 2 by itself after 1 second.
        sm.SetStateAutoNext(1, 2, 1f);
        sm.Reset(0);
        // An event with no transition from the current state returns false and leaves the state as
        // it is.
        Assert.False(sm.TriggerEvent("back"));
        Assert.True(sm.TriggerEvent("go"));
        // 0.6 s is under the 1 s wait, so the state is still 1; the next 0.6 s brings it to 1.2 s
        // and state 2.
        sm.Update(0.6f);
        Assert.Equal(1, sm.curState);
        sm.Update(0.6f);
        Assert.Equal(2, sm.curState);

        // At 0.25 s per frame, 10 frames are 2.5 s of game time, more than the 1 s interval, so
        // both Update calls run the action and n ends at 2.
        UnityPlayerLoop.frameTime = 0.25f;
        var rep = new CibaRepeatExecutor();
        int n = 0;
        rep.Update(1f, () => n++);
        UnityPlayerLoop.RunFrames(10);
        rep.Update(1f, () => n++);
        // Set back to 1/30 s before the assertion, so a failure cannot leave 0.25 s for the next
        // test.
        UnityPlayerLoop.frameTime = 1f / 30f;
        Assert.Equal(2, n);
    }

    [Fact]
    public void Prefs_ValueIsKeptInPlayerPrefs()
    {
        var p = new CibaPerfInt("LibraryTests_int");
        // Load takes the value to use when none is stored; here it reads 3.
        p.Load(3);
        Assert.Equal(3, (int)p);
        p.Set(9);
        // A second object with the same key reads 9 and not its default of 0, so Set stored the
        // value under the key, not in the object.
        var q = new CibaPerfInt("LibraryTests_int");
        q.Load(0);
        Assert.True(q == 9);
    }

    [Fact]
    public void Pools_FreedObjectIsReused()
    {
        CibaGameObjectPool.Init();
        var proto = new GameObject("Bullet");
        var a = CibaGameObjectPool.Get(proto);
        // Free deactivates the object instead of destroying it, and the next Get for the same
        // prototype returns it active again.
        CibaGameObjectPool.Free(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, CibaGameObjectPool.Get(proto));
        Assert.True(a.activeSelf);

        var list = new CibaLinkedList<int>();
        list.AddLast(1); list.AddLast(2); list.AddLast(3);
        // 1 and 3 are odd and removed, leaving only 2.
        list.RemoveIf(i => i % 2 == 1);
        Assert.Equal(new[] { 2 }, list);
    }

    [Fact]
    public void SaveSlot_EncryptedXmlRoundTrip()
    {
        // Encryption and the save slot are static, so finally turns encryption off and clears the
        // slot.
        CibaSavingFile.saveEncryption = true;
        try
        {
            // Files of slot "user1" go under Persistent/Save/user1, as the path below shows.
            CibaSavingFile.SetSaveSlot("user1");
            CibaXmlSavingFile.SaveData(new SaveSample { level = 7, nick = "Ann" }, "Progress");

            var file = Path.Combine(UnityPlayerLoop.persistentDataPath, "Save", "user1", "Progress.xml");
            // With encryption on, the nick must not appear in the saved bytes.
            Assert.DoesNotContain("Ann", Encoding.UTF8.GetString(File.ReadAllBytes(file)));
            // The slot's file names are listed without their .xml extension.
            Assert.Equal(new[] { "Progress" }, CibaXmlSavingFile.GetFileName(""));
            var loaded = CibaXmlSavingFile.LoadData<SaveSample>("Progress");
            Assert.Equal(7, loaded.level);
            Assert.Equal("Ann", loaded.nick);

            CibaSavingFile.SetSaveSlot("user2");
            // Another slot does not see the first slot's file.
            Assert.False(CibaXmlSavingFile.Exists("Progress"));
        }
        finally
        {
            CibaSavingFile.saveEncryption = false;
            CibaSavingFile.SetSaveSlot(string.Empty);
        }
    }

    [Fact]
    public void Ini_ServerSettingsFromResourcesText()
    {
        Write("Resources/Data/Net/Server.txt",
            "; server settings\n[URDownload]\nURL=http://127.0.0.1:1/ur/\nConcurrency=4\n\n[NetworkTime]\nUpdateCircle=12.5\n");
        var ini = new CibaINIFile();
        ini.LoadResource("Data/Net/Server");

        Assert.Equal("http://127.0.0.1:1/ur/", ini.Get("URDownload.URL", string.Empty));
        Assert.Equal(4, ini.GetInt("URDownload.Concurrency", 1));
        Assert.Equal(12.5f, ini.GetFloat("NetworkTime.UpdateCircle", 30f));
        // A key that is not in the file gives back the default passed.
        Assert.Equal(30f, ini.GetFloat("NetworkTime.Missing", 30f));
    }

    [Fact]
    public void Dates_TimestampAndStringsRoundTrip()
    {
        var t = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Local);
        var ts = CibaDateTime.DateTimeToTimestamp(t);
        // A local time must come back unchanged from both the timestamp and the string form.
        Assert.Equal(t, CibaDateTime.TimestampToDateTime(ts));
        Assert.Equal(t, CibaDateTime.StringToDateTime(CibaDateTime.DateTimeToString(t)));
        Assert.Equal("2020-05-06", CibaDateTime.DateTimeToDateString(t));

        // Timestamp "0" and the no-init time map to each other, and a string that is not a date
        // gives the no-init time instead of throwing.
        Assert.True(CibaDateTime.IsNoInitTime(CibaDateTime.TimestampToDateTime("0")));
        Assert.Equal("0", CibaDateTime.DateTimeToTimestamp(CibaDateTime.NO_INIT_DATETIME));
        Assert.True(CibaDateTime.IsNoInitTime(CibaDateTime.StringToDateTime("not a date")));
        Assert.True(CibaDateTime.IsNoInitDate(CibaDateTime.NO_INIT_DATE_STR));
        Assert.False(CibaDateTime.IsNoInitTime(t));
    }

    [Fact]
    public void ResourceUpdate_ReadsTheLocalIndexList()
    {
        Directory.CreateDirectory(Path.Combine(UnityPlayerLoop.persistentDataPath, "URData"));
        // The persistent copy and the StreamingAssets copy hold different stamps; the test expects
        // the persistent one to be read.
        File.WriteAllText(Path.Combine(UnityPlayerLoop.persistentDataPath, "URData", "index.list"), "!!20200102000000\n");
        Write("StreamingAssets/URData/index.list", "!!20200101000000\n");
        // Update mode off for this test only; finally turns it back on.
        CibaURConfig.updateMode = false;
        try
        {
            var updater = CibaURFileUpdater.Create();
            var wait = updater.InitAsync();
            Assert.True(UnityPlayerLoop.RunUntil(() => wait.isDone || wait.isError, 5f));
            Assert.False(wait.isError);
            Assert.Equal("20200102000000", updater.urdataTime);
        }
        finally
        {
            CibaURConfig.updateMode = true;
        }
    }

    [Fact]
    public void Amount_AbbreviatedWithCommaDecimalSeparator()
    {
        // German culture uses a comma as its decimal separator.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Assert.Equal("123,4K", new CibaAmount(123456).Abbreviate().ToString());
            // 123456789 is 123.456789M; "123,4M" shows the extra digits are cut off, where
            // rounding would give 123,5M.
            Assert.Equal("123,4M", new CibaAmount(123456789).Abbreviate().ToString());
        }
        finally
        {
            // Back to the culture the constructor sets for the other tests.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }
    }

    /// <summary>Writes each (file, entry, text) under URData as a bundle holding that one entry, then runs the manager's init pass.</summary>
    static CibaAssetBundleManager InitBundles(string ur, params (string file, string entry, string text)[] bundles)
    {
        // Each bundle file is a zip archive holding the one entry given; the manifest is itself an
        // entry in a file named URData, one "bundle: dependencies" line per bundle.
        Directory.CreateDirectory(ur);
        foreach (var (file, entry, text) in bundles)
            using (var zip = System.IO.Compression.ZipFile.Open(Path.Combine(ur, file), System.IO.Compression.ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry(entry).Open()))
                w.Write(text);

        var abMgr = CibaAssetBundleManager.Create();
        var wait = abMgr.InitAsync();
        // Returns once the init pass ends, with or without an error.
        Assert.True(UnityPlayerLoop.RunUntil(() => wait.isDone || wait.isError, 5f));
        return abMgr;
    }

    [Fact]
    public void AssetBundles_BundleWhoseDependencyFailedStillLoads()
    {
        string ur = Path.Combine(UnityPlayerLoop.persistentDataPath, "URData");
        Directory.CreateDirectory(ur);
        // Not a zip, so loading base.abb fails, while ui.abb, which depends on it, must still give
        // its asset.
        File.WriteAllText(Path.Combine(ur, "base.abb"), "not a bundle");
        var abMgr = InitBundles(ur, ("URData", "AssetBundleManifest.txt", "base.abb:\nui.abb: base.abb\n"), ("ui.abb", "hero.txt", "hero"));
        Assert.Equal("hero", abMgr.LoadAssetSync<TextAsset>("ui", "hero").text);

        // a reload that finds the file missing leaves the bundle to load again once the file is back
        File.Move(Path.Combine(ur, "ui.abb"), Path.Combine(ur, "ui.old"));
        // The reload runs while ui.abb is renamed away; 3 frames let it reach the missing file
        // before the file comes back.
        abMgr.StartCoroutine(abMgr.ReloadBasic(new[] { "ui" }));
        UnityPlayerLoop.RunFrames(3);
        File.Move(Path.Combine(ur, "ui.old"), Path.Combine(ur, "ui.abb"));
        Assert.Equal("hero", abMgr.LoadAssetSync<TextAsset>("ui", "hero").text);
    }

    [Fact]
    public void AssetBundles_DependencyLoadedFirstAndManualBundleUnloadedOnce()
    {
        // The manifest lists ui.abb first, and it depends on base.abb.
        var abMgr = InitBundles(Path.Combine(UnityPlayerLoop.persistentDataPath, "URData"), ("URData", "AssetBundleManifest.txt", "ui.abb: base.abb\nbase.abb:\nstory.abm: base.abb\n"),
            ("ui.abb", "hero.txt", "hero"), ("base.abb", "core.txt", "core"), ("story.abm", "intro.txt", "intro"));
        // base.abb came in as ui.abb's dependency before the init pass reached it
        Assert.Equal("core", abMgr.LoadAssetSync<TextAsset>("base", "core").text);

        // a manual bundle loaded once is freed by one unload
        var story = abMgr.LoadAssetBundleManualSync("story");
        // After one load, one unload brings the bundle back to NoLoad.
        abMgr.UnloadAssetBundleManual(story);
        Assert.Equal(CibaAssetBundleInfo.State.NoLoad, story.state);
    }

    [Fact]
    public void TextMeshLocalize_BattleNumberTakesTheLanguageFontOnceTheLanguageIsLoaded()
    {
        // Points at the game's real assets so the Number prefab and the language files can be
        // loaded.
        UnityPlayerLoop.dataPath = Path.Combine(GameServerFixture.repoRoot, "001_WelveNo/Assets");
        typeof(CibaLocalization).GetField("_initFromResources", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false); // as the process starts
        // Cleared along with the field above, so no fonts are known until the language loads.
        CibaFontLocalizeMgr.fonts = null;
        var number = UnityEngine.Object.Instantiate(CibaResourceLoad.LoadAsset<GameObject>("Prefab/BattleMisc/Number"));
        // One frame with the number shown before any language is loaded.
        UnityPlayerLoop.RunFrame();
        CibaLocalization.InitEnv(new string[] { "Story", "Shop" }, "BadWord", "Data/Lang", SystemLanguage.ChineseSimplified);
        CibaLocalization.LoadFromResources();
        UnityPlayerLoop.RunFrame();
        // After the language loads and one more frame, the number that was already shown has taken
        // the font named Font_Main.
        Assert.Equal("Font_Main", number.GetComponent<TextMesh>().font.name);
    }

    // ---- rules ----------------------------------------------------------------------------------

    [Fact]
    public void TamperProof_AlteredValueIsReported()
    {
        var v = new CibaTPInt(42);
        // Overwriting the private cipher with 12345 by reflection leaves it out of step with the
        // value, which TP_Check must report under the type's name.
        typeof(CibaTPInt).GetField("cipher", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(v, 12345);
        v.TP_Check();
        Assert.Equal(typeof(CibaTPInt).ToString(), TestTPProtector.tampered);
    }

    [Fact]
    public void TamperProof_FileCheckGoesOnAfterAMissingOrBrokenRecord()
    {
        // A bundle file under the updatable resources folder data/define, which the verify
        // coroutine is given below.
        string file = Path.Combine(CibaURConfig.updatableResourcePath, "data", "define", "part.abb");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "bundle");
        // The protector is the one installed by CibaTPProtector.Init in the constructor.
        var protector = UnityEngine.Object.FindObjectOfType<TestTPProtector>();
        protector.StartCoroutine((System.Collections.IEnumerator)typeof(CibaTPProtector).GetMethod("URDataFileVerifyAsync", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(protector, new object[] { new[] { "data/define" } }));
        // Each round waits up to 5 s for a new report: first with no .md5 record, then an
        // unreadable one, then one that does not match; a report in every round shows the check
        // keeps going after each.
        foreach (string record in new[] { null, "broken", "hash|changed" })
        {
            if (record != null)
                File.WriteAllText(file + ".md5", record);
            TestTPProtector.tampered = null;
            Assert.True(UnityPlayerLoop.RunUntil(() => TestTPProtector.tampered != null, 5f), record);
        }
    }

    [Fact]
    public void XmlData_DictionariesKeepTheElementsAfterThem()
    {
        // Tags is empty and Level follows the dictionaries; both must still read correctly.
        var xml = "<Unit><Counts><gun>2</gun></Counts><Names><lead>Ann</lead></Names><Tags/><Level>7</Level></Unit>";
        var u = CibaXmlSerialize.Deserialize<DictSample>("Unit", Encoding.UTF8.GetBytes(xml));
        Assert.Equal(2, u.counts["gun"]);
        Assert.Equal("Ann", u.names["lead"]);
        Assert.Empty(u.tags);
        Assert.Equal(7, u.level);
    }

    [Fact]
    public void WeightEvents_DefaultTakesTheRestAndConditionsFilter()
    {
        // "rest" takes the 90 of 100 left over by "rare", so about 1800 of 2000 draws, give or
        // take 100.
        var we = new CibaWeightEvent<string>().AddEvent("rest", -1).AddEvent("rare", 10);
        int rest = 0;
        for (int i = 0; i < 2000; i++)
            if (we.Get() == "rest") rest++;
        Assert.InRange(rest, 1700, 1900);

        // As the assertions read it, the middle argument is the value the condition sees: 1 for
        // "low" and 5 for "high"; level <= 3 keeps only "low", and level > 9 keeps none, so Get
        // gives null.
        var cwe = CibaConditionalWeightEvent<string, int>.New().AddEvent("low", 1, 1).AddEvent("high", 5, 100);
        for (int i = 0; i < 50; i++)
            Assert.Equal("low", cwe.Get(level => level <= 3));
        Assert.Null(cwe.Get(level => level > 9));
    }

    [Fact]
    public void GrowthFormulas()
    {
        // Normal uses level 5 as given (10 + 5 × 2 + 1 × 3 = 23), while LevelUp uses 5 − 1 = 4
        // levels (21).
        Assert.Equal(10 + 5 * 2 + 1 * 3, CibaGrowthFormulaCalc.Calc(GrowthFormula.Normal, 10, 2, 3, 5, 1));
        Assert.Equal(10 + 4 * 2 + 1 * 3, CibaGrowthFormulaCalc.Calc(GrowthFormula.LevelUp, 10, 2, 3, 5, 1));
        // The int and float overloads of LevelUpQuality differ: 10 + 4 × 12 = 58 against 10 + 4 ×
        // 5 = 30.
        Assert.Equal(10 + 4 * (2 * 2 * 3), CibaGrowthFormulaCalc.Calc(GrowthFormula.LevelUpQuality, 10, 2, 3, 5, 1));
        Assert.Equal(10f + 4f * (2f + 1f * 3f), CibaGrowthFormulaCalc.Calc(GrowthFormula.LevelUpQuality, 10f, 2f, 3f, 5f, 1f));
        // With these inputs ExpRequire gives 14 × 9 = 126.
        Assert.Equal((10 + 2 * 2) * 9, CibaGrowthFormulaCalc.Calc(GrowthFormula.ExpRequire, 10, 2, 3, 3, 0));
        // Align goes down to a multiple of 10: 129 gives 120.
        Assert.Equal(120, CibaGrowthFormulaCalc.Align(129, 10));
    }

    [Fact]
    public void SaveSlot_FileFromAnotherKeyLoadsAsNew()
    {
        CibaSavingFile.SetSaveSlot(string.Empty);
        CibaSavingFile.saveEncryption = false; // the boot (VSFirstLoading.Awake) turns it on
        CibaXmlSavingFile.SaveData(new SaveSample { level = 7 }, "Plain");
        CibaSavingFile.saveEncryption = true;
        try
        {
            // A file saved without encryption, loaded with it on, comes back as a new object with
            // level 0 instead of 7, not as an error.
            Assert.Equal(0, CibaXmlSavingFile.LoadData<SaveSample>("Plain", false).level);
        }
        finally
        {
            CibaSavingFile.saveEncryption = false;
        }
    }

    [Fact]
    public void XmlUtils_ReadAttributesAsExtensions()
    {
        var doc = new XmlDocument();
        // b="on" must read as true, k="B" as the enum value, and a missing attribute as the
        // default given.
        doc.LoadXml("<E n=\"3\" f=\"0.5\" b=\"on\" k=\"B\"/>");
        var e = doc.DocumentElement;
        Assert.Equal(3, e.ReadAttrInt("n"));
        Assert.Equal(0.5f, e.ReadAttrFloat("f"));
        Assert.True(e.ReadAttrBool("b"));
        Assert.Equal(Hit.B, e.ReadAttrEnum("k", Hit.A));
        Assert.Equal("def", e.ReadAttrStr("missing", "def"));
    }
}
