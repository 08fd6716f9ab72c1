/*
 * Shows a render-texture effect for a Unit on a flat quad placed as a child of the unit.
 * FindOrCreate reuses the child named after the effect type, or builds one.
 * RTEffectGenerator.Create returns the RenderTexture and may change the width and height through
 * ref. Init sizes the quad from those values and textures it with a material on shader
 * "RTEffect/Render". OnDestroy frees the material, mesh and texture, and Update can pulse the
 * alpha.
 */
using UnityEngine;

public class RTEffectRenderer: MonoBehaviour
{
	public bool alphaBreath = false;
	public RenderTexture m_RT;
	private Material m_Material;
	private Mesh m_Mesh;

	/// <summary>
	/// The match is by child name only; a child of that name without this component returns null.
	/// </summary>
	public static RTEffectRenderer FindOrCreate(Unit target, RTEffectType type)
	{
		Transform tf  = target.transform.Find(type + "Renderer");
		if (tf == null)
			return _Create(target, type);

		return tf.GetComponent<RTEffectRenderer>();
	}

	private static RTEffectRenderer _Create(Unit target, RTEffectType type)
	{
		// 得到具体类型的RT
		Vector3 boundScale = target.bound.size;
		float orgWidth = boundScale.x;
		float orgHeight = boundScale.y;
		// Width and height start from the unit's bound size and take whatever the generator writes
		// back.
		RenderTexture rt = RTEffectGenerator.Inst().Create(type, target.gameObject, ref orgWidth, ref orgHeight);

		// 创建Renderer
		GameObject rendererObj = new GameObject(type + "Renderer");
		rendererObj.AddComponent<RTEffectRenderer>().Init(rt, orgWidth, orgHeight, Color.white);
		rendererObj.transform.parent = target.transform;
		rendererObj.transform.localPosition = new Vector3(0, 0, 1);
		rendererObj.transform.localScale = Vector3.one;
		rendererObj.transform.localEulerAngles = Vector3.zero;

		return rendererObj.GetComponent<RTEffectRenderer>();
	}

	public Color color
	{
		get 
		{
			return gameObject.GetComponent<MeshRenderer>().material.color;
		}
		set 
		{
			gameObject.GetComponent<MeshRenderer>().material.color = value;
		}
	}

	/// <summary>
	/// Builds one quad of width x and height y, centred on the local origin. Example: x=2, y=1 puts
	/// the corners at (±1, ±0.5). Triangles (0,3,1) and (0,2,3) cover it, and UVs 0 to 1 map the
	/// whole texture.
	/// </summary>
	private void Init(RenderTexture rt, float x, float y, Color color)
	{
		MeshFilter mf = gameObject.AddComponent<MeshFilter>();
		MeshRenderer mr = gameObject.AddComponent<MeshRenderer>();
		
		Mesh mesh = mf.mesh;
		m_Mesh = mesh;
		
		int QuadsCount = 1;
		int[] quadtriangles = new int[QuadsCount * 6];
		Vector3[] quadpoints = new Vector3[QuadsCount * 4];
		Color[] quadcolors = new Color[QuadsCount * 4];
		Vector2[] quaduvs = new Vector2[QuadsCount * 4];
		
		for (int i = 0; i < QuadsCount; i++)
		{
			quadpoints[4 * i] = new Vector2(-x/2, -y/2);
			quadpoints[4 * i + 1] = new Vector2(x/2, -y/2);
			quadpoints[4 * i + 2] = new Vector2(-x/2, y/2);
			quadpoints[4 * i + 3] = new Vector2(x/2, y/2);
			
			quaduvs[4 * i] = new Vector2(0, 0);
			quaduvs[4 * i + 1] = new Vector2(1, 0);
			quaduvs[4 * i + 2] = new Vector2(0, 1);
			quaduvs[4 * i + 3] = new Vector2(1, 1);
			
			quadcolors[4*i] = Color.white;
			quadcolors[4*i+1] = Color.white;
			quadcolors[4*i+2] = Color.white;
			quadcolors[4*i+3] = Color.white;
		}
		
		for (int j = 0; j < QuadsCount; j++)
		{
			quadtriangles[6 * j] = j * 4;
			quadtriangles[6 * j + 1] = j * 4 + 3;
			quadtriangles[6 * j + 2] = j * 4 + 1;
			
			quadtriangles[6 * j + 3] = j * 4;
			quadtriangles[6 * j + 4] = j * 4 + 2;
			quadtriangles[6 * j + 5] = j * 4 + 3;
		}
		
		mesh.vertices = quadpoints;
		mesh.triangles = quadtriangles;
		mesh.colors = quadcolors;
		mesh.uv = quaduvs;

		m_RT = rt;

		m_Material = new Material(Shader.Find("RTEffect/Render"));
		// With HideAndDontSave the material is neither saved nor unloaded with the scene, so
		// OnDestroy destroys it itself.
		m_Material.hideFlags = HideFlags.HideAndDontSave;
		mr.material = m_Material;
		mr.material.color = color;
		mr.material.mainTexture = rt;
	}

	void OnDestroy()
	{
		GameObject.DestroyImmediate(m_Material);
		if (m_Mesh != null)
			GameObject.DestroyImmediate(m_Mesh);
		// The texture from _Create is released here along with the renderer.
		m_RT.Release();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (alphaBreath)
		{
			Color color = gameObject.GetComponent<MeshRenderer>().material.color;
			// PingPong gives 0 to 1 and back each second, so alpha runs between 0.7 and 1.0; at
			// Time.time 1.5 it is 0.85.
			float a = 0.7f + 0.3f * Mathf.PingPong(Time.time, 1f);
			color.a = a;
			gameObject.GetComponent<MeshRenderer>().material.color = color;
		}
	}
}
