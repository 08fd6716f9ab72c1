// Stand-in for Unity's UnityEngine.UI.Slider: a value kept between the slider's minimum (0) and
// maximum (1).
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		float m_MinValue = 0f;
		float m_MaxValue = 1f;
		float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
		}
	}
}
