// Stand-in for Unity's UnityEngine.UI.Selectable: whether a control is interactable and the graphic
// it tints. As the editor does when the component is added, a Selectable without a target graphic
// takes its object's Graphic (an Image on a placeholder object).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		bool m_Interactable = true;
		Graphic m_TargetGraphic;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		protected override void Awake()
		{
			base.Awake();
			if (m_TargetGraphic == null)
			{
				Graphic graphic = GetComponent<Graphic>();
				m_TargetGraphic = graphic != null ? graphic : GetComponent<Image>();
			}
		}
	}
}
