// Stand-in for Unity's UnityEngine.UI.Text: a UI label's text and font settings (nothing is drawn).
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		string m_Text = string.Empty;
		Font m_Font;
		int m_FontSize = 14;
		TextAnchor m_Alignment = TextAnchor.UpperLeft;
		bool m_BestFit;
		int m_MinSize = 10;
		int m_MaxSize = 40;

		/// <summary>The text shown; setting null gives the empty string.</summary>
		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}

		public TextAnchor alignment
		{
			get { return m_Alignment; }
			set { m_Alignment = value; }
		}

		public bool resizeTextForBestFit
		{
			get { return m_BestFit; }
			set { m_BestFit = value; }
		}

		public int resizeTextMinSize
		{
			get { return m_MinSize; }
			set { m_MinSize = value; }
		}

		public int resizeTextMaxSize
		{
			get { return m_MaxSize; }
			set { m_MaxSize = value; }
		}
	}
}
