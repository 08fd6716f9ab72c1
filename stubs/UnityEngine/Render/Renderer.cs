// Stand-in for Unity's UnityEngine.Renderer: the switch, sorting and material state of something
// drawn (nothing is drawn here). Sorting layer names and ids are paired on first use ("Default" is 0),
// standing in for the project's sorting-layer settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		static readonly List<string> s_sortingLayers = new List<string> { "Default" };

		bool m_Enabled = true;
		int m_SortingOrder;
		int m_SortingLayerID;
		Material m_Material;
		/// <summary>m_Material is this renderer's own copy (made or set through material).</summary>
		[NonSerialized]
		bool m_MaterialIsInstance;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public int sortingOrder
		{
			get { return m_SortingOrder; }
			set { m_SortingOrder = value; }
		}

		public int sortingLayerID
		{
			get { return m_SortingLayerID; }
			set { m_SortingLayerID = value; }
		}

		public string sortingLayerName
		{
			get
			{
				lock (s_sortingLayers)
					return m_SortingLayerID >= 0 && m_SortingLayerID < s_sortingLayers.Count ? s_sortingLayers[m_SortingLayerID] : string.Empty;
			}
			set
			{
				lock (s_sortingLayers)
				{
					int id = s_sortingLayers.IndexOf(value);
					if (id < 0)
					{
						id = s_sortingLayers.Count;
						s_sortingLayers.Add(value);
					}
					m_SortingLayerID = id;
				}
			}
		}

		/// <summary>The material as set, shared with what set it (not copied).</summary>
		public Material sharedMaterial
		{
			get { return m_Material; }
			set
			{
				m_Material = value;
				m_MaterialIsInstance = false;
			}
		}

		/// <summary>This renderer's own material: the shared one is copied on first access.</summary>
		public Material material
		{
			get
			{
				if (m_Material != null && !m_MaterialIsInstance)
				{
					m_Material = new Material(m_Material);
					m_MaterialIsInstance = true;
				}
				return m_Material;
			}
			set
			{
				m_Material = value;
				m_MaterialIsInstance = true;
			}
		}
	}
}
