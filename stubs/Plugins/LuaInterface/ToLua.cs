// Stand-in for tolua#'s LuaInterface.ToLua: the value conversions between the Lua stack and C# that
// the generated *Wrap.cs callbacks call (Check*/To*/Push*), over KeraLua. Check* throw a C#
// LuaException on a wrong argument (the wraps catch it); nothing raises a Lua error here.
// C# objects travel as userdata (LuaState's object table); strings, numbers and booleans as Lua
// values; Vector2/Vector3/Color as tables {x,y[,z]} / {r,g,b,a}; arrays as Lua sequences (copies).
using System;
using System.Collections;
using System.Collections.Generic;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
	public static class ToLua
	{
		internal static readonly Dictionary<Type, Func<LuaFunction, Delegate>> delegateCreators = new Dictionary<Type, Func<LuaFunction, Delegate>>();

		internal static LuaException ArgError(Lua l, int stackPos, string expected)
		{
			return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", stackPos, expected, l.TypeName(stackPos)));
		}

		#region checks

		public static void CheckArgsCount(IntPtr L, int count)
		{
			int top = Lua.FromIntPtr(L).GetTop();
			if (top != count)
				throw new LuaException(string.Format("no overload for method takes '{0}' arguments", top));
		}

		public static string CheckString(IntPtr L, int stackPos)
		{
			Lua l = Lua.FromIntPtr(L);
			switch (l.Type(stackPos))
			{
				case LuaType.String:
				case LuaType.Number:
					return l.ToString(stackPos, false);
				case LuaType.Nil:
				case LuaType.None:
					return null;
			}
			throw ArgError(l, stackPos, "string");
		}

		public static object CheckObject(IntPtr L, int stackPos, Type type)
		{
			Lua l = Lua.FromIntPtr(L);
			LuaType lt = l.Type(stackPos);
			if (lt == LuaType.Nil || lt == LuaType.None)
			{
				if (type.IsValueType)
					throw ArgError(l, stackPos, type.FullName);
				return null;
			}
			if (lt == LuaType.Function && typeof(Delegate).IsAssignableFrom(type))
				return CreateDelegate(L, stackPos, type);
			object obj = LuaState.Get(L).ToObject(l, stackPos);
			if (obj == null || !type.IsInstanceOfType(obj))
				throw ArgError(l, stackPos, type.FullName);
			return obj;
		}

		public static object CheckObject<T>(IntPtr L, int stackPos)
		{
			return CheckObject(L, stackPos, typeof(T));
		}

		public static Delegate CheckDelegate<T>(IntPtr L, int stackPos)
		{
			return (Delegate)CheckObject(L, stackPos, typeof(T));
		}

		static Delegate CreateDelegate(IntPtr L, int stackPos, Type type)
		{
			Func<LuaFunction, Delegate> create;
			if (!delegateCreators.TryGetValue(type, out create))
				throw new LuaException("no delegate factory for " + type.FullName);
			return create(CheckLuaFunction(L, stackPos));
		}

		public static Type CheckMonoType(IntPtr L, int stackPos)
		{
			return (Type)CheckObject(L, stackPos, typeof(Type));
		}

		public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
		{
			Lua l = Lua.FromIntPtr(L);
			switch (l.Type(stackPos))
			{
				case LuaType.Function:
					LuaState state = LuaState.Get(L);
					return new LuaFunction(state.Ref(l, stackPos), state);
				case LuaType.Nil:
				case LuaType.None:
					return null;
			}
			throw ArgError(l, stackPos, "function");
		}

		public static string[] CheckStringArray(IntPtr L, int stackPos)
		{
			return CheckArray<string>(L, stackPos);
		}

		public static bool[] CheckBoolArray(IntPtr L, int stackPos)
		{
			return CheckArray<bool>(L, stackPos);
		}

		public static T[] CheckNumberArray<T>(IntPtr L, int stackPos)
		{
			return CheckArray<T>(L, stackPos);
		}

		public static T[] CheckObjectArray<T>(IntPtr L, int stackPos)
		{
			return CheckArray<T>(L, stackPos);
		}

		public static T[] CheckStructArray<T>(IntPtr L, int stackPos)
		{
			return CheckArray<T>(L, stackPos);
		}

		public static T[] ToStructArray<T>(IntPtr L, int stackPos)
		{
			return CheckArray<T>(L, stackPos);
		}

		// A Lua sequence (elements checked as T) or a pushed T[]; nil gives null.
		static T[] CheckArray<T>(IntPtr L, int stackPos)
		{
			return (T[])CheckValue(L, stackPos, typeof(T[]));
		}

		public static string[] CheckParamsString(IntPtr L, int stackPos, int count)
		{
			return CheckParams<string>(L, stackPos, count);
		}

		public static T[] CheckParamsNumber<T>(IntPtr L, int stackPos, int count)
		{
			return CheckParams<T>(L, stackPos, count);
		}

		public static T[] CheckParamsObject<T>(IntPtr L, int stackPos, int count)
		{
			return CheckParams<T>(L, stackPos, count);
		}

		public static T[] ToParamsNumber<T>(IntPtr L, int stackPos, int count)
		{
			return CheckParams<T>(L, stackPos, count);
		}

		static T[] CheckParams<T>(IntPtr L, int stackPos, int count)
		{
			T[] list = new T[Math.Max(count, 0)];
			for (int i = 0; i < list.Length; i++)
				list[i] = StackTraits<T>.Check(L, stackPos + i);
			return list;
		}

		public static object[] ToParamsObject(IntPtr L, int stackPos, int count)
		{
			object[] list = new object[Math.Max(count, 0)];
			for (int i = 0; i < list.Length; i++)
				list[i] = ToVarObject(L, stackPos + i);
			return list;
		}

		// The Lua value at stackPos as a T: the conversions StackTraits<T>.Check uses by default.
		internal static object CheckValue(IntPtr L, int stackPos, Type t)
		{
			Lua l = Lua.FromIntPtr(L);
			LuaType lt = l.Type(stackPos);
			if (t == typeof(bool))
				return LuaDLL.luaL_checkboolean(L, stackPos);
			if (t == typeof(string))
				return CheckString(L, stackPos);
			if (IsNumber(t))
			{
				if (!l.IsNumber(stackPos))
					throw ArgError(l, stackPos, "number");
				double d = l.IsInteger(stackPos) ? l.ToInteger(stackPos) : l.ToNumber(stackPos);
				if (t != typeof(float) && t != typeof(double) && t != typeof(decimal))
					d = Math.Truncate(d);
				return Convert.ChangeType(d, t);
			}
			if (t == typeof(object))
				return ToVarObject(L, stackPos);
			if (t == typeof(LuaFunction))
				return CheckLuaFunction(L, stackPos);
			if (t == typeof(LuaTable))
			{
				if (lt == LuaType.Nil || lt == LuaType.None)
					return null;
				if (lt != LuaType.Table)
					throw ArgError(l, stackPos, "table");
				LuaState state = LuaState.Get(L);
				return new LuaTable(state.Ref(l, stackPos), state);
			}
			if (lt == LuaType.Table)
			{
				if (t == typeof(Vector3))
					return ToVector3(L, stackPos);
				if (t == typeof(Vector2))
					return ToVector2(L, stackPos);
				if (t == typeof(Color))
					return ToColor(L, stackPos);
				if (t.IsArray)
				{
					Type e = t.GetElementType();
					int abs = l.AbsIndex(stackPos);
					int n = l.RawLen(abs);
					Array array = Array.CreateInstance(e, n);
					for (int i = 0; i < n; i++)
					{
						l.RawGetInteger(abs, i + 1);
						try
						{
							array.SetValue(CheckValue(L, -1, e), i);
						}
						finally
						{
							l.Pop(1);
						}
					}
					return array;
				}
			}
			return CheckObject(L, stackPos, t);
		}

		static bool IsNumber(Type t)
		{
			return t.IsPrimitive && t != typeof(bool) && t != typeof(char) && t != typeof(IntPtr) && t != typeof(UIntPtr) || t == typeof(decimal);
		}

		#endregion

		#region to

		public static object ToObject(IntPtr L, int stackPos)
		{
			return LuaState.Get(L).ToObject(Lua.FromIntPtr(L), stackPos);
		}

		public static object ToVarObject(IntPtr L, int stackPos)
		{
			Lua l = Lua.FromIntPtr(L);
			switch (l.Type(stackPos))
			{
				case LuaType.Boolean:
					return l.ToBoolean(stackPos);
				case LuaType.Number:
					return l.ToNumber(stackPos);
				case LuaType.String:
					return l.ToString(stackPos, false);
				case LuaType.Table:
					return CheckValue(L, stackPos, typeof(LuaTable));
				case LuaType.Function:
					return CheckLuaFunction(L, stackPos);
				case LuaType.UserData:
					return ToObject(L, stackPos);
			}
			return null;
		}

		public static string ToString(IntPtr L, int stackPos)
		{
			Lua l = Lua.FromIntPtr(L);
			LuaType lt = l.Type(stackPos);
			return lt == LuaType.String || lt == LuaType.Number ? l.ToString(stackPos, false) : null;
		}

		public static Vector3 ToVector3(IntPtr L, int stackPos)
		{
			Lua l = Lua.FromIntPtr(L);
			if (l.Type(stackPos) == LuaType.Table)
				return new Vector3(Field(l, stackPos, "x", 0), Field(l, stackPos, "y", 0), Field(l, stackPos, "z", 0));
			object o = ToObject(L, stackPos);
			return o is Vector3 ? (Vector3)o : Vector3.zero;
		}

		public static Vector2 ToVector2(IntPtr L, int stackPos)
		{
			Lua l = Lua.FromIntPtr(L);
			if (l.Type(stackPos) == LuaType.Table)
				return new Vector2(Field(l, stackPos, "x", 0), Field(l, stackPos, "y", 0));
			object o = ToObject(L, stackPos);
			return o is Vector2 ? (Vector2)o : Vector2.zero;
		}

		public static Color ToColor(IntPtr L, int stackPos)
		{
			Lua l = Lua.FromIntPtr(L);
			if (l.Type(stackPos) == LuaType.Table)
				return new Color(Field(l, stackPos, "r", 0), Field(l, stackPos, "g", 0), Field(l, stackPos, "b", 0), Field(l, stackPos, "a", 1));
			object o = ToObject(L, stackPos);
			return o is Color ? (Color)o : new Color(0, 0, 0, 0);
		}

		public static Bounds ToBounds(IntPtr L, int stackPos)
		{
			object o = ToObject(L, stackPos);
			return o is Bounds ? (Bounds)o : new Bounds();
		}

		static float Field(Lua l, int stackPos, string name, float otherwise)
		{
			int abs = l.AbsIndex(stackPos);
			l.PushString(name);
			l.RawGet(abs);
			float f = l.IsNumber(-1) ? (float)l.ToNumber(-1) : otherwise;
			l.Pop(1);
			return f;
		}

		#endregion

		#region push

		public static void Push(IntPtr L, object obj)
		{
			PushAny(L, obj);
		}

		public static void PushObject(IntPtr L, object o)
		{
			PushAny(L, o);
		}

		public static void PushSealed<T>(IntPtr L, T o)
		{
			PushAny(L, o);
		}

		public static void PushValue<T>(IntPtr L, T v) where T : struct
		{
			PushAny(L, v);
		}

		// Pushes any C# value as the Lua value described at the top of this file.
		internal static void PushAny(IntPtr L, object o)
		{
			Lua l = Lua.FromIntPtr(L);
			if (o == null || o is UnityEngine.Object && (UnityEngine.Object)o == null)
			{
				l.PushNil();
				return;
			}
			switch (Type.GetTypeCode(o.GetType()))
			{
				case TypeCode.String:
					l.PushString((string)o);
					return;
				case TypeCode.Boolean:
					l.PushBoolean((bool)o);
					return;
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				// Int64 goes out as a native Lua integer in this stub, while tolua# itself pushes
				// a long as its own int64 userdata.
				case TypeCode.Int64:
					if (!(o is Enum))
					{
						l.PushInteger(Convert.ToInt64(o));
						return;
					}
					break;
				case TypeCode.UInt64:
					if (!(o is Enum))
					{
						LuaDLL.tolua_pushuint64(L, (ulong)o);
						return;
					}
					break;
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					l.PushNumber(Convert.ToDouble(o));
					return;
			}
			if (o is LuaBaseRef)
			{
				LuaBaseRef r = (LuaBaseRef)o;
				r.Push(l);
			}
			else if (o is Vector3)
			{
				Vector3 v = (Vector3)o;
				PushFields(l, "x", v.x, "y", v.y, "z", v.z);
			}
			else if (o is Vector2)
			{
				Vector2 v = (Vector2)o;
				PushFields(l, "x", v.x, "y", v.y);
			}
			else if (o is Color)
			{
				Color c = (Color)o;
				PushFields(l, "r", c.r, "g", c.g, "b", c.b, "a", c.a);
			}
			else if (o is Array)
			{
				// An array becomes a copied Lua sequence in this stub, while tolua# pushes it as
				// userdata, so writes from Lua change the C# array there but only a copy here.
				Array array = (Array)o;
				l.CreateTable(array.Length, 0);
				for (int i = 0; i < array.Length; i++)
				{
					PushAny(L, array.GetValue(i));
					l.RawSetInteger(-2, i + 1);
				}
			}
			else
			{
				LuaState.Get(L).PushObject(l, o);
			}
		}

		static void PushFields(Lua l, params object[] fields)
		{
			l.CreateTable(0, fields.Length / 2);
			for (int i = 0; i < fields.Length; i += 2)
			{
				l.PushString((string)fields[i]);
				l.PushNumber((float)fields[i + 1]);
				l.RawSet(-3);
			}
		}

		#endregion

		public static int op_ToString(IntPtr L)
		{
			object obj = ToObject(L, 1);
			LuaDLL.lua_pushstring(L, obj != null ? obj.ToString() : "null");
			return 1;
		}
	}
}
