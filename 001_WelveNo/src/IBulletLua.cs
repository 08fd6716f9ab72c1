/*
 * Lets an implementer receive its BulletLuaObject through LuaAwake.
 */
using LuaInterface;

// 为 Lua 的提供的虚函数实现接口
public interface IBulletLua
{
	void LuaAwake(BulletLuaObject luaObj);
}
