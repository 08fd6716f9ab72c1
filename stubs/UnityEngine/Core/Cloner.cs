// Stand-in machinery for Unity's Object.Instantiate: a deep clone of a GameObject hierarchy and its
// components. New components get their field initializers, then their serialized fields are copied
// as Unity's serializer would (public or [SerializeField], not [NonSerialized], of a serializable
// type), with references to objects inside the cloned hierarchy remapped to the clones and lists,
// arrays and [Serializable] objects copied. Engine components copy all of their state the same way.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		/// <summary>
		/// Copying stops seven levels down here, while Unity's serializer goes ten levels deep.
		/// </summary>
		const int MaxDepth = 7;
		const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Assembly s_engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_serialized = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> s_hasRefs = new Dictionary<Type, bool>();

		static bool IsCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
		}

		internal static Object Clone(Object original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component comp)
				srcRoot = comp.m_gameObject;
			if (srcRoot == null)
				return CloneAsset(original, map);

			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(srcRoot, null, map, pairs);
			root.name = srcRoot.name + "(Clone)";
			Transform st = srcRoot.m_transform, dt = root.m_transform;
			dt.m_localRotation = st.rotation;
			dt.m_localScale = st.m_localScale;
			dt.localPosition = st.position;

			foreach (KeyValuePair<Component, Component> p in pairs)
			{
				CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
				if (p.Key is Behaviour b)
					((Behaviour)p.Value).m_enabled = b.m_enabled;
			}
			UnityPlayerLoop.RefreshHierarchy(root);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name, src.m_transform is RectTransform);
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.hideFlags = src.hideFlags;
			dst.m_activeSelf = src.m_activeSelf;
			dst.m_isPlaceholder = src.m_isPlaceholder;
			dst.m_componentsDeclared = src.m_componentsDeclared;
			map[src] = dst;
			map[src.m_transform] = dst.m_transform;

			Transform st = src.m_transform, dt = dst.m_transform;
			if (st is RectTransform srt)
				((RectTransform)dt).CopyLayout(srt);
			else
				dt.m_localPosition = st.m_localPosition;
			dt.m_localRotation = st.m_localRotation;
			dt.m_localScale = st.m_localScale;
			if (parent != null)
			{
				dt.m_parent = parent.m_transform;
				parent.m_transform.m_children.Add(dt);
				dst.m_scene = parent.m_scene;
				UnityPlayerLoop.RemoveRoot(dst);
			}

			foreach (Component c in src.m_components.ToArray())
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = dst;
				dst.m_components.Add(n);
				UnityPlayerLoop.Register(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.m_children.ToArray())
				if (!child.m_destroyed)
					CopyTree(child.m_gameObject, dst, map, pairs);
			return dst;
		}

		static Object CloneAsset(Object original, Dictionary<object, object> map)
		{
			Object copy = original.CloneAsset();
			map[original] = copy;
			CopyFields(original, copy, original.GetType(), map, 0);
			copy.m_destroyed = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>The serialized fields of a script type (public or [SerializeField]; engine bases excluded).</summary>
		internal static FieldInfo[] SerializedFields(Type type)
		{
			lock (s_serialized)
			{
				if (s_serialized.TryGetValue(type, out FieldInfo[] found))
					return found;
				List<FieldInfo> list = new List<FieldInfo>();
				for (Type t = type; t != null && t.Assembly != s_engine && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(DeclaredFields))
						if (IsUserSerialized(f))
							list.Add(f);
				found = list.ToArray();
				s_serialized[type] = found;
				return found;
			}
		}

		static bool IsUserSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
				return false;
			return IsSerializableType(f.FieldType, true);
		}

		static bool IsSerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
			if (t.IsGenericType)
				return allowCollection && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0], false);
			if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object))
				return false;
			if (t.Assembly == s_engine)
				return true;
			if (t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System", StringComparison.Ordinal)))
				return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType) && !IsCore(t); t = t.BaseType)
			{
				bool engine = t.Assembly == s_engine;
				foreach (FieldInfo f in t.GetFields(DeclaredFields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!engine && !IsUserSerialized(f))
						continue;
					if (TryCopy(f.GetValue(src), map, engine, depth, out object copy))
						f.SetValue(dst, copy);
				}
			}
		}

		static bool TryCopy(object value, Dictionary<object, object> map, bool engine, int depth, out object result)
		{
			result = value;
			// A null is kept as null; in a Unity clone, a null serialized list, array or
			// [Serializable] class field comes back empty or as a new instance.
			if (value == null)
				return true;
			if (value is Object o)
			{
				if (map.TryGetValue(o, out object mapped))
					result = mapped;
				return true;
			}
			Type vt = value.GetType();
			if (vt.IsPrimitive || vt.IsEnum || value is string)
				return true;
			if (value is Delegate)
				return false;
			if (vt.IsValueType)
			{
				if (depth >= MaxDepth || !HasReferenceFields(vt))
					return true;
				result = RuntimeHelpers.GetObjectValue(value);
				CopyFields(value, result, vt, map, depth + 1);
				return true;
			}
			if (depth >= MaxDepth)
				return false;
			if (vt.IsArray)
			{
				Array a = (Array)value;
				if (vt.GetArrayRank() != 1)
				{
					result = a.Clone();
					return true;
				}
				Type elem = vt.GetElementType();
				if (typeof(Delegate).IsAssignableFrom(elem))
					return false;
				Array n = Array.CreateInstance(elem, a.Length);
				for (int i = 0; i < a.Length; i++)
					if (TryCopy(a.GetValue(i), map, engine, depth + 1, out object item))
						n.SetValue(item, i);
				result = n;
				return true;
			}
			if (vt.IsGenericType)
			{
				Type def = vt.GetGenericTypeDefinition();
				Type[] args = vt.GetGenericArguments();
				if (def == typeof(List<>))
				{
					if (typeof(Delegate).IsAssignableFrom(args[0]))
						return false;
					IList n = (IList)Activator.CreateInstance(vt);
					foreach (object item in (IList)value)
						if (TryCopy(item, map, engine, depth + 1, out object copy))
							n.Add(copy);
					result = n;
					return true;
				}
				if (engine && def == typeof(Dictionary<,>))
				{
					if (typeof(Delegate).IsAssignableFrom(args[1]))
						return false;
					IDictionary n = (IDictionary)Activator.CreateInstance(vt);
					foreach (DictionaryEntry e in (IDictionary)value)
						if (TryCopy(e.Key, map, engine, depth + 1, out object k) && TryCopy(e.Value, map, engine, depth + 1, out object v))
							n[k] = v;
					result = n;
					return true;
				}
			}
			if (!IsSerializableType(vt, false) || vt.IsGenericType && vt.Assembly != s_engine)
				return false;
			// The copy is built from the value's runtime type, so a derived instance stays
			// derived; Unity's serializer rebuilds such a field as its declared type and drops the
			// derived part.
			object instance = NewInstance(vt);
			CopyFields(value, instance, vt, map, depth + 1);
			result = instance;
			return true;
		}

		static object NewInstance(Type t)
		{
			if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(t, true);
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		static bool HasReferenceFields(Type t)
		{
			lock (s_hasRefs)
			{
				if (s_hasRefs.TryGetValue(t, out bool has))
					return has;
				s_hasRefs[t] = false;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum && (!f.FieldType.IsValueType || HasReferenceFields(f.FieldType)))
					{
						has = true;
						break;
					}
				s_hasRefs[t] = has;
				return has;
			}
		}
	}
}
