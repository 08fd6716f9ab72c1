// Stand-in for Unity's UnityEngine.TextMesh and TextAnchor: 3D text state (nothing is drawn).
namespace UnityEngine
{
	/// <summary>
	/// Only the upper row of anchors is defined here; Unity's TextAnchor also has middle and lower
	/// rows.
	/// </summary>
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2
	}

	public sealed class TextMesh : Component
	{
		string m_Text = string.Empty;
		Color m_Color = Color.white;
		float m_CharacterSize = 1f;
		int m_FontSize;
		Font m_Font;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public float characterSize
		{
			get { return m_CharacterSize; }
			set { m_CharacterSize = value; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}
	}
}
