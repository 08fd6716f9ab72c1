// Stand-in for Unity's UnityEngine.Collider2D, BoxCollider2D and CircleCollider2D: shapes placed by
// their transform (offset and size scaled, turned and moved as the transform does), registered with
// Physics2D while enabled on an active object.
namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		private Vector2 m_Offset;
		private bool m_IsTrigger;

		public Vector2 offset
		{
			get { return m_Offset; }
			set { m_Offset = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		/// <summary>The Rigidbody2D on this object or the nearest parent that has one.</summary>
		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
					if (body != null)
						return body;
				}
				return null;
			}
		}

		/// <summary>World-space box around the shape; empty while the collider is not enabled on an active object.</summary>
		public Bounds bounds
		{
			get
			{
				Shape2D shape = IsLive() ? GetShape() : null;
				if (shape == null)
					return new Bounds();
				shape.GetAabb(out Vector2 min, out Vector2 max);
				float z = transform.position.z;
				Bounds b = new Bounds();
				b.SetMinMax(new Vector3(min.x, min.y, z), new Vector3(max.x, max.y, z));
				return b;
			}
		}

		public bool OverlapPoint(Vector2 point)
		{
			Shape2D shape = IsLive() ? GetShape() : null;
			return shape != null && shape.Contains(point);
		}

		internal bool IsLive()
		{
			return !m_destroyed && enabled && gameObject != null && gameObject.activeInHierarchy;
		}

		/// <summary>The collider's shape in world space (null for a collider without one).</summary>
		internal virtual Shape2D GetShape()
		{
			return null;
		}

		internal override void CallOnEnable()
		{
			base.CallOnEnable();
			Physics2D.Register(this);
		}

		internal override void CallOnDisable()
		{
			Physics2D.Unregister(this);
			base.CallOnDisable();
		}

		internal override void CallOnDestroy()
		{
			Physics2D.Unregister(this);
			base.CallOnDestroy();
		}
	}

	public sealed class BoxCollider2D : Collider2D
	{
		private Vector2 m_Size = new Vector2(1f, 1f);

		public Vector2 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal override Shape2D GetShape()
		{
			Transform t = transform;
			Vector2 h = m_Size * 0.5f;
			Vector2 o = offset;
			Vector2[] corners =
			{
				t.TransformPoint(new Vector3(o.x - h.x, o.y - h.y, 0f)),
				t.TransformPoint(new Vector3(o.x + h.x, o.y - h.y, 0f)),
				t.TransformPoint(new Vector3(o.x + h.x, o.y + h.y, 0f)),
				t.TransformPoint(new Vector3(o.x - h.x, o.y + h.y, 0f)),
			};
			return Shape2D.Polygon(corners);
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		private float m_Radius = 0.5f;

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal override Shape2D GetShape()
		{
			Transform t = transform;
			Vector3 scale = t.lossyScale;
			float s = System.Math.Max(System.Math.Abs(scale.x), System.Math.Abs(scale.y));
			return Shape2D.Circle(t.TransformPoint(offset), m_Radius * s);
		}
	}
}
