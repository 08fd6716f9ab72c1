// Stand-in for Unity's UnityEngine.Font: a font asset and the material its glyphs are drawn with.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		Material m_Material;

		public Font()
		{
		}

		public Material material
		{
			get { return m_Material; }
			set { m_Material = value; }
		}
	}
}
