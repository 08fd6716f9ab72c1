// Stand-in for Unity's UnityEngine.UI.LayoutGroup, HorizontalOrVerticalLayoutGroup,
// VerticalLayoutGroup and GridLayoutGroup: the padding, spacing and cell size of automatic layouts.
// Nothing is laid out here: SetLayoutVertical does nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		RectOffset m_Padding = new RectOffset();

		public RectOffset padding
		{
			get { return m_Padding; }
			set { m_Padding = value; }
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		float m_Spacing;

		public float spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public void SetLayoutVertical()
		{
		}
	}

	public class GridLayoutGroup : LayoutGroup
	{
		Vector2 m_CellSize = new Vector2(100f, 100f);
		Vector2 m_Spacing = Vector2.zero;

		public Vector2 cellSize
		{
			get { return m_CellSize; }
			set { m_CellSize = value; }
		}

		public Vector2 spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}
	}
}
