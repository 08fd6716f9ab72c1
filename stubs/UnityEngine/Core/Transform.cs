// Stand-in for Unity's UnityEngine.Transform (and the Space enum): position, rotation and scale in a
// parent/child tree. World values are real maths through the parent chain (each level applies scale,
// then rotation, then translation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		internal Transform()
		{
		}

		// ---- tree -------------------------------------------------------------------------------

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_parent != null)
					t = t.m_parent;
				return t;
			}
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_children.Count)
				throw new UnityException("Transform child out of bounds");
			return m_children[index];
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_parent)
				return;
			for (Transform t = parent; t != null; t = t.m_parent)
				if (t == this)
				{
					Debug.LogError("Cannot set the parent of " + name + " to itself or one of its children.");
					return;
				}
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;

			if (m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = parent;
			if (parent != null)
			{
				parent.m_children.Add(this);
				m_gameObject.SetSceneRecursive(parent.m_gameObject.m_scene);
			}
			UnityPlayerLoop.MoveToRootEnd(m_gameObject);

			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				m_localScale = parent == null ? scale : DivideScale(scale, parent.lossyScale);
			}
			UnityPlayerLoop.RefreshHierarchy(m_gameObject);
		}

		public void DetachChildren()
		{
			foreach (Transform child in m_children.ToArray())
				child.SetParent(null, true);
		}

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t.m_parent)
				if (t == parent)
					return true;
			return false;
		}

		public int GetSiblingIndex()
		{
			return m_parent == null ? UnityPlayerLoop.RootIndex(m_gameObject) : m_parent.m_children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			// For a root object this stub does nothing and returns, whereas Unity reorders that
			// root among the scene's root objects.
			if (m_parent == null)
				return;
			List<Transform> list = m_parent.m_children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling()
		{
			if (m_parent == null)
				UnityPlayerLoop.MoveToRootEnd(m_gameObject);
			else
				SetSiblingIndex(m_parent.m_children.Count);
		}

		/// <summary>Finds a descendant by name or "a/b" path (inactive ones too).</summary>
		public Transform Find(string n)
		{
			// On a placeholder GameObject, this stub creates any missing children on the path as
			// placeholders and returns the last one. Unity's Find gives null when no child
			// matches.
			return FindPath(n, m_gameObject.m_isPlaceholder);
		}

		/// <summary>Follows path; on a placeholder, missing children are created as placeholders.</summary>
		internal Transform FindPath(string path, bool createMissing)
		{
			if (path == null)
				throw new ArgumentNullException("n");
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform child in current.m_children)
					if (child.name == part && !child.m_destroyed)
					{
						next = child;
						break;
					}
				if (next == null)
				{
					if (!createMissing || !current.m_gameObject.m_isPlaceholder)
						return null;
					next = UnityPlayerLoop.CreatePlaceholder(part).transform;
					next.SetParent(current, false);
				}
				current = next;
			}
			return current;
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < m_children.Count; i++)
				yield return m_children[i];
		}

		// ---- local values -----------------------------------------------------------------------

		public Vector3 localPosition
		{
			get { return GetLocalPosition(); }
			set { SetLocalPosition(value); }
		}

		internal virtual Vector3 GetLocalPosition()
		{
			return m_localPosition;
		}

		internal virtual void SetLocalPosition(Vector3 value)
		{
			m_localPosition = value;
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
			set { m_localRotation = Quaternion.Euler(value); }
		}

		// ---- world values -----------------------------------------------------------------------

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_localScale;
				for (Transform t = m_parent; t != null; t = t.m_parent)
					s = Vector3.Scale(s, t.m_localScale);
				return s;
			}
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = FromTo(Vector3.up, value); }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
			set { rotation = FromTo(Vector3.right, value); }
		}

		/// <summary>
		/// In this stub, setting forward applies the shortest-arc turn from Vector3.forward to the
		/// value. Unity uses Quaternion.LookRotation instead, so the roll about the new forward
		/// axis can come out different.
		/// </summary>
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = FromTo(Vector3.forward, value); }
		}

		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			Vector3 axis = Vector3.Cross(from, to);
			float angle = Vector3.Angle(from, to);
			if (axis.sqrMagnitude < 1e-12f)
			{
				if (angle < 90f)
					return Quaternion.identity;
				axis = Vector3.Cross(from, Vector3.right);
				if (axis.sqrMagnitude < 1e-12f)
					axis = Vector3.Cross(from, Vector3.up);
			}
			return Quaternion.AngleAxis(angle, axis.normalized);
		}

		// ---- changes ----------------------------------------------------------------------------

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
				m_localRotation = m_localRotation * q;
			else
				rotation = q * rotation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis);
			else
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		// ---- conversions ------------------------------------------------------------------------

		public Vector3 TransformPoint(Vector3 p)
		{
			for (Transform t = this; t != null; t = t.m_parent)
				p = t.m_localRotation * Vector3.Scale(t.m_localScale, p) + t.localPosition;
			return p;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null)
				p = m_parent.InverseTransformPoint(p);
			return DivideScale(Quaternion.Inverse(m_localRotation) * (p - localPosition), m_localScale);
		}

		public Vector3 TransformVector(Vector3 v)
		{
			for (Transform t = this; t != null; t = t.m_parent)
				v = t.m_localRotation * Vector3.Scale(t.m_localScale, v);
			return v;
		}

		static Vector3 DivideScale(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}
	}
}
