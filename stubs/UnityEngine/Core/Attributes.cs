// Stand-in for Unity's script attributes: HideInInspector, RequireComponent, ExecuteInEditMode,
// SerializeField, PropertyAttribute and TooltipAttribute, and for UnityException.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's HideInInspector, this one has no AttributeUsage, so it can be placed on any
	/// target, not only on fields.
	/// </summary>
	public class HideInInspector : Attribute
	{
	}

	public sealed class SerializeField : Attribute
	{
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	/// <summary>AddComponent first adds the listed component types when the object lacks them.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	/// <summary>
	/// Unlike Unity's PropertyAttribute, this one has no order property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;

		public TooltipAttribute(string tooltip)
		{
			this.tooltip = tooltip;
		}
	}

	public class UnityException : Exception
	{
		/// <summary>
		/// Unity also has parameterless and inner-exception constructors; this stub has only this
		/// one.
		/// </summary>
		public UnityException(string message) : base(message)
		{
		}
	}
}
