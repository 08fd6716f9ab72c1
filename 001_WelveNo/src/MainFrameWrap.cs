/// <summary>
/// Exposes a unit's main frame to Lua scripts through ToLua. Register opens a binding for MainFrame
/// on top of the PartImp binding, attaches each static wrapper below as a named function,
/// metamethod or property, and then closes the binding. Each wrapper receives the raw Lua state,
/// reads its arguments from stack slots with the frame in slot 1, forwards the call to the frame,
/// and returns how many results it pushed. Any exception thrown while reading arguments or running
/// the frame method is caught and passed to toluaL_exception, which raises it to the calling script
/// as a Lua error.
/// </summary>
public class MainFrameWrap {
	/// <summary>
	/// One cached delegate per wrapper. The static fields keep each delegate reachable for as long
	/// as the class is loaded. Register creates a delegate only while its field is still null, so
	/// later registrations reuse the same instance.
	/// </summary>
	private static LuaInterface.LuaCSFunction setRotateCDCallFunction;
	private static LuaInterface.LuaCSFunction calAttributeAtPartFunction;
	private static LuaInterface.LuaCSFunction calAttributeAtUnitFunction;
	private static LuaInterface.LuaCSFunction writeInfoTextFunction;
	private static LuaInterface.LuaCSFunction endTeleportFunction;
	private static LuaInterface.LuaCSFunction resetFunction;
	private static LuaInterface.LuaCSFunction startTeleportFunction;
	private static LuaInterface.LuaCSFunction isBlockEnableFunction;
	private static LuaInterface.LuaCSFunction blockEnableFunction;
	private static LuaInterface.LuaCSFunction turnEnableFunction;
	private static LuaInterface.LuaCSFunction equalityFunction;
	private static LuaInterface.LuaCSFunction toStringFunction;
	private static LuaInterface.LuaCSFunction getUnitTargetFinderFunction;
	private static LuaInterface.LuaCSFunction setUnitTargetFinderFunction;
	private static LuaInterface.LuaCSFunction getInMovingFunction;
	private static LuaInterface.LuaCSFunction getIsBlockedFunction;
	private static LuaInterface.LuaCSFunction getVelocityFunction;
	private static LuaInterface.LuaCSFunction getSpeedFunction;
	private static LuaInterface.LuaCSFunction getFlameCtrlFunction;
	private static LuaInterface.LuaCSFunction getEngineFunction;
	public MainFrameWrap() {}
	/// <summary>
	/// Names given to RegFunction become methods that scripts call with the frame as the first
	/// argument. Names given to RegVar become fields that are read through the getter and, where a
	/// setter is given, written through it.
	/// </summary>
	public static void Register(LuaInterface.LuaState L) {
		// MainFrame is registered with PartImp as its base type, and no extra metatable is
		// supplied.
		L.BeginClass(typeof(MainFrame), typeof(PartImp), null);
		if (setRotateCDCallFunction == null) {
			setRotateCDCallFunction = new LuaInterface.LuaCSFunction(SetRotateCDCall);
		}
		L.RegFunction("SetRotateCDCall", setRotateCDCallFunction);
		if (calAttributeAtPartFunction == null) {
			calAttributeAtPartFunction = new LuaInterface.LuaCSFunction(MC_CalAttributeAtPart);
		}
		L.RegFunction("MC_CalAttributeAtPart", calAttributeAtPartFunction);
		if (calAttributeAtUnitFunction == null) {
			calAttributeAtUnitFunction = new LuaInterface.LuaCSFunction(MC_CalAttributeAtUnit);
		}
		L.RegFunction("MC_CalAttributeAtUnit", calAttributeAtUnitFunction);
		if (writeInfoTextFunction == null) {
			writeInfoTextFunction = new LuaInterface.LuaCSFunction(MC_WriteInfoText);
		}
		L.RegFunction("MC_WriteInfoText", writeInfoTextFunction);
		if (endTeleportFunction == null) {
			endTeleportFunction = new LuaInterface.LuaCSFunction(EndTeleport);
		}
		L.RegFunction("EndTeleport", endTeleportFunction);
		if (resetFunction == null) {
			resetFunction = new LuaInterface.LuaCSFunction(Reset);
		}
		L.RegFunction("Reset", resetFunction);
		if (startTeleportFunction == null) {
			startTeleportFunction = new LuaInterface.LuaCSFunction(StartTeleport);
		}
		L.RegFunction("StartTeleport", startTeleportFunction);
		if (isBlockEnableFunction == null) {
			isBlockEnableFunction = new LuaInterface.LuaCSFunction(IsBlockEnable);
		}
		L.RegFunction("IsBlockEnable", isBlockEnableFunction);
		if (blockEnableFunction == null) {
			blockEnableFunction = new LuaInterface.LuaCSFunction(BlockEnable);
		}
		L.RegFunction("BlockEnable", blockEnableFunction);
		if (turnEnableFunction == null) {
			turnEnableFunction = new LuaInterface.LuaCSFunction(TurnEnable);
		}
		L.RegFunction("TurnEnable", turnEnableFunction);
		if (equalityFunction == null) {
			equalityFunction = new LuaInterface.LuaCSFunction(op_Equality);
		}
		// __eq is the Lua equality metamethod, so a == b between two frames in script runs
		// op_Equality instead of comparing userdata identity.
		L.RegFunction("__eq", equalityFunction);
		if (toStringFunction == null) {
			toStringFunction = new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString);
		}
		// Lets tostring(frame) and print show the object through ToLua's shared formatter.
		L.RegFunction("__tostring", toStringFunction);
		if (getUnitTargetFinderFunction == null) {
			getUnitTargetFinderFunction = new LuaInterface.LuaCSFunction(get_unitTargetFinder);
		}
		if (setUnitTargetFinderFunction == null) {
			setUnitTargetFinderFunction = new LuaInterface.LuaCSFunction(set_unitTargetFinder);
		}
		// unitTargetFinder is the only property with a setter. The properties below pass null for
		// the setter, so scripts can only read them.
		L.RegVar("unitTargetFinder", getUnitTargetFinderFunction, setUnitTargetFinderFunction);
		if (getInMovingFunction == null) {
			getInMovingFunction = new LuaInterface.LuaCSFunction(get_inMoving);
		}
		L.RegVar("inMoving", getInMovingFunction, null);
		if (getIsBlockedFunction == null) {
			getIsBlockedFunction = new LuaInterface.LuaCSFunction(get_isBlocked);
		}
		L.RegVar("isBlocked", getIsBlockedFunction, null);
		if (getVelocityFunction == null) {
			getVelocityFunction = new LuaInterface.LuaCSFunction(get_velocity);
		}
		L.RegVar("velocity", getVelocityFunction, null);
		if (getSpeedFunction == null) {
			getSpeedFunction = new LuaInterface.LuaCSFunction(get_speed);
		}
		L.RegVar("speed", getSpeedFunction, null);
		if (getFlameCtrlFunction == null) {
			getFlameCtrlFunction = new LuaInterface.LuaCSFunction(get_flameCtrl);
		}
		L.RegVar("flameCtrl", getFlameCtrlFunction, null);
		if (getEngineFunction == null) {
			getEngineFunction = new LuaInterface.LuaCSFunction(get_engine);
		}
		L.RegVar("engine", getEngineFunction, null);
		// Closes the binding opened by BeginClass. Every RegFunction and RegVar call between the
		// two applies to MainFrame.
		L.EndClass();
	}
	/// <summary>
	/// Marks the method as a native callback target, which ahead-of-time compiled platforms need
	/// for static methods handed to the Lua runtime. Every wrapper below carries this attribute.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SetRotateCDCall(System.IntPtr L) {
		try {
			// Rejects the call unless exactly two values are on the stack, the frame and the
			// cooldown. The exception this throws is caught below and raised as a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			// luaL_checknumber returns a double, so a cooldown such as 0.1 is narrowed to the
			// nearest float before it reaches the frame. A non-number argument is rejected here.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetRotateCDCall(arg0);
			return 0;
		} catch (System.Exception e) {
			// Converts the caught exception and returns its result, so the failure reaches the
			// calling script as a Lua error instead of crossing into native code.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MC_CalAttributeAtPart(System.IntPtr L) {
		try {
			// Only the frame itself is passed. Nothing else is read from the stack or pushed back.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			obj.MC_CalAttributeAtPart();
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MC_CalAttributeAtUnit(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			// The second argument must be an XmlDocument object that has already been pushed into
			// Lua. CheckObject rejects values of any other type, such as a plain string or table.
			System.Xml.XmlDocument arg0 = (System.Xml.XmlDocument)LuaInterface.ToLua.CheckObject<System.Xml.XmlDocument>(L, 2);
			obj.MC_CalAttributeAtUnit(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int MC_WriteInfoText(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			// Follows the same pattern as above. The collector is checked as a PartInfoCollector
			// before it is handed to the frame.
			PartInfoCollector arg0 = (PartInfoCollector)LuaInterface.ToLua.CheckObject<PartInfoCollector>(L, 2);
			obj.MC_WriteInfoText(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int EndTeleport(System.IntPtr L) {
		try {
			// Expects three stack values: the frame, then two Vector3 values. The vectors are
			// passed to EndTeleport in the order they appear in the script call.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			UnityEngine.Vector3 arg1 = LuaInterface.ToLua.ToVector3(L, 3);
			obj.EndTeleport(arg0, arg1);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Reset(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			UnityEngine.Vector3 arg0 = LuaInterface.ToLua.ToVector3(L, 2);
			// Slot 2 is the position, and slot 3 is a number narrowed from double to float. They
			// match Reset's two parameters in order.
			float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.Reset(arg0,arg1);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int StartTeleport(System.IntPtr L) {
		try {
			// StartTeleport takes only the frame, so a script call with any extra argument fails
			// the count check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			obj.StartTeleport();
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsBlockEnable(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			bool o = obj.IsBlockEnable();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Returns 1 because exactly one boolean was pushed. Lua takes that many values from
			// the top of the stack as the call's results.
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int BlockEnable(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			// luaL_checkboolean requires a boolean in slot 2, so scripts pass true or false here
			// rather than nil or a number.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.BlockEnable(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int TurnEnable(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			MainFrame obj = (MainFrame)LuaInterface.ToLua.CheckObject<MainFrame>(L, 1);
			// Uses the same argument shape as BlockEnable; only the frame method that is called
			// differs.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.TurnEnable(arg0);
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L) {
		try {
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so both operands are cast here. A value that is not a
			// UnityEngine.Object throws InvalidCastException, which is reported as a Lua error,
			// while nil becomes null.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==. Under it, an object that has been destroyed
			// compares equal to null, and two references to the same object compare true.
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_unitTargetFinder(System.IntPtr L) {
		// Declared outside the try so the catch can pass the object it read to toluaL_exception,
		// along with the nil-index message.
		object o = null;
		try {
			// Slot 1 holds the frame when a script reads frame.unitTargetFinder. If it is nil, the
			// cast yields null, and the field read below throws NullReferenceException, which the
			// catch reports with the message given there.
			o = LuaInterface.ToLua.ToObject(L, 1);
			MainFrame obj = (MainFrame)o;
			TargetFinder_Unit2Enemy ret = obj.unitTargetFinder;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unitTargetFinder on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_inMoving(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			MainFrame obj = (MainFrame)o;
			bool ret = obj.inMoving;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index inMoving on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_isBlocked(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			MainFrame obj = (MainFrame)o;
			bool ret = obj.isBlocked;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isBlocked on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_velocity(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			MainFrame obj = (MainFrame)o;
			// The vector goes through the Vector3 overload of ToLua.Push. The object references
			// below go through PushObject instead.
			UnityEngine.Vector3 ret = obj.velocity;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index velocity on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_speed(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			MainFrame obj = (MainFrame)o;
			float ret = obj.speed;
			// The float speed is widened to a double Lua number. That widening is exact, so no
			// precision is lost on the way out.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index speed on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_flameCtrl(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			MainFrame obj = (MainFrame)o;
			FlameCtrl ret = obj.flameCtrl;
			// PushObject wraps the reference as userdata for the script, and a null flameCtrl
			// reaches the script as nil.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index flameCtrl on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_engine(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			MainFrame obj = (MainFrame)o;
			Engine ret = obj.engine;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index engine on a nil value");
		}
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_unitTargetFinder(System.IntPtr L) {
		object o = null;
		try {
			o = LuaInterface.ToLua.ToObject(L, 1);
			MainFrame obj = (MainFrame)o;
			// Slot 2 holds the value assigned in frame.unitTargetFinder = x. CheckObject rejects
			// anything that is not a TargetFinder_Unit2Enemy before the field is touched, so a
			// wrong type leaves the current finder in place.
			TargetFinder_Unit2Enemy arg0 = (TargetFinder_Unit2Enemy)LuaInterface.ToLua.CheckObject<TargetFinder_Unit2Enemy>(L, 2);
			// Assigns the field directly on the frame. Nothing is pushed back, so the method
			// returns 0.
			obj.unitTargetFinder = arg0;
			return 0;
		} catch (System.Exception e) {
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index unitTargetFinder on a nil value");
		}
	}
}
