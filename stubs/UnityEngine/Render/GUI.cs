// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUISkin, GUIStyle, GUIStyleState): the
// skin's label style state; Label draws nothing here.
namespace UnityEngine
{
	public static class GUI
	{
		static GUISkin s_Skin;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin == null)
					s_Skin = new GUISkin();
				return s_Skin;
			}
		}

		public static void Label(Rect position, string text)
		{
		}
	}

	public sealed class GUISkin : Object
	{
		readonly GUIStyle m_Label = new GUIStyle();

		public GUIStyle label
		{
			get { return m_Label; }
		}
	}

	public sealed class GUIStyle
	{
		readonly GUIStyleState m_Normal = new GUIStyleState();

		public GUIStyleState normal
		{
			get { return m_Normal; }
		}

		/// <summary>The font size in points; 0 means the font's own size.</summary>
		public int fontSize { get; set; }
	}

	public sealed class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}
}
