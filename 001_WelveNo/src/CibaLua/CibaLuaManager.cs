/*
 * The game's Lua: a LuaState with every wrapped class bound (LuaBinder) and the delegate types the
 * wraps take registered (DelegateFactory). Lua files load from StreamingAssets/Lua ("Main/Main" is
 * StreamingAssets/Lua/Main/Main.lua). VSFirstLoading adds it as the facade's "LuaManager" and starts it
 * with InitStart; instance is the live one.
 */
namespace CibaLua
{
	using UnityEngine;
	using LuaInterface;

	public class CibaLuaManager : MonoBehaviour
	{
		public static CibaLuaManager instance { get; private set; }

		public LuaState lua { get; private set; }

		void Awake()
		{
			instance = this;
		}

		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
			if (lua != null)
			{
				lua.Dispose();
				lua = null;
			}
		}

		public void InitStart()
		{
			lua = new LuaState();
			lua.AddSearchPath(Application.streamingAssetsPath + "/Lua");
			LuaBinder.Bind(lua);
			DelegateFactory.Init();
		}

		public void DoFile(string filename)
		{
			lua.DoFile(filename);
		}

		public void Call(string funcName)
		{
			LuaFunction func = lua.GetFunction(funcName);
			if (func != null)
			{
				func.Call();
				func.Dispose();
			}
		}

		public LuaFunction GetFunction(string funcName)
		{
			return lua.GetFunction(funcName, false);
		}

		// A new object of the Lua class clazz: clazz.New(clazz).
		public LuaTable CreateLuaObject(string clazz)
		{
			LuaTable table = lua.GetTable(clazz);
			if (table == null)
			{
				return null;
			}
			LuaFunction newFunc = table.GetLuaFunction("New");
			if (newFunc == null)
			{
				return null;
			}
			return newFunc.Invoke<LuaTable, LuaTable>(table);
		}

		public void LuaGC()
		{
			lua.Collect();
		}
	}
}
