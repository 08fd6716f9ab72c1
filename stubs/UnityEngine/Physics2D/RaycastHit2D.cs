// Stand-in for Unity's UnityEngine.RaycastHit2D: one hit of a Physics2D cast; false when nothing was hit.
namespace UnityEngine
{
	/// <summary>
	/// One Physics2D cast hit whose rigidbody and transform come from the collider's attached
	/// Rigidbody2D, and which converts to false when no collider was hit.
	/// </summary>
	public struct RaycastHit2D
	{
		private Vector2 m_Centroid;
		private Vector2 m_Point;
		private Vector2 m_Normal;
		private float m_Distance;
		private float m_Fraction;
		private Collider2D m_Collider;

		internal RaycastHit2D(Vector2 centroid, Vector2 point, Vector2 normal, float distance, float fraction, Collider2D collider)
		{
			m_Centroid = centroid;
			m_Point = point;
			m_Normal = normal;
			m_Distance = distance;
			m_Fraction = fraction;
			m_Collider = collider;
		}

		/// <summary>Where the cast shape's centre was when it hit.</summary>
		public Vector2 centroid { get { return m_Centroid; } }
		public Vector2 point { get { return m_Point; } }
		public Vector2 normal { get { return m_Normal; } }
		public float distance { get { return m_Distance; } }
		public float fraction { get { return m_Fraction; } }
		public Collider2D collider { get { return m_Collider; } }

		public Rigidbody2D rigidbody
		{
			get { return m_Collider != null ? m_Collider.attachedRigidbody : null; }
		}

		public Transform transform
		{
			get
			{
				Rigidbody2D body = rigidbody;
				if (body != null)
					return body.transform;
				return m_Collider != null ? m_Collider.transform : null;
			}
		}

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.m_Collider != null;
		}
	}
}
