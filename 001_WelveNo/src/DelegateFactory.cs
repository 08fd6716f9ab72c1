/*
 * Makes the delegates that the Lua wraps take (ToLua.CheckDelegate) from Lua functions: each delegate
 * calls its Lua function with the delegate's arguments and, for a Func, returns the function's result.
 */
using System;
using AlviTec;
using LuaInterface;

public static class DelegateFactory
{
	public static void Init()
	{
		DelegateTraits<Action>.Init(func => () => func.Call());
		DelegateTraits<Action<CibaButton>>.Init(func => button => func.Call(button));
		DelegateTraits<Action<CibaButton, object>>.Init(func => (button, param) => func.Call(button, param));
		DelegateTraits<Func<CibaButton, bool>>.Init(func => button => func.Invoke<CibaButton, bool>(button));
		DelegateTraits<Func<bool>>.Init(func => () => func.Invoke<bool>());
		DelegateTraits<Func<Unit, bool>>.Init(func => unit => func.Invoke<Unit, bool>(unit));
		DelegateTraits<UnitFireDelegate>.Init(func => mode => func.Call(mode));
		DelegateTraits<UnitMoveDelegate>.Init(func => mode => func.Call(mode));
		DelegateTraits<UnitMoveToDelegate>.Init(func => destPos => func.Call(destPos));
		DelegateTraits<UnitFaceToDelegate>.Init(func => dir => func.Call(dir));
		DelegateTraits<UnitAimToDelegate>.Init(func => dir => func.Call(dir));
		DelegateTraits<UnitAimTargetDelegate>.Init(func => target => func.Call(target));
		DelegateTraits<UnitDieDelegate>.Init(func => unit => func.Call(unit));
		DelegateTraits<OnBuffChange>.Init(func => () => func.Call());
	}
}
