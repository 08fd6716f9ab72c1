// Stand-in for Unity's UnityEngine.EventSystems.EventSystem: the current event system (the first one
// enabled), the selected object and RaycastAll. There is no input module or raycaster component:
// RaycastAll hit-tests every active Graphic with raycastTarget set, as on a screen-space overlay
// canvas (world space is screen space), topmost (last in hierarchy order) first.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

		/// <summary>No input module selects anything here, so nothing is selected.</summary>
		GameObject m_CurrentSelected = null;

		public static EventSystem current
		{
			get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_CurrentSelected; }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			s_EventSystems.Add(this);
		}

		protected override void OnDisable()
		{
			s_EventSystems.Remove(this);
			base.OnDisable();
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			List<GameObject> all = UnityPlayerLoop.AllGameObjects();
			for (int i = all.Count - 1; i >= 0; i--)
			{
				GameObject go = all[i];
				if (!go.activeInHierarchy)
					continue;
				foreach (Graphic graphic in go.GetComponents<Graphic>())
					if (graphic.Raycast(eventData.position))
					{
						RaycastResult result = new RaycastResult();
						result.gameObject = go;
						result.screenPosition = eventData.position;
						raycastResults.Add(result);
					}
			}
		}
	}
}
