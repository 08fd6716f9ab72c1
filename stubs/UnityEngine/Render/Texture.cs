// Stand-in for Unity's UnityEngine.Texture and FilterMode: an image's size and sampling mode (no
// pixels are kept). A blank texture (missing art) is 0 x 0.
namespace UnityEngine
{
	public enum FilterMode
	{
		Bilinear = 1
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;
		FilterMode m_FilterMode = FilterMode.Bilinear;

		/// <summary>A blank texture (missing art).</summary>
		internal Texture()
		{
		}

		public int width
		{
			get { return m_Width; }
		}

		public int height
		{
			get { return m_Height; }
		}

		public FilterMode filterMode
		{
			get { return m_FilterMode; }
			set { m_FilterMode = value; }
		}
	}
}
