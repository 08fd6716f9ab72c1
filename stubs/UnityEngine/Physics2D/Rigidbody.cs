// Stand-in for Unity's 3D UnityEngine.Rigidbody (spin only: torques change angularVelocity, which turns
// the transform each frame) and UnityEngine.ForceMode. Unit mass and inertia.
namespace UnityEngine
{
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2,
	}

	public sealed class Rigidbody : Component
	{
		private Vector3 m_AngularVelocity;
		private float m_MaxAngularVelocity = 7f;
		private float m_AngularDrag = 0.05f;

		/// <summary>Radians per second, world space.</summary>
		public Vector3 angularVelocity
		{
			get { return m_AngularVelocity; }
			set
			{
				m_AngularVelocity = Clamp(value);
				Physics2D.Track(this);
			}
		}

		public float maxAngularVelocity
		{
			get { return m_MaxAngularVelocity; }
			set { m_MaxAngularVelocity = value; }
		}

		/// <summary>Adds a torque given in the body's own axes.</summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
			Vector3 w = transform.rotation * torque;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration)
				w *= Time.fixedDeltaTime;
			angularVelocity = m_AngularVelocity + w;
		}

		Vector3 Clamp(Vector3 w)
		{
			float mag = w.magnitude;
			return mag > m_MaxAngularVelocity && mag > 0f ? w * (m_MaxAngularVelocity / mag) : w;
		}

		/// <summary>One step: turn by the angular velocity over dt, then apply the angular drag.</summary>
		internal void Step(float dt)
		{
			float speed = m_AngularVelocity.magnitude;
			if (speed <= 0f)
				return;
			transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, m_AngularVelocity) * transform.rotation;
			m_AngularVelocity *= 1f / (1f + dt * m_AngularDrag);
		}
	}
}
