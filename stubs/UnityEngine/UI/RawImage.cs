// Stand-in for Unity's UnityEngine.UI.RawImage: the part of its texture a UI image shows.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Rect uvRect
		{
			get { return m_UVRect; }
			set { m_UVRect = value; }
		}
	}
}
