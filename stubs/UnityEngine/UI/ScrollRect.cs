// Stand-in for Unity's UnityEngine.UI.ScrollRect: the scrolled content and the scroll position, from
// (0, 0) at the bottom left to (1, 1) at the top right. Nothing is laid out here, so the position is
// kept as set rather than worked out from the content's size.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		RectTransform m_Content;
		Vector2 m_NormalizedPosition;

		public RectTransform content
		{
			get { return m_Content; }
			set { m_Content = value; }
		}

		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set { m_NormalizedPosition = value; }
		}

		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set { m_NormalizedPosition.y = value; }
		}
	}
}
