// Stand-in for tolua#'s LuaInterface.LuaState: one real Lua 5.4 state (KeraLua) with the registration
// calls the generated *Wrap.cs files make (BeginModule/BeginClass/BeginEnum/BeginStaticLibs, RegFunction,
// RegVar, RegConstant, End*), file loading from search paths, and the object table that ties Lua
// userdata to C# objects.
//
// Layout in Lua: every registered class is a table that is both the module entry (static functions,
// constants, static properties through its own metatable) and the metatable of its instances (methods,
// properties through ".get"/".set" tables, metamethods, and the base class through ".base"). A C# object
// is a 4-byte userdata holding its handle in the object table; one userdata per live object is kept in
// a weak table, so the same object always comes back as the same userdata, and its __gc frees the handle.
// A List<T> gets tolua's own List class (its Add).
//
// C# callbacks never raise Lua errors: every C# function is registered as a C closure (one dispatcher
// with the function's id as upvalue) inside a Lua closure that checks for the error marker pushed by
// luaL_throw / toluaL_exception and calls error() from Lua.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
	public class LuaState : IDisposable
	{
		const string Helpers = @"
local marker = ...
local rawget, rawset, setmetatable, error, tostring, type, select = rawget, rawset, setmetatable, error, tostring, type, select
local H = {}

local function check(...)
	if (...) == marker then error((select(2, ...)), 2) end
	return ...
end

function H.wrap(f)
	return function(...) return check(f(...)) end
end

local function missing(k)
	error(""field or property '"" .. tostring(k) .. ""' does not exist"", 3)
end

local function readonly(k)
	error(""property '"" .. tostring(k) .. ""' is read-only"", 3)
end

local function index(cls)
	return function(obj, k)
		local c = cls
		repeat
			local v = rawget(c, k)
			if v ~= nil then return v end
			v = rawget(c, '.get')[k]
			if v ~= nil then return v(obj) end
			c = rawget(c, '.base')
		until c == nil
		missing(k)
	end
end

local function newindex(cls)
	return function(obj, k, v)
		local c = cls
		repeat
			local s = rawget(c, '.set')[k]
			if s ~= nil then return s(obj, v) end
			if rawget(c, '.get')[k] ~= nil then readonly(k) end
			c = rawget(c, '.base')
		until c == nil
		missing(k)
	end
end

local static = {}
static.__index = function(t, k)
	local c = t
	repeat
		local g = rawget(c, '.get')[k]
		if g ~= nil then return g(t) end
		c = rawget(c, '.base')
		if c ~= nil then
			local v = rawget(c, k)
			if v ~= nil then return v end
		end
	until c == nil
	return nil
end
static.__newindex = function(t, k, v)
	local c = t
	repeat
		local s = rawget(c, '.set')[k]
		if s ~= nil then return s(t, v) end
		if rawget(c, '.get')[k] ~= nil then readonly(k) end
		c = rawget(c, '.base')
	until c == nil
	rawset(t, k, v)
end

function H.endclass(cls, base)
	rawset(cls, '.base', base)
	rawset(cls, '__index', index(cls))
	rawset(cls, '__newindex', newindex(cls))
	setmetatable(cls, static)
end

function H.bindthis(obj, get, set)
	return setmetatable({}, {
		__index = function(_, k) return get(obj, k) end,
		__newindex = function(_, k, v)
			if set == nil then error('indexer is read-only', 2) end
			set(obj, k, v)
		end })
end

function H.getpath(path)
	local v = _G
	for part in string.gmatch(path, '[^%.]+') do
		local tv = type(v)
		if tv ~= 'table' and tv ~= 'userdata' then return nil end
		v = v[part]
	end
	return v
end

function H.get(t, k)
	return t[k]
end

function H.traceback(msg)
	return debug.traceback(tostring(msg), 2)
end

H.ubox = setmetatable({}, { __mode = 'v' })
return H
";

		static readonly IntPtr ErrorMarker = new IntPtr(0x7E1A);
		static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
		static readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
		static readonly Dictionary<LuaCSFunction, int> functionIds = new Dictionary<LuaCSFunction, int>();
		static readonly KeraLua.LuaFunction dispatch = Dispatch;
		static readonly KeraLua.LuaFunction collect = CollectObject;

		public IntPtr L;
		internal readonly Lua lua;
		bool disposed;
		readonly int helpersRef;
		readonly int uboxRef;
		readonly List<string> searchPaths = new List<string>();

		readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
		readonly Dictionary<Type, int> metaCache = new Dictionary<Type, int>();
		readonly Stack<int> modules = new Stack<int>();
		int classIndex;
		Type classBase;

		readonly List<object> objects = new List<object>();
		readonly Stack<int> freeHandles = new Stack<int>();
		readonly Dictionary<object, int> handles = new Dictionary<object, int>(new HandleComparer());
		readonly ConcurrentQueue<int> deadRefs = new ConcurrentQueue<int>();

		public LuaState()
		{
			lua = new Lua(true);
			lua.Encoding = Encoding.UTF8;
			L = lua.Handle;
			states[L] = this;

			if (lua.LoadString(Helpers, "=LuaState") != LuaStatus.OK)
				throw new LuaException(lua.ToString(-1));
			lua.PushLightUserData(ErrorMarker);
			if (lua.PCall(1, 1, 0) != LuaStatus.OK)
				throw new LuaException(lua.ToString(-1));
			lua.PushCopy(-1);
			helpersRef = lua.Ref(LuaRegistry.Index);
			lua.GetField(-1, "ubox");
			uboxRef = lua.Ref(LuaRegistry.Index);
			lua.Pop(1);

			// the class of every object whose type has no registered class of its own
			classIndex = CreateClass(typeof(object), null);
			lua.PushString("__tostring");
			PushCSFunction(lua, ToLua.op_ToString);
			lua.RawSet(classIndex);
			EndClass();

			// tolua's own class of every List<T> (its base type System_Collections_Generic_ListWrap)
			classIndex = CreateClass(typeof(List<>), null);
			lua.PushString("Add");
			PushCSFunction(lua, ListAdd);
			lua.RawSet(classIndex);
			EndClass();
		}

		static int ListAdd(IntPtr L)
		{
			try
			{
				ToLua.CheckArgsCount(L, 2);
				((System.Collections.IList)ToLua.ToObject(L, 1)).Add(ToLua.ToVarObject(L, 2));
				return 0;
			}
			catch (Exception e)
			{
				return LuaDLL.toluaL_exception(L, e);
			}
		}

		internal static LuaState Get(IntPtr L)
		{
			LuaState state;
			if (states.TryGetValue(L, out state))
				return state;
			states.TryGetValue(Lua.FromIntPtr(L).MainThread.Handle, out state);
			return state;
		}

		/// <summary>
		/// A path that is not rooted is accepted here and appended to package.path as given.
		/// tolua#'s AddSearchPath throws a LuaException for such a path.
		/// </summary>
		public void AddSearchPath(string fullPath)
		{
			searchPaths.Add(fullPath);
			lua.GetGlobal("package");
			lua.GetField(-1, "path");
			lua.PushString(";" + Path.Combine(fullPath, "?.lua"));
			lua.Concat(2);
			lua.SetField(-2, "path");
			lua.Pop(1);
		}

		public void DoFile(string fileName)
		{
			if (!fileName.EndsWith(".lua", StringComparison.Ordinal))
				fileName += ".lua";
			foreach (string dir in searchPaths)
			{
				string path = Path.Combine(dir, fileName);
				if (File.Exists(path))
				{
					DoBuffer(File.ReadAllBytes(path), "@" + fileName);
					return;
				}
			}
			throw new LuaException("cannot find lua file: " + fileName);
		}

		public void DoString(string chunk, string chunkName = "LuaState.DoString")
		{
			DoBuffer(Encoding.UTF8.GetBytes(chunk), chunkName);
		}

		void DoBuffer(byte[] buffer, string chunkName)
		{
			int top = lua.GetTop();
			PushHelper(lua, "traceback");
			try
			{
				if (lua.LoadBuffer(buffer, chunkName) != LuaStatus.OK || lua.PCall(0, 0, top + 1) != LuaStatus.OK)
					throw new LuaException(lua.ToString(-1));
			}
			finally
			{
				lua.SetTop(top);
			}
		}

		public LuaTable GetTable(string fullPath, bool beLogMiss = true)
		{
			int top = lua.GetTop();
			try
			{
				if (PushPath(fullPath) == LuaType.Table)
					return new LuaTable(lua.Ref(LuaRegistry.Index), this);
			}
			finally
			{
				lua.SetTop(top);
			}
			if (beLogMiss)
				UnityEngine.Debug.LogWarning("Lua table not exists: " + fullPath);
			return null;
		}

		/// <summary>
		/// Each call here makes a new registry reference and a new handle. tolua# hands back its
		/// cached LuaFunction for a path it has already resolved and adds a reference to it.
		/// </summary>
		public LuaFunction GetFunction(string fullPath, bool beLogMiss = true)
		{
			int top = lua.GetTop();
			try
			{
				if (PushPath(fullPath) == LuaType.Function)
					return new LuaFunction(lua.Ref(LuaRegistry.Index), this);
			}
			finally
			{
				lua.SetTop(top);
			}
			if (beLogMiss)
				UnityEngine.Debug.LogWarning("Lua function not exists: " + fullPath);
			return null;
		}

		// Looks a dotted name up from _G (through metamethods, so inside a protected call).
		LuaType PushPath(string fullPath)
		{
			int top = lua.GetTop();
			PushHelper(lua, "traceback");
			PushHelper(lua, "getpath");
			lua.PushString(fullPath);
			if (lua.PCall(1, 1, top + 1) != LuaStatus.OK)
				throw new LuaException(lua.ToString(-1));
			lua.Remove(top + 1);
			return lua.Type(-1);
		}

		public void Collect()
		{
			int reference;
			while (deadRefs.TryDequeue(out reference))
				lua.Unref(LuaRegistry.Index, reference);
			lua.GarbageCollector(LuaGC.Collect, 0);
		}

		public void Dispose()
		{
			if (disposed)
				return;
			disposed = true;
			states.Remove(L);
			lua.Close();
			objects.Clear();
			handles.Clear();
		}

		#region registration

		public void BeginModule(string name)
		{
			if (name == null)
			{
				lua.PushGlobalTable();
			}
			else
			{
				PushModule();
				lua.PushString(name);
				if (lua.RawGet(-2) != LuaType.Table)
				{
					lua.Pop(1);
					lua.NewTable();
					lua.PushString(name);
					lua.PushCopy(-2);
					lua.RawSet(-4);
				}
				lua.Remove(-2);
			}
			modules.Push(lua.GetTop());
		}

		public void EndModule()
		{
			lua.SetTop(modules.Pop() - 1);
		}

		public void BeginClass(Type t, Type baseType, string name = null)
		{
			classIndex = CreateClass(t, name ?? LuaName(t));
			classBase = baseType;
		}

		public void EndClass()
		{
			PushHelper(lua, "endclass");
			lua.PushCopy(classIndex);
			int baseRef;
			if (classBase != null && FindClass(classBase, out baseRef))
				lua.RawGetInteger(LuaRegistry.Index, baseRef);
			else
				lua.PushNil();
			lua.PCall(2, 0, 0);
			lua.SetTop(classIndex - 1);
			classBase = null;
		}

		public void BeginEnum(Type t)
		{
			classIndex = CreateClass(t, LuaName(t));
			classBase = null;
			lua.PushString("__tostring");
			PushCSFunction(lua, ToLua.op_ToString);
			lua.RawSet(classIndex);
		}

		public void EndEnum()
		{
			EndClass();
		}

		public void BeginStaticLibs(string name)
		{
			classIndex = CreateClass(null, name);
			classBase = null;
		}

		public void EndStaticLibs()
		{
			EndClass();
		}

		public void RegFunction(string name, LuaCSFunction func)
		{
			lua.PushString(name);
			PushCSFunction(lua, func);
			lua.RawSet(classIndex);
		}

		public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
		{
			if (get != null)
				SetAccessor(".get", name, get);
			if (set != null)
				SetAccessor(".set", name, set);
		}

		/// <summary>
		/// A whole value below 9e15 in magnitude is pushed as a Lua 5.4 integer, so 3.0 reads back
		/// with math.type 'integer' and tostring "3" rather than "3.0". tolua# pushes every
		/// constant as a number, and LuaJIT numbers are doubles.
		/// </summary>
		public void RegConstant(string name, double d)
		{
			lua.PushString(name);
			if (d == Math.Floor(d) && Math.Abs(d) < 9e15)
				lua.PushInteger((long)d);
			else
				lua.PushNumber(d);
			lua.RawSet(classIndex);
		}

		void SetAccessor(string table, string name, LuaCSFunction func)
		{
			lua.PushString(table);
			lua.RawGet(classIndex);
			lua.PushString(name);
			PushCSFunction(lua, func);
			lua.RawSet(-3);
			lua.Pop(1);
		}

		// Creates a class table, puts it in the current module under name (unless name is null) and
		// leaves it on the stack; returns its stack index.
		int CreateClass(Type t, string name)
		{
			lua.NewTable();
			int index = lua.GetTop();
			lua.PushString(".get");
			lua.NewTable();
			lua.RawSet(index);
			lua.PushString(".set");
			lua.NewTable();
			lua.RawSet(index);
			lua.PushString("__gc");
			lua.PushCFunction(collect);
			lua.RawSet(index);
			if (name != null)
			{
				PushModule();
				lua.PushString(name);
				lua.PushCopy(index);
				lua.RawSet(-3);
				lua.Pop(1);
			}
			if (t != null)
			{
				lua.PushCopy(index);
				classRefs[t] = lua.Ref(LuaRegistry.Index);
				metaCache.Clear();
			}
			return index;
		}

		void PushModule()
		{
			if (modules.Count == 0)
				lua.PushGlobalTable();
			else
				lua.PushCopy(modules.Peek());
		}

		static string LuaName(Type t)
		{
			string name = t.Name;
			int tick = name.IndexOf('`');
			return tick < 0 ? name : name.Substring(0, tick);
		}

		bool FindClass(Type t, out int reference)
		{
			for (Type c = t; c != null; c = c.BaseType)
			{
				if (classRefs.TryGetValue(c, out reference))
					return true;
				if (c.IsGenericType && classRefs.TryGetValue(c.GetGenericTypeDefinition(), out reference))
					return true;
			}
			reference = 0;
			return false;
		}

		#endregion

		#region functions and errors

		internal void PushHelper(Lua l, string name)
		{
			l.RawGetInteger(LuaRegistry.Index, helpersRef);
			l.PushString(name);
			l.RawGet(-2);
			l.Remove(-2);
		}

		internal void PushCSFunction(Lua l, LuaCSFunction func)
		{
			int id;
			if (!functionIds.TryGetValue(func, out id))
			{
				id = functions.Count;
				functions.Add(func);
				functionIds[func] = id;
			}
			PushHelper(l, "wrap");
			l.PushInteger(id);
			l.PushCClosure(dispatch, 1);
			l.PCall(1, 1, 0);
		}

		static int Dispatch(IntPtr L)
		{
			try
			{
				Lua l = Lua.FromIntPtr(L);
				return functions[(int)l.ToInteger(Lua.UpValueIndex(1))](L);
			}
			catch (Exception e)
			{
				return LuaDLL.toluaL_exception(L, e);
			}
		}

		internal static int PushError(IntPtr L, string message)
		{
			Lua l = Lua.FromIntPtr(L);
			l.PushLightUserData(ErrorMarker);
			l.PushString(message);
			return 2;
		}

		internal void BindThis(IntPtr L, LuaCSFunction get, LuaCSFunction set)
		{
			Lua l = Lua.FromIntPtr(L);
			int obj = l.GetTop();
			PushHelper(l, "bindthis");
			l.PushCopy(obj);
			PushCSFunction(l, get);
			if (set != null)
				PushCSFunction(l, set);
			else
				l.PushNil();
			l.PCall(3, 1, 0);
			l.Remove(obj);
		}

		// Pushes t[key] (through metamethods, so inside a protected call) for a table on the main stack.
		internal void PushField(int tableRef, string key)
		{
			int top = lua.GetTop();
			PushHelper(lua, "traceback");
			PushHelper(lua, "get");
			lua.RawGetInteger(LuaRegistry.Index, tableRef);
			lua.PushString(key);
			if (lua.PCall(2, 1, top + 1) != LuaStatus.OK)
			{
				string msg = lua.ToString(-1);
				lua.SetTop(top);
				throw new LuaException(msg);
			}
			lua.Remove(top + 1);
		}

		#endregion

		#region references

		internal bool IsAlive(int reference)
		{
			return !disposed && reference > 0;
		}

		internal void PushRef(Lua l, int reference)
		{
			l.RawGetInteger(LuaRegistry.Index, reference);
		}

		internal int Ref(Lua l, int index)
		{
			l.PushCopy(index);
			return l.Ref(LuaRegistry.Index);
		}

		internal void Unref(int reference)
		{
			if (!disposed)
				lua.Unref(LuaRegistry.Index, reference);
		}

		internal void DelayUnref(int reference)
		{
			deadRefs.Enqueue(reference);
		}

		internal bool RawEqualRefs(int a, int b)
		{
			lua.RawGetInteger(LuaRegistry.Index, a);
			lua.RawGetInteger(LuaRegistry.Index, b);
			bool equal = lua.RawEqual(-1, -2);
			lua.Pop(2);
			return equal;
		}

		internal IntPtr RefPointer(int reference)
		{
			lua.RawGetInteger(LuaRegistry.Index, reference);
			IntPtr p = lua.ToPointer(-1);
			lua.Pop(1);
			return p;
		}

		#endregion

		#region objects

		internal void PushObject(Lua l, object o)
		{
			Type t = o.GetType();
			bool cached = !t.IsValueType || t.IsEnum;
			int handle;
			if (cached && handles.TryGetValue(o, out handle))
			{
				l.RawGetInteger(LuaRegistry.Index, uboxRef);
				if (l.RawGetInteger(-1, handle) == LuaType.UserData)
				{
					l.Remove(-2);
					return;
				}
				l.Pop(2);
			}
			handle = AddObject(o, cached);
			IntPtr p = l.NewUserData(4);
			Marshal.WriteInt32(p, handle);
			l.RawGetInteger(LuaRegistry.Index, MetaRef(t));
			l.SetMetaTable(-2);
			if (cached)
			{
				l.RawGetInteger(LuaRegistry.Index, uboxRef);
				l.PushCopy(-2);
				l.RawSetInteger(-2, handle);
				l.Pop(1);
			}
		}

		// The C# object of a userdata made by PushObject, or null for any other value.
		internal object ToObject(Lua l, int index)
		{
			if (l.Type(index) != LuaType.UserData || !l.GetMetaTable(index))
				return null;
			l.PushString(".get");
			bool ours = l.RawGet(-2) == LuaType.Table;
			l.Pop(2);
			if (!ours)
				return null;
			return objects[Marshal.ReadInt32(l.ToUserData(index))];
		}

		int MetaRef(Type t)
		{
			int reference;
			if (!metaCache.TryGetValue(t, out reference))
			{
				FindClass(t, out reference);
				metaCache[t] = reference;
			}
			return reference;
		}

		int AddObject(object o, bool cached)
		{
			int handle;
			if (freeHandles.Count > 0)
			{
				handle = freeHandles.Pop();
				objects[handle] = o;
			}
			else
			{
				handle = objects.Count;
				objects.Add(o);
			}
			if (cached)
				handles[o] = handle;
			return handle;
		}

		static int CollectObject(IntPtr L)
		{
			try
			{
				LuaState state = Get(L);
				if (state == null || state.disposed)
					return 0;
				Lua l = Lua.FromIntPtr(L);
				int handle = Marshal.ReadInt32(l.ToUserData(1));
				object o = state.objects[handle];
				int current;
				if (o != null && state.handles.TryGetValue(o, out current) && current == handle)
					state.handles.Remove(o);
				state.objects[handle] = null;
				state.freeHandles.Push(handle);
			}
			catch (Exception)
			{
			}
			return 0;
		}

		// objects keep their identity; enum values are one object per value
		class HandleComparer : IEqualityComparer<object>
		{
			public new bool Equals(object a, object b)
			{
				return a is Enum ? a.Equals(b) : ReferenceEquals(a, b);
			}

			public int GetHashCode(object o)
			{
				return o is Enum ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
			}
		}

		#endregion
	}
}
