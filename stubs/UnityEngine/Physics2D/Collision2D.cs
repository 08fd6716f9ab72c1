// Stand-in for Unity's UnityEngine.Collision2D and ContactPoint2D: what OnCollisionEnter2D receives.
// 'collider' is the other object's collider, 'otherCollider' the receiver's own; contact normals point
// from the other collider towards the receiver.
namespace UnityEngine
{
	public struct ContactPoint2D
	{
		private Vector2 m_Point;
		private Vector2 m_Normal;
		private Collider2D m_Collider;
		private Collider2D m_OtherCollider;

		internal ContactPoint2D(Vector2 point, Vector2 normal, Collider2D collider, Collider2D otherCollider)
		{
			m_Point = point;
			m_Normal = normal;
			m_Collider = collider;
			m_OtherCollider = otherCollider;
		}

		public Vector2 point { get { return m_Point; } }
		public Vector2 normal { get { return m_Normal; } }
		public Collider2D collider { get { return m_Collider; } }
		public Collider2D otherCollider { get { return m_OtherCollider; } }
	}

	public class Collision2D
	{
		private readonly Collider2D m_Collider;
		private readonly Collider2D m_OtherCollider;
		private readonly Rigidbody2D m_Rigidbody;
		private readonly Rigidbody2D m_OtherRigidbody;
		private readonly ContactPoint2D[] m_Contacts;

		internal Collision2D(Collider2D collider, Collider2D otherCollider, Rigidbody2D rigidbody, Rigidbody2D otherRigidbody, ContactPoint2D[] contacts)
		{
			m_Collider = collider;
			m_OtherCollider = otherCollider;
			m_Rigidbody = rigidbody;
			m_OtherRigidbody = otherRigidbody;
			m_Contacts = contacts;
		}

		public Collider2D collider { get { return m_Collider; } }
		public Collider2D otherCollider { get { return m_OtherCollider; } }
		public Rigidbody2D rigidbody { get { return m_Rigidbody; } }
		public Rigidbody2D otherRigidbody { get { return m_OtherRigidbody; } }
		/// <summary>
		/// contacts returns the same stored array on every read, so a caller that changes it
		/// changes it for every later reader; Unity builds a new array each time.
		/// </summary>
		public ContactPoint2D[] contacts { get { return m_Contacts; } }

		public GameObject gameObject
		{
			get { return m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider.gameObject; }
		}

		public Transform transform
		{
			get { return m_Rigidbody != null ? m_Rigidbody.transform : m_Collider.transform; }
		}
	}
}
