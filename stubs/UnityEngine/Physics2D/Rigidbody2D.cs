// Stand-in for Unity's UnityEngine.Rigidbody2D and RigidbodyType2D. Bodies are not simulated (the game
// moves its objects itself); a body makes its colliders take part in Physics2D's contact pass.
namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2,
	}

	public sealed class Rigidbody2D : Component
	{
		private RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
		private bool m_Simulated = true;

		public RigidbodyType2D bodyType
		{
			get { return m_BodyType; }
			set { m_BodyType = value; }
		}

		public bool isKinematic
		{
			get { return m_BodyType == RigidbodyType2D.Kinematic; }
			set { m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
		}

		/// <summary>When false, the body's colliders leave all physics (queries and contacts).</summary>
		public bool simulated
		{
			get { return m_Simulated; }
			set { m_Simulated = value; }
		}
	}
}
