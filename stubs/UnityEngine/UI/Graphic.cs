// Stand-in for Unity's UnityEngine.UI.Graphic and MaskableGraphic: the colour, material and
// raycast-target state of a UI element (nothing is drawn), and the hit test EventSystem.RaycastAll
// uses.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultGraphicMaterial;

		Material m_Material;
		Color m_Color = Color.white;
		bool m_RaycastTarget = true;

		/// <summary>The material of graphics that have none of their own, shared by all of them.</summary>
		static Material defaultGraphicMaterial
		{
			get
			{
				if (s_DefaultGraphicMaterial == null)
				{
					s_DefaultGraphicMaterial = new Material(Shader.Find("UI/Default"));
					s_DefaultGraphicMaterial.renderQueue = 3000;
				}
				return s_DefaultGraphicMaterial;
			}
		}

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
			set { m_Material = value; }
		}

		/// <summary>
		/// Whether screenPoint hits this graphic: it is active, a raycast target, the point lies in its
		/// rect, and no enabled CanvasGroup above it blocks raycasts and no enabled RectMask2D above it
		/// clips the point away.
		/// </summary>
		internal bool Raycast(Vector2 screenPoint)
		{
			if (!IsActive() || !m_RaycastTarget || !Contains(transform as RectTransform, screenPoint))
				return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
					if (group.enabled && !group.blocksRaycasts)
						return false;
				foreach (RectMask2D mask in t.GetComponents<RectMask2D>())
					if (mask.IsActive() && !Contains(t as RectTransform, screenPoint))
						return false;
			}
			return true;
		}

		static bool Contains(RectTransform rectTransform, Vector2 screenPoint)
		{
			if (rectTransform == null)
				return false;
			Vector3 local = rectTransform.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rectTransform.position.z));
			return rectTransform.rect.Contains(new Vector2(local.x, local.y));
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}
}
