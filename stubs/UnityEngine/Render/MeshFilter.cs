// Stand-in for Unity's UnityEngine.MeshFilter: holds the mesh of a MeshRenderer.
using System;

namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;
		/// <summary>m_Mesh is this filter's own mesh (made or set through mesh).</summary>
		[NonSerialized]
		bool m_MeshIsInstance;

		/// <summary>This filter's own mesh: a shared one is copied on first access, a missing one made.</summary>
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
				{
					m_Mesh = new Mesh();
					m_MeshIsInstance = true;
				}
				else if (!m_MeshIsInstance)
				{
					m_Mesh = Instantiate(m_Mesh);
					m_MeshIsInstance = true;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				m_MeshIsInstance = true;
			}
		}
	}
}
