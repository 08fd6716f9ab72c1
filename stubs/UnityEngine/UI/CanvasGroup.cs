// Stand-in for Unity's UnityEngine.CanvasGroup: alpha, interactivity and raycast blocking shared by a
// UI subtree (EventSystem.RaycastAll skips what a group with blocksRaycasts off covers).
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;
		bool m_Interactable = true;
		bool m_BlocksRaycasts = true;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = value; }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}
	}
}
