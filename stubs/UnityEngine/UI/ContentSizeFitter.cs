// Stand-in for Unity's UnityEngine.UI.ContentSizeFitter: sizes its object to its content. Nothing is
// laid out here: SetLayoutHorizontal and SetLayoutVertical do nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ContentSizeFitter : UIBehaviour
	{
		public void SetLayoutHorizontal()
		{
		}

		public void SetLayoutVertical()
		{
		}
	}
}
