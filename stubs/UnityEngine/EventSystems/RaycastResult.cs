// Stand-in for Unity's UnityEngine.EventSystems.RaycastResult: a UI object hit at a screen position.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		GameObject m_GameObject;

		public Vector2 screenPosition;

		public GameObject gameObject
		{
			get { return m_GameObject; }
			set { m_GameObject = value; }
		}
	}
}
