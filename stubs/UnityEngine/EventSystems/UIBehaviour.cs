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

		/// <summary>Whether the component is enabled and its object active in the hierarchy.</summary>
		public virtual bool IsActive()
		{
			return enabled && gameObject != null && gameObject.activeInHierarchy;
		}
	}
}
