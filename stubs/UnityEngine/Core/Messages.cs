// Stand-in machinery for Unity's script messages: finds a MonoBehaviour's message methods by name
// through reflection (private ones too; the most-derived declaration, called once) and calls them,
// logging an exception the way Unity does instead of letting it escape the loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>The overloads named name in the most-derived script class that declares one.</summary>
		static MethodInfo[] Find(Type type, string name)
		{
			lock (s_cache)
			{
				if (s_cache.TryGetValue((type, name), out MethodInfo[] found))
					return found;
				found = Array.Empty<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				{
					List<MethodInfo> list = new List<MethodInfo>();
					foreach (MethodInfo m in t.GetMethods(Flags))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
							list.Add(m);
					if (list.Count > 0)
					{
						found = list.ToArray();
						break;
					}
				}
				s_cache[(type, name)] = found;
				return found;
			}
		}

		internal static bool Has(Type type, string name)
		{
			foreach (MethodInfo m in Find(type, name))
				if (m.GetParameters().Length == 0)
					return true;
			return false;
		}

		/// <summary>Calls the parameterless message name on target; returns what it returned.</summary>
		internal static object Call(MonoBehaviour target, string name)
		{
			foreach (MethodInfo m in Find(target.GetType(), name))
				if (m.GetParameters().Length == 0)
					return Invoke(target, m, null);
			return null;
		}

		/// <summary>Calls message name with one argument (or none, if that is how it is declared).</summary>
		internal static bool Call(MonoBehaviour target, string name, object value)
		{
			MethodInfo zero = null;
			foreach (MethodInfo m in Find(target.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value)))
				{
					Invoke(target, m, new[] { value });
					return true;
				}
				if (ps.Length == 0)
					zero = m;
			}
			if (zero != null)
			{
				Invoke(target, zero, null);
				return true;
			}
			return false;
		}

		/// <summary>SendMessage to every script on go; true if one of them has the method.</summary>
		internal static bool SendToObject(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed && Call(mb, name, value))
					received = true;
			return received;
		}

		static object Invoke(MonoBehaviour target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, target);
				return null;
			}
		}
	}
}
