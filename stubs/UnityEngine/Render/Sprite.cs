// Stand-in for Unity's UnityEngine.Sprite: a named area of a texture and its pixels per unit. A blank
// sprite (missing art) has an empty rect.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
		Rect m_Rect = Rect.zero;
		float m_PixelsPerUnit = 100f;

		/// <summary>A blank sprite (missing art).</summary>
		internal Sprite()
		{
		}

		public Rect rect
		{
			get { return m_Rect; }
		}

		public float pixelsPerUnit
		{
			get { return m_PixelsPerUnit; }
		}
	}
}
