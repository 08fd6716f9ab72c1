// Stand-in for Unity's UnityEngine.RectTransform: a Transform laid out as a rectangle in its parent's
// rectangle. anchoredPosition, sizeDelta, anchors and pivot are kept; localPosition, offsetMin/Max and
// rect are derived from them and the parent rect as Unity does (a parent without a rect counts as a
// zero-size rect at its origin).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
		Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
		Vector2 m_pivot = new Vector2(0.5f, 0.5f);
		Vector2 m_sizeDelta = new Vector2(100f, 100f);
		Vector2 m_anchoredPosition;
		float m_z;

		internal RectTransform()
		{
		}

		internal void CopyLayout(RectTransform src)
		{
			m_anchorMin = src.m_anchorMin;
			m_anchorMax = src.m_anchorMax;
			m_pivot = src.m_pivot;
			m_sizeDelta = src.m_sizeDelta;
			m_anchoredPosition = src.m_anchoredPosition;
			m_z = src.m_z;
		}

		public Vector2 anchorMin
		{
			get { return m_anchorMin; }
			set { m_anchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return m_anchorMax; }
			set { m_anchorMax = value; }
		}

		public Vector2 pivot
		{
			get { return m_pivot; }
			set { m_pivot = value; }
		}

		public Vector2 sizeDelta
		{
			get { return m_sizeDelta; }
			set { m_sizeDelta = value; }
		}

		public Vector2 anchoredPosition
		{
			get { return m_anchoredPosition; }
			set { m_anchoredPosition = value; }
		}

		public Vector2 offsetMin
		{
			get { return m_anchoredPosition - Vector2.Scale(m_sizeDelta, m_pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				m_sizeDelta -= offset;
				m_anchoredPosition += Vector2.Scale(offset, Vector2.one - m_pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return m_anchoredPosition + Vector2.Scale(m_sizeDelta, Vector2.one - m_pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				m_sizeDelta += offset;
				m_anchoredPosition += Vector2.Scale(offset, m_pivot);
			}
		}

		/// <summary>The rectangle in this transform's local space (origin at the pivot).</summary>
		public Rect rect
		{
			get
			{
				Rect p = ParentRect();
				float w = p.width * (m_anchorMax.x - m_anchorMin.x) + m_sizeDelta.x;
				float h = p.height * (m_anchorMax.y - m_anchorMin.y) + m_sizeDelta.y;
				return new Rect(-m_pivot.x * w, -m_pivot.y * h, w, h);
			}
		}

		Rect ParentRect()
		{
			RectTransform p = m_parent as RectTransform;
			return p == null ? new Rect(0f, 0f, 0f, 0f) : p.rect;
		}

		/// <summary>Where anchoredPosition is measured from, in the parent's local space.</summary>
		Vector2 AnchorReference()
		{
			Rect p = ParentRect();
			float ax = m_anchorMin.x + (m_anchorMax.x - m_anchorMin.x) * m_pivot.x;
			float ay = m_anchorMin.y + (m_anchorMax.y - m_anchorMin.y) * m_pivot.y;
			return new Vector2(p.x + ax * p.width, p.y + ay * p.height);
		}

		internal override Vector3 GetLocalPosition()
		{
			Vector2 r = AnchorReference();
			return new Vector3(r.x + m_anchoredPosition.x, r.y + m_anchoredPosition.y, m_z);
		}

		internal override void SetLocalPosition(Vector3 value)
		{
			Vector2 r = AnchorReference();
			m_anchoredPosition = new Vector2(value.x - r.x, value.y - r.y);
			m_z = value.z;
		}

		/// <summary>Fills corners with bottom-left, top-left, top-right, bottom-right in world space.</summary>
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			if (fourCornersArray == null || fourCornersArray.Length < 4)
			{
				Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements.");
				return;
			}
			Rect r = rect;
			float x0 = r.x, y0 = r.y, x1 = r.x + r.width, y1 = r.y + r.height;
			fourCornersArray[0] = new Vector3(x0, y0, 0f);
			fourCornersArray[1] = new Vector3(x0, y1, 0f);
			fourCornersArray[2] = new Vector3(x1, y1, 0f);
			fourCornersArray[3] = new Vector3(x1, y0, 0f);
			for (int i = 0; i < 4; i++)
				fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
		}
	}
}
