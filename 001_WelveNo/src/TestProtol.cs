/// <summary>
/// Holds one shared static byte array marked with the LuaByteBuffer attribute.
/// </summary>
public static class TestProtol
{
	[LuaInterface.LuaByteBuffer]
	public static byte[] data;
}
