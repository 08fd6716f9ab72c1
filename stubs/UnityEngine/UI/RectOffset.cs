// Stand-in for Unity's UnityEngine.RectOffset: padding around the sides of a rect.
namespace UnityEngine
{
	public class RectOffset
	{
		public int left { get; set; }

		public int top { get; set; }
	}
}
