// Stand-in for Unity's UnityEngine.TrailRenderer: trail length in time and its end colours.
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
		float m_Time = 5f;
		Color m_StartColor = Color.white;
		Color m_EndColor = Color.white;

		public float time
		{
			get { return m_Time; }
			set { m_Time = value; }
		}

		public Color startColor
		{
			get { return m_StartColor; }
			set { m_StartColor = value; }
		}

		public Color endColor
		{
			get { return m_EndColor; }
			set { m_EndColor = value; }
		}

		/// <summary>Removes the trail's points; none are kept here.</summary>
		public void Clear()
		{
		}
	}
}
