// Stand-in for Unity's UnityEngine.Material: a shader with its property values (colours, floats,
// textures by property id) and render queue. "_Color" starts white, as shaders declare it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		static readonly int s_color = Shader.PropertyToID("_Color");
		static readonly int s_mainTex = Shader.PropertyToID("_MainTex");

		Shader m_Shader;
		int m_RenderQueue = 2000;
		Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		Dictionary<int, Color> m_Colors = new Dictionary<int, Color> { { s_color, Color.white } };
		Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();

		/// <summary>A blank material (missing art).</summary>
		internal Material()
		{
		}

		public Material(Shader shader)
		{
			m_Shader = shader;
		}

		public Material(Material source)
		{
			name = source.name;
			m_Shader = source.m_Shader;
			m_RenderQueue = source.m_RenderQueue;
			m_Floats = new Dictionary<int, float>(source.m_Floats);
			m_Colors = new Dictionary<int, Color>(source.m_Colors);
			m_Textures = new Dictionary<int, Texture>(source.m_Textures);
		}

		public Shader shader
		{
			get { return m_Shader; }
			set { m_Shader = value; }
		}

		public int renderQueue
		{
			get { return m_RenderQueue; }
			set { m_RenderQueue = value; }
		}

		/// <summary>
		/// color and mainTexture always use _Color and _MainTex here, whereas in Unity a shader can
		/// mark other properties as its main colour and main texture.
		/// </summary>
		public Color color
		{
			get
			{
				m_Colors.TryGetValue(s_color, out Color c);
				return c;
			}
			set { m_Colors[s_color] = value; }
		}

		public Texture mainTexture
		{
			get
			{
				m_Textures.TryGetValue(s_mainTex, out Texture t);
				return t;
			}
			set { m_Textures[s_mainTex] = value; }
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(Shader.PropertyToID(name), value);
		}

		public void SetFloat(int nameID, float value)
		{
			m_Floats[nameID] = value;
		}

		public void SetColor(string name, Color value)
		{
			m_Colors[Shader.PropertyToID(name)] = value;
		}
	}
}
