// Stand-in for Unity's UnityEngine.Mesh: vertex, uv, colour and triangle arrays (handed out and
// taken in as copies, as Unity does) and bounds computed from the vertices.
using System;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector2[] m_UV = new Vector2[0];
		Vector2[] m_UV2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		int[] m_Triangles = new int[0];
		Bounds m_Bounds;

		public Mesh()
		{
		}

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set { m_Vertices = Copy(value); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])m_UV.Clone(); }
			set { m_UV = Copy(value); }
		}

		public Vector2[] uv2
		{
			get { return (Vector2[])m_UV2.Clone(); }
			set { m_UV2 = Copy(value); }
		}

		public Color[] colors
		{
			get { return (Color[])m_Colors.Clone(); }
			set { m_Colors = Copy(value); }
		}

		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			// Setting triangles leaves bounds unchanged until RecalculateBounds is called, unlike
			// Unity, where assigning triangles recalculates the bounds.
			set { m_Triangles = Copy(value); }
		}

		public int vertexCount
		{
			get { return m_Vertices.Length; }
		}

		public Bounds bounds
		{
			get { return m_Bounds; }
		}

		public void RecalculateBounds()
		{
			Bounds b = new Bounds();
			if (m_Vertices.Length > 0)
			{
				Vector3 min = m_Vertices[0], max = m_Vertices[0];
				foreach (Vector3 v in m_Vertices)
				{
					min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
					max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
				}
				b.SetMinMax(min, max);
			}
			m_Bounds = b;
		}

		static T[] Copy<T>(T[] value)
		{
			return value == null ? new T[0] : (T[])value.Clone();
		}
	}
}
