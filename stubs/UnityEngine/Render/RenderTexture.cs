// Stand-in for Unity's UnityEngine.RenderTexture and RenderTextureFormat: a render target's settings,
// the pool of temporary targets and the active target (nothing is rendered into them).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderTextureFormat
	{
		Default = 7,
		R8 = 16
	}

	public class RenderTexture : Texture
	{
		static readonly List<RenderTexture> s_freeTemporaries = new List<RenderTexture>();

		int m_Depth;
		bool m_UseMipMap;
		bool m_AutoGenerateMips = true;

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_Width = width;
			m_Height = height;
			m_Depth = depth;
		}

		/// <summary>The render target the next draw goes to (null: the screen).</summary>
		public static RenderTexture active { get; set; }

		public int depth
		{
			get { return m_Depth; }
			set { m_Depth = value; }
		}

		public bool useMipMap
		{
			get { return m_UseMipMap; }
			set { m_UseMipMap = value; }
		}

		public bool autoGenerateMips
		{
			get { return m_AutoGenerateMips; }
			set { m_AutoGenerateMips = value; }
		}

		/// <summary>Allocates the target: there is no GPU memory here, so it always succeeds.</summary>
		public bool Create()
		{
			return true;
		}

		/// <summary>Frees the target's GPU memory; none is held here.</summary>
		public void Release()
		{
		}

		/// <summary>Marks the contents as not needed any more; no contents are kept here.</summary>
		public void DiscardContents()
		{
		}

		/// <summary>A free temporary target of this size and depth from the pool, or a new one.</summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
		{
			lock (s_freeTemporaries)
			{
				for (int i = 0; i < s_freeTemporaries.Count; i++)
				{
					RenderTexture rt = s_freeTemporaries[i];
					if (rt != null && rt.m_Width == width && rt.m_Height == height && rt.m_Depth == depthBuffer)
					{
						s_freeTemporaries.RemoveAt(i);
						return rt;
					}
				}
			}
			RenderTexture created = new RenderTexture(width, height, depthBuffer, RenderTextureFormat.Default);
			created.Create();
			return created;
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp == null)
				return;
			lock (s_freeTemporaries)
				if (!s_freeTemporaries.Contains(temp))
					s_freeTemporaries.Add(temp);
		}
	}
}
