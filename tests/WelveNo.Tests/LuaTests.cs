// Lua: the game's Lua manager started as VSFirstLoading starts it, Lua calling into bound game
// classes, a Lua buff running through BuffLua, and a wrong argument to a wrapped class coming back as
// a Lua error.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CibaLua;
using LuaInterface;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the "UnityPlayerLoop" collection run one after another, so they don't run in parallel
/// against the shared static player loop.
/// </summary>
[Collection("UnityPlayerLoop")]
public class LuaTests : IDisposable
{
	static readonly string repoRoot = GameServerFixture.repoRoot;

	public LuaTests()
	{
		// Uses the invariant culture so that formatting and parsing don't depend on the machine's
		// locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		UnityPlayerLoop.Reset();
		UnityPlayerLoop.dataPath = Path.Combine(repoRoot, "001_WelveNo/Assets");
	}

	public void Dispose()
	{
		UnityPlayerLoop.Reset();
	}

	/// <summary>
	/// The order matters. AppFacade.Init comes before managers are added, InitStart comes before
	/// any file is run, and Call("Main") needs the function that the DoFile chunk defines.
	/// </summary>
	static CibaLuaManager StartLua()
	{
		AppFacade.Init();
		AppFacade.instance.AddManager<CibaFramework.CibaLuaUIViewManager>("UIViewManager");
		CibaLuaManager luaMgr = AppFacade.instance.AddManager<CibaLuaManager>("LuaManager");
		luaMgr.InitStart();
		luaMgr.DoFile("Main/Main");
		luaMgr.Call("Main");
		return luaMgr;
	}

	[Fact]
	public void LuaStartsAndCallsIntoBoundGameClasses()
	{
		CibaLuaManager luaMgr = StartLua();
		luaMgr.lua.DoString(@"
			function Probe(info)
				local wasLarge = info.unitSize == UnitSize.Large
				info.unitSize = UnitSize.Huge
				local picked = 0
				CibaRandom.ChooseAction(1, function() picked = 1 end, function() picked = 2 end)
				return string.format('%s %s %d %d', tostring(wasLarge), tostring(info.unitSize), CibaRandom.Choose(0, 0, 3), picked)
			end");
		UnitMainInfo info = new UnitMainInfo();

		// The expected string shows several things. A new UnitMainInfo starts as Large, and Lua's
		// assignment reaches the C# object. Choose(0, 0, 3) gives 2, and ChooseAction(1, ...) runs
		// the second function.
		Assert.Equal("true Huge 2 2", luaMgr.GetFunction("Probe").Invoke<UnitMainInfo, string>(info));
		Assert.Equal(UnitSize.Huge, info.unitSize);
		luaMgr.Call("LobbyStart");
	}

	[Fact]
	public void LuaBuffRunsThroughBuffLua()
	{
		CibaLuaManager luaMgr = StartLua();
		// Adds the test's own Lua folder to the search path before the buff is fetched by name.
		luaMgr.lua.AddSearchPath(Path.Combine(repoRoot, "tests/WelveNo.Tests/Lua"));

		Buff buff = BuffManager.Get("Lua_LuaTest");
		int modify = 10;
		// modify goes in as 10, and 35 comes out: 10 plus the 25 that is passed.
		buff.OnDamageOn(null, new Vector3(1, 2, 0), null, true, 25, ref modify, null);

		Assert.IsType<BuffLua>(buff);
		Assert.Equal(4f, buff.duration);
		Assert.Equal(35, modify);
		// Freeing returns the buff, so the next Get hands back the same instance.
		new BuffManager().Free(buff);
		Assert.Same(buff, BuffManager.Get("Lua_LuaTest"));
	}

	[Fact]
	public void WrongArgumentToAWrappedClassIsALuaError()
	{
		using (LuaState L = new LuaState())
		{
			CibaRandomWrap.Register(L);
			L.DoString(@"
				function Try()
					local ok, err = pcall(CibaRandom.RangeInt, 'seven', 9)
					return tostring(ok) .. ' ' .. err .. ' ' .. CibaRandom.RangeInt(4, 5)
				end");

			// pcall catches the argument error, and the later RangeInt(4, 5) call still returns 4.
			Assert.Equal("false bad argument #1 (number expected, got string) 4", L.GetFunction("Try").Invoke<string>());
			// The chunk name "@chunk" produces the "chunk:1:" prefix in the message.
			LuaException e = Assert.Throws<LuaException>(() => L.DoString("CibaRandom.Range(1)", "@chunk"));
			Assert.StartsWith("chunk:1: no overload for method takes '1' arguments", e.Message);
			// The state still works after the thrown error.
			Assert.Equal("4", L.GetFunction("Try").Invoke<string>().Split(' ').Last());
		}
	}
}
