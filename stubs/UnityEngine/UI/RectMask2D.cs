// Stand-in for Unity's UnityEngine.UI.RectMask2D: clips its children to its rect (for hit tests:
// EventSystem.RaycastAll misses children outside it).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class RectMask2D : UIBehaviour
	{
	}
}
