// Stand-in for tolua#'s attributes: MonoPInvokeCallbackAttribute (marks the wraps' static callbacks),
// NoToLuaAttribute (members left out of the bindings) and LuaByteBufferAttribute (a byte[] field sent
// to Lua as a string). They carry no behaviour here.
using System;

namespace LuaInterface
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type)
		{
		}
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class NoToLuaAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class LuaByteBufferAttribute : Attribute
	{
	}
}
