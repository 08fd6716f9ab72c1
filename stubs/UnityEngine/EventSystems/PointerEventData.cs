// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: where a pointer is and was pressed,
// what it drags and what is under it.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}

		public Vector2 position { get; set; }

		public Vector2 pressPosition { get; set; }

		public bool dragging { get; set; }

		public GameObject pointerDrag { get; set; }

		public RaycastResult pointerCurrentRaycast { get; set; }

		/// <summary>
		/// The camera of the canvas pressed on. All UI here is hit-tested as a screen-space overlay
		/// canvas, whose event camera is none.
		/// </summary>
		public Camera pressEventCamera
		{
			get { return null; }
		}
	}
}
