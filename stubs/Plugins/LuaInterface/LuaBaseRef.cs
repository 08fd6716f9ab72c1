// Stand-in for tolua#'s LuaInterface.LuaBaseRef, LuaFunction and LuaTable: C# handles on Lua values held
// in the Lua registry. A LuaFunction is called in protected mode (a Lua error comes back as a C#
// LuaException with Lua's traceback); arguments are pushed and results checked through StackTraits<T>.
// A handle compares equal to null once disposed, and equal to another handle on the same Lua value.
using System;
using KeraLua;

namespace LuaInterface
{
	public abstract class LuaBaseRef : IDisposable
	{
		internal readonly LuaState luaState;
		internal int reference;

		internal LuaBaseRef(int reference, LuaState state)
		{
			this.reference = reference;
			luaState = state;
		}

		~LuaBaseRef()
		{
			if (luaState.IsAlive(reference))
				luaState.DelayUnref(reference);
		}

		/// <summary>
		/// Dispose here frees the registry reference on its first call. tolua#'s LuaBaseRef counts
		/// AddRef calls and frees the reference only when that count drops to zero.
		/// </summary>
		public void Dispose()
		{
			if (luaState.IsAlive(reference))
				luaState.Unref(reference);
			reference = -1;
			GC.SuppressFinalize(this);
		}

		internal void Push(Lua l)
		{
			luaState.PushRef(l, reference);
		}

		static bool IsNull(LuaBaseRef r)
		{
			return (object)r == null || !r.luaState.IsAlive(r.reference);
		}

		public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
		{
			if (ReferenceEquals(a, b))
				return true;
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
				return aNull && bNull;
			return a.luaState == b.luaState && a.luaState.RawEqualRefs(a.reference, b.reference);
		}

		public static bool operator !=(LuaBaseRef a, LuaBaseRef b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is LuaBaseRef && this == (LuaBaseRef)o;
		}

		public override int GetHashCode()
		{
			return IsNull(this) ? 0 : luaState.RefPointer(reference).GetHashCode();
		}
	}

	public class LuaFunction : LuaBaseRef
	{
		internal LuaFunction(int reference, LuaState state) : base(reference, state)
		{
		}

		IntPtr L
		{
			get { return luaState.L; }
		}

		// Pushes the traceback handler and the function; returns the stack top from before.
		int BeginPCall()
		{
			Lua l = luaState.lua;
			int top = l.GetTop();
			luaState.PushHelper(l, "traceback");
			Push(l);
			return top;
		}

		/// <summary>
		/// BeginPCall, PCall and EndPCall are private here, and the stack top is passed between
		/// them. In tolua# they are public, and callers push arguments with Push between BeginPCall
		/// and PCall.
		/// </summary>
		void PCall(int top, int args)
		{
			Lua l = luaState.lua;
			if (l.PCall(args, -1, top + 1) != LuaStatus.OK)
				throw new LuaException(l.ToString(-1));
		}

		void EndPCall(int top)
		{
			luaState.lua.SetTop(top);
		}

		public void Call()
		{
			int top = BeginPCall();
			try
			{
				PCall(top, 0);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public void Call<T1>(T1 arg1)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				PCall(top, 1);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public void Call<T1, T2>(T1 arg1, T2 arg2)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				StackTraits<T2>.Push(L, arg2);
				PCall(top, 2);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public void Call<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				StackTraits<T2>.Push(L, arg2);
				StackTraits<T3>.Push(L, arg3);
				PCall(top, 3);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public void Call<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				StackTraits<T2>.Push(L, arg2);
				StackTraits<T3>.Push(L, arg3);
				StackTraits<T4>.Push(L, arg4);
				PCall(top, 4);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public void Call<T1, T2, T3, T4, T5>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				StackTraits<T2>.Push(L, arg2);
				StackTraits<T3>.Push(L, arg3);
				StackTraits<T4>.Push(L, arg4);
				StackTraits<T5>.Push(L, arg5);
				PCall(top, 5);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public void Call<T1, T2, T3, T4, T5, T6, T7>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				StackTraits<T2>.Push(L, arg2);
				StackTraits<T3>.Push(L, arg3);
				StackTraits<T4>.Push(L, arg4);
				StackTraits<T5>.Push(L, arg5);
				StackTraits<T6>.Push(L, arg6);
				StackTraits<T7>.Push(L, arg7);
				PCall(top, 7);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public R1 Invoke<R1>()
		{
			int top = BeginPCall();
			try
			{
				PCall(top, 0);
				return StackTraits<R1>.Check(L, top + 2);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public R1 Invoke<T1, R1>(T1 arg1)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				PCall(top, 1);
				return StackTraits<R1>.Check(L, top + 2);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public R1 Invoke<T1, T2, R1>(T1 arg1, T2 arg2)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				StackTraits<T2>.Push(L, arg2);
				PCall(top, 2);
				return StackTraits<R1>.Check(L, top + 2);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public R1 Invoke<T1, T2, T3, R1>(T1 arg1, T2 arg2, T3 arg3)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				StackTraits<T2>.Push(L, arg2);
				StackTraits<T3>.Push(L, arg3);
				PCall(top, 3);
				return StackTraits<R1>.Check(L, top + 2);
			}
			finally
			{
				EndPCall(top);
			}
		}

		public R1 Invoke<T1, T2, T3, T4, T5, T6, T7, T8, T9, R1>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, T8 arg8, T9 arg9)
		{
			int top = BeginPCall();
			try
			{
				StackTraits<T1>.Push(L, arg1);
				StackTraits<T2>.Push(L, arg2);
				StackTraits<T3>.Push(L, arg3);
				StackTraits<T4>.Push(L, arg4);
				StackTraits<T5>.Push(L, arg5);
				StackTraits<T6>.Push(L, arg6);
				StackTraits<T7>.Push(L, arg7);
				StackTraits<T8>.Push(L, arg8);
				StackTraits<T9>.Push(L, arg9);
				PCall(top, 9);
				return StackTraits<R1>.Check(L, top + 2);
			}
			finally
			{
				EndPCall(top);
			}
		}
	}

	public class LuaTable : LuaBaseRef
	{
		internal LuaTable(int reference, LuaState state) : base(reference, state)
		{
		}

		public LuaFunction GetLuaFunction(string name)
		{
			Lua l = luaState.lua;
			luaState.PushField(reference, name);
			if (l.Type(-1) == LuaType.Function)
				return new LuaFunction(l.Ref(LuaRegistry.Index), luaState);
			l.Pop(1);
			return null;
		}

		public T GetTable<T>(string key)
		{
			luaState.PushField(reference, key);
			try
			{
				return StackTraits<T>.Check(luaState.L, -1);
			}
			finally
			{
				luaState.lua.Pop(1);
			}
		}

		public string GetStringField(string name)
		{
			luaState.PushField(reference, name);
			string s = ToLua.ToString(luaState.L, -1);
			luaState.lua.Pop(1);
			return s;
		}
	}
}
