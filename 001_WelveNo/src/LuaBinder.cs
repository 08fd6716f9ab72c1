/*
 * Binds the game's classes to a LuaState: runs the Register(LuaState) of every *Wrap class in the
 * game, base classes before derived ones, each inside the Lua modules of its class's namespace and
 * enclosing classes (CibaFramework.CibaFacade, VSMissionData.Mission). The wrapped class is the one
 * the wrap is named after: its full name with '.' and '+' written as '_', then "Wrap".
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using LuaInterface;

public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		List<KeyValuePair<Type, MethodInfo>> wraps = new List<KeyValuePair<Type, MethodInfo>>();
		foreach (Type wrap in typeof(LuaBinder).Assembly.GetTypes())
		{
			if (!wrap.Name.EndsWith("Wrap", StringComparison.Ordinal))
			{
				continue;
			}
			MethodInfo register = wrap.GetMethod("Register", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(LuaState) }, null);
			if (register == null)
			{
				continue;
			}
			Type bound = FindWrappedType(wrap.Name.Substring(0, wrap.Name.Length - 4).Split('_'), 1, "");
			if (bound == null)
			{
				CibaLog.Error("LuaBinder: no class for " + wrap.Name);
				continue;
			}
			wraps.Add(new KeyValuePair<Type, MethodInfo>(bound, register));
		}
		wraps.Sort((a, b) =>
		{
			int byDepth = Depth(a.Key).CompareTo(Depth(b.Key));
			return byDepth != 0 ? byDepth : string.CompareOrdinal(a.Key.FullName, b.Key.FullName);
		});

		L.BeginModule(null);
		foreach (KeyValuePair<Type, MethodInfo> wrap in wraps)
		{
			List<string> modules = Modules(wrap.Key);
			foreach (string module in modules)
			{
				L.BeginModule(module);
			}
			wrap.Value.Invoke(null, new object[] { L });
			for (int i = 0; i < modules.Count; i++)
			{
				L.EndModule();
			}
		}
		L.EndModule();
	}

	// parts joined by '.', '+' or '_' (the '_' of a wrap name stands for any of them)
	static Type FindWrappedType(string[] parts, int next, string name)
	{
		name += parts[next - 1];
		if (next == parts.Length)
		{
			return typeof(LuaBinder).Assembly.GetType(name);
		}
		return FindWrappedType(parts, next + 1, name + ".")
			?? FindWrappedType(parts, next + 1, name + "+")
			?? FindWrappedType(parts, next + 1, name + "_");
	}

	static int Depth(Type t)
	{
		int depth = 0;
		for (Type b = t.BaseType; b != null; b = b.BaseType)
		{
			depth++;
		}
		return depth;
	}

	static List<string> Modules(Type t)
	{
		List<string> modules = new List<string>();
		for (Type outer = t.DeclaringType; outer != null; outer = outer.DeclaringType)
		{
			modules.Insert(0, outer.Name);
		}
		if (!string.IsNullOrEmpty(t.Namespace))
		{
			modules.InsertRange(0, t.Namespace.Split('.'));
		}
		return modules;
	}
}
