// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour: the base of the UI components, a
// MonoBehaviour whose lifecycle messages the UI classes override.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDisable()
		{
		}

		/// <summary>Whether the component is active and enabled (Unity's isActiveAndEnabled): its OnEnable has run, and its
		/// OnDisable not since (false in the Awake of a parent's component, before the object's own OnEnable).</summary>
		public virtual bool IsActive()
		{
			return m_live;
		}
	}
}
