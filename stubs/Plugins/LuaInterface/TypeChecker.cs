// Stand-in for tolua#'s LuaInterface.TypeChecker, TypeTraits<T>, StackTraits<T> and DelegateTraits<T>:
// the overload tests the generated *Wrap.cs callbacks make (CheckTypes<...>, CheckParamsType<T>,
// CheckEnumType), the per-type check/push hooks the enum wraps replace, and the hook through which the
// game's DelegateFactory turns a Lua function into a delegate of a given type.
using System;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
	public static class TypeChecker
	{
		public static bool CheckTypes<T1>(IntPtr L, int pos)
		{
			return TypeTraits<T1>.Check(L, pos);
		}

		public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
		{
			return TypeTraits<T1>.Check(L, pos) && TypeTraits<T2>.Check(L, pos + 1);
		}

		public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos)
		{
			return CheckTypes<T1, T2>(L, pos) && TypeTraits<T3>.Check(L, pos + 2);
		}

		public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int pos)
		{
			return CheckTypes<T1, T2, T3>(L, pos) && TypeTraits<T4>.Check(L, pos + 3);
		}

		public static bool CheckParamsType<T>(IntPtr L, int begin, int count)
		{
			for (int i = 0; i < count; i++)
			{
				if (!TypeTraits<T>.Check(L, begin + i))
					return false;
			}
			return true;
		}

		public static bool CheckEnumType(Type type, IntPtr L, int pos)
		{
			object obj = ToLua.ToObject(L, pos);
			return obj != null && obj.GetType() == type;
		}

		// Whether the Lua value at pos can be taken as a t (the default TypeTraits<T>.Check).
		internal static bool CheckType(IntPtr L, int pos, Type t)
		{
			if (t == typeof(object))
				return Lua.FromIntPtr(L).Type(pos) != LuaType.None;
			Lua l = Lua.FromIntPtr(L);
			switch (l.Type(pos))
			{
				case LuaType.Nil:
					return !t.IsValueType;
				case LuaType.Boolean:
					return t == typeof(bool);
				case LuaType.Number:
					return t.IsPrimitive && t != typeof(bool) || t == typeof(decimal);
				case LuaType.String:
					return t == typeof(string);
				case LuaType.Table:
					return t == typeof(LuaTable) || t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color) || t.IsArray;
				case LuaType.Function:
					return t == typeof(LuaFunction) || typeof(Delegate).IsAssignableFrom(t);
				case LuaType.UserData:
					return t.IsInstanceOfType(ToLua.ToObject(L, pos));
			}
			return false;
		}
	}

	public static class TypeTraits<T>
	{
		public static Func<IntPtr, int, bool> Check = (L, pos) => TypeChecker.CheckType(L, pos, typeof(T));
	}

	public static class StackTraits<T>
	{
		public static Action<IntPtr, T> Push = (L, value) => ToLua.PushAny(L, value);

		public static Func<IntPtr, int, T> Check = (L, pos) => (T)ToLua.CheckValue(L, pos, typeof(T));
	}

	public static class DelegateTraits<T> where T : Delegate
	{
		public static void Init(Func<LuaFunction, T> create)
		{
			ToLua.delegateCreators[typeof(T)] = func => create(func);
		}
	}
}
