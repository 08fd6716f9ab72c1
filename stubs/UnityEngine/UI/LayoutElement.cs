// Stand-in for Unity's UnityEngine.UI.LayoutElement: the minimum and preferred size a layout gives an
// element (-1: not set).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		float m_MinWidth = -1f;
		float m_MinHeight = -1f;
		float m_PreferredWidth = -1f;
		float m_PreferredHeight = -1f;

		public float minWidth
		{
			get { return m_MinWidth; }
			set { m_MinWidth = value; }
		}

		public float minHeight
		{
			get { return m_MinHeight; }
			set { m_MinHeight = value; }
		}

		public float preferredWidth
		{
			get { return m_PreferredWidth; }
			set { m_PreferredWidth = value; }
		}

		public float preferredHeight
		{
			get { return m_PreferredHeight; }
			set { m_PreferredHeight = value; }
		}
	}
}
