// Stand-in for Unity's UnityEngine.SpriteRenderer: the sprite and tint of a 2D sprite.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		Sprite m_Sprite;
		Color m_Color = Color.white;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}
	}
}
