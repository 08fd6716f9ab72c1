// Stand-in for tolua#'s LuaInterface.LuaException: the C# exception for a Lua error (a failed chunk or
// call, with Lua's traceback in the message) and for a wrong argument met by a Check* call.
using System;

namespace LuaInterface
{
	public class LuaException : Exception
	{
		public LuaException(string msg, Exception e = null) : base(msg, e)
		{
		}
	}
}
