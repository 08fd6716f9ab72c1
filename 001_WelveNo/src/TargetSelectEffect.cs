/*
 * Builds and animates a selection marker made of five nested rectangular frames around a target.
 * Init creates a material and a mesh with 32 vertices and 24 triangles per frame, and each frame
 * sits one cornerSize farther out than the one before it. Hide and Show toggle the object, and
 * Show starts a one-second timer. While the object is shown, Update changes only the vertex
 * alphas, so the frames light up from the outermost inward. When the timer runs out, the innermost
 * frame stays opaque for one frame, and then the cycle repeats.
 */
using UnityEngine;

public class TargetSelectEffect : MonoBehaviour 
{
	/// <summary>
	/// This count sets the mesh layout: 5 frames give 160 vertices and 360 triangle indices.
	/// </summary>
	private const int frameCount = 5;
	private const float cornerSize = 48; // 角紋理尺寸
	
	private Material m_Material;
	private Mesh m_Mesh;
	private float m_AnimTimer;
	private const float animTime = 1;

    /// <summary>
    /// A target keeps a single marker when callers go through this method, because an existing
    /// child named "TargetSelectEffect" is reused.
    /// </summary>
    public static TargetSelectEffect FindOrCreateSelectEffect(Unit target)
    {
        Transform u = target.transform.Find("TargetSelectEffect");
        if(u == null)
        {
            return TargetSelectEffect.CreateSelectEffect(target);
        }
        return u.GetComponent<TargetSelectEffect>();
    }

	public static TargetSelectEffect CreateSelectEffect(Unit target)
	{
		// For example, a boundRadius of 40 gives a frame area of 100 by 100, before the cornerSize
		// padding is added around it.
		float width = target.boundRadius * 2.5f;
		float height = target.boundRadius * 2.5f;

		GameObject go = new GameObject("TargetSelectEffect");
		go.AddComponent<TargetSelectEffect>().Init(width, height, Color.white);
		go.transform.parent = target.transform;
		go.transform.localPosition = new Vector3(0, 0, 1f);
		go.transform.localScale = Vector3.one;
		go.transform.localEulerAngles = Vector3.zero;

		return go.GetComponent<TargetSelectEffect>();
	}

	/// <summary>
	/// Unlike FindOrCreateSelectEffect, this performs no lookup, so each call adds another child to
	/// target.
	/// </summary>
	public static TargetSelectEffect Create(float x, float y, GameObject target)
	{
		GameObject go = new GameObject("TargetSelectEffect");
		go.AddComponent<TargetSelectEffect>().Init(x, y, Color.white);
		go.transform.parent = target.transform;
		go.transform.localPosition = new Vector3(0, 0, 1f);
		go.transform.localScale = Vector3.one;
		go.transform.localEulerAngles = Vector3.zero;
		
		return go.GetComponent<TargetSelectEffect>();
    
    }

    public Color color
    {
        // This reads and writes the renderer's material color, which Init sets at half alpha. The
        // per-frame fade is carried separately by the vertex colors.
        get { return gameObject.GetComponent<MeshRenderer>().material.color; }
        set { gameObject.GetComponent<MeshRenderer>().material.color = value; }
    }

    public bool shown
    {
        get { return gameObject.activeSelf; }
    }

    public void Hide()
    {
        // Init calls Hide on a freshly created, active object, so this guard passes at least once
        // and the mesh starts fully transparent.
        if (!shown)
            return;
        m_AnimTimer = 0;
        // Every vertex gets alpha 0, so the object shows nothing when it is next activated, until
        // Update writes new alphas.
        Color[] colors = new Color[frameCount * 32];
        for (int i = 0; i < frameCount * 32; i++)
        {
            colors[i] = new Color(1, 1, 1, 0);
        }
        GetComponent<MeshFilter>().mesh.colors = colors;
        gameObject.SetActive(false);
    }

    public void Show()
    {
        if (shown)
            return;
        gameObject.SetActive(true);
        // The timer starts at the full second, and Update derives elapsed time from it.
        m_AnimTimer = animTime;
    }

	public void OnDestroy()
	{
		// The material and the mesh instance were created by this component in Init, so they are
		// destroyed here with it.
		Object.DestroyImmediate(m_Material);
		Object.DestroyImmediate(m_Mesh);
	}

	public void Init(float width, float height, Color color)
	{
		MeshFilter filter = gameObject.AddComponent<MeshFilter>();
		MeshRenderer renderer = gameObject.AddComponent<MeshRenderer>();

		// 生成材質
		m_Material = new Material(Shader.Find("Sprites/Default"));
		renderer.material = m_Material;
		renderer.material.mainTexture = Resources.Load<Texture>("Misc/Image/TargetSelect");

		// 生成Mesh
		Mesh mesh = m_Mesh = GetComponent<MeshFilter>().mesh;
		color.a = 0.5f;
		renderer.material.color = color;

        // Each frame uses 4 strips of 8 vertices, laid out as two rows of 4. Each strip has 3
        // quads, which make 6 triangles or 18 indices, for 72 indices per frame.
        int maxTriangles = frameCount * 72, maxVertex = frameCount * 32;
        int[] triangles = new int[maxTriangles];
        Vector3[] vertices = new Vector3[maxVertex];
        Color[] colors = new Color[maxVertex];
        Vector2[] uvs = new Vector2[maxVertex];
		float padding = 0;
        for (int i = 0; i < maxVertex; i++)
            colors[i] = Color.white;

		for (int c = 0; c < frameCount; ++c)
		{
        	// With width 100 and cornerSize 48, frame 0 has x1=2, x2=50 and x4=98. Frame 1 has
        	// padding 48, which gives x1=50, x2=98 and x4=146.
        	float x1 = width * 0.5f + padding - cornerSize;
        	float x2 = width * 0.5f + padding;
        	float x3 = width * 0.5f + padding;
        	float x4 = width * 0.5f + padding + cornerSize;
        	
        	float y1 = height * 0.5f + padding - cornerSize;
        	float y2 = height * 0.5f + padding;
        	float y3 = height * 0.5f + padding;
        	float y4 = height * 0.5f + padding + cornerSize;
        	padding += cornerSize;

        	int t = c * 72;
        	int v = c * 32;

        	// triangles
        	for (int j = 0; j < 2; ++j)
        	{
        	    for (int k = 0; k < 3; ++k)
        	    {
        	        triangles[t + 18 * j + k * 6] = v + j * 8 + k;
        	        triangles[t + 18 * j + k * 6 + 1] = v + j * 8 + 1 + k;
        	        triangles[t + 18 * j + k * 6 + 2] = v + j * 8 + 5 + k;
        	        triangles[t + 18 * j + k * 6 + 3] = v + j * 8 + k;
        	        triangles[t + 18 * j + k * 6 + 4] = v + j * 8 + 5 + k;
        	        triangles[t + 18 * j + k * 6 + 5] = v + j * 8 + 4 + k;
        	    }
        	}
        	for (int j = 2; j < 4; ++j)
        	{
        	    for (int k = 0; k < 3; ++k)
        	    {
        	        triangles[t + 18 * j + k * 6] = v + j * 8 + k;
        	        triangles[t + 18 * j + k * 6 + 1] = v + j * 8 + 4 + k;
        	        triangles[t + 18 * j + k * 6 + 2] = v + j * 8 + 5 + k;
        	        triangles[t + 18 * j + k * 6 + 3] = v + j * 8 + k;
        	        triangles[t + 18 * j + k * 6 + 4] = v + j * 8 + 5 + k;
        	        triangles[t + 18 * j + k * 6 + 5] = v + j * 8 + 1 + k;
        	    }
        	}
        	// vertices
        	vertices[v]		 = new Vector3(-x2,  y4);	uvs[v]		 = new Vector2(0, 1f);
        	vertices[v+1]	 = new Vector3(-x1,  y4);	uvs[v + 1]	 = new Vector2(0.25f, 1f);
        	vertices[v+2]	 = new Vector3( x1,  y4);	uvs[v + 2]	 = new Vector2(0.75f, 1f);
        	vertices[v+3]	 = new Vector3( x2,  y4);	uvs[v + 3]	 = new Vector2(1f	, 1f);

        	vertices[v+4]	 = new Vector3(-x2,  y3);	uvs[v + 4]	 = new Vector2(0	, 0);
        	vertices[v+5]	 = new Vector3(-x1,  y3);	uvs[v + 5]	 = new Vector2(0.25f, 0);
        	vertices[v+6]	 = new Vector3( x1,  y3);	uvs[v + 6]	 = new Vector2(0.75f, 0);
        	vertices[v+7]	 = new Vector3( x2,  y3);	uvs[v + 7]	 = new Vector2(1f	, 0);

        	// The side strips run from y2 down to -y2 between x3 and x4, beside the top and bottom
        	// strips, which span -x2 to x2.
        	vertices[v+8]	 = new Vector3( x4,  y2);	uvs[v + 8]	 = new Vector2(0f	, 1f);
        	vertices[v+9]	 = new Vector3( x4,  y1);	uvs[v + 9]	 = new Vector2(0.25f, 1f);
        	vertices[v+10]	 = new Vector3( x4, -y1);	uvs[v + 10]	 = new Vector2(0.75f, 1f);
        	vertices[v+11]	 = new Vector3( x4, -y2);	uvs[v + 11]	 = new Vector2(1f	, 1f);
        
        	vertices[v+12]	 = new Vector3( x3,  y2);	uvs[v + 12]	 = new Vector2(0f	, 0f);
        	vertices[v+13]	 = new Vector3( x3,  y1);	uvs[v + 13]	 = new Vector2(0.25f, 0f);
        	vertices[v+14]	 = new Vector3( x3, -y1);	uvs[v + 14]	 = new Vector2(0.75f, 0f);
        	vertices[v+15]	 = new Vector3( x3, -y2);	uvs[v + 15]	 = new Vector2(1f, 0);

        	vertices[v+16]	 = new Vector3(-x2, -y4);	uvs[v + 16]	 = new Vector2(0f,	1f	);
        	vertices[v+17]	 = new Vector3(-x1, -y4);	uvs[v + 17]	 = new Vector2(0.25f,	1f	);
        	vertices[v+18]	 = new Vector3( x1, -y4);	uvs[v + 18]	 = new Vector2(0.75f,	1f	);
        	vertices[v+19]	 = new Vector3( x2, -y4);	uvs[v + 19]	 = new Vector2(1f,	1f	);
        
        	vertices[v+20]	 = new Vector3(-x2, -y3);	uvs[v + 20]	 = new Vector2(0f,	0f	);
        	vertices[v+21]	 = new Vector3(-x1, -y3);	uvs[v + 21]	 = new Vector2(0.25f,	0f	);
        	vertices[v+22]	 = new Vector3( x1, -y3);	uvs[v + 22]	 = new Vector2(0.75f,	0f	);
        	vertices[v+23]	 = new Vector3( x2, -y3);	uvs[v + 23]	 = new Vector2(1f,	0f	);
        
        	vertices[v+24]	 = new Vector3(-x4, y2);	uvs[v + 24]	 = new Vector2(0f,	1f	);
        	vertices[v+25]	 = new Vector3(-x4, y1);	uvs[v + 25]	 = new Vector2(0.25f,	1f	);
        	vertices[v+26]	 = new Vector3(-x4, -y1);	uvs[v + 26]	 = new Vector2(0.75f,	1f	);
        	vertices[v+27]	 = new Vector3(-x4, -y2);	uvs[v + 27]	 = new Vector2(1f,	1f	);
        
        	vertices[v+28]	 = new Vector3(-x3, y2);	uvs[v + 28]	 = new Vector2(0f,	0f	);
        	vertices[v+29]	 = new Vector3(-x3, y1);	uvs[v + 29]	 = new Vector2(0.25f,	0f	);
        	vertices[v+30]	 = new Vector3(-x3, -y1);	uvs[v + 30]	 = new Vector2(0.75f,	0f	);
        	vertices[v+31]	 = new Vector3(-x3, -y2);	uvs[v + 31]	 = new Vector2(1f,	0f	);
		}
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;
		mesh.colors = colors; 
		Hide();
	}

	void Update()
    {
        if (Common.pause)
            return;
        // The marker's world rotation is reset every frame, so it stays axis-aligned whatever the
        // parent's rotation.
        transform.eulerAngles = Vector3.zero;
		if (m_AnimTimer > 0)
		{
            Color[] colors = new Color[frameCount * 32];

            m_AnimTimer -= Time.deltaTime;
			if (m_AnimTimer <= 0)
			{
				// At the end of the cycle only the first 32 vertices, the innermost frame, stay
				// opaque.
				m_AnimTimer = 0;
				for (int i = 0; i < 32; i++)
				{
					colors[i] = new Color(1, 1, 1, 1);
				}
				for (int i = 32; i < frameCount * 32; i++)
				{
					colors[i] = new Color(1, 1, 1, 0);
				}
			}
			else
			{
				const float period = 0.2f;
				// This is the elapsed time, because animTime is 1.
				float animTimer = 1 - m_AnimTimer;
				for (int i = 0; i < frameCount; ++i)
				{
					// Frame i is opaque from head for 0.2 seconds and then fades to 0 over the
					// next 0.2. At an elapsed time of 0.5, frame 2 is at alpha 1, frame 3 is at
					// (0.6-0.5)/0.2 = 0.5, and frame 4 is at 0.
					float head = ((frameCount - i - 1) * period);
					float stay = head + period;
					float tial = stay + period;
					float alpha = 0f;
					if (head <= animTimer && animTimer < stay)
					{
						alpha = 1f;
					}
					else if (stay <= animTimer && animTimer < tial)
					{
                        alpha = (tial - animTimer) / period;
					}
					for (int j = i * 32; j < (i + 1) * 32; j++)
					{
						colors[j] = new Color(1, 1, 1, alpha);
					}
				}
			}
            GetComponent<MeshFilter>().mesh.colors = colors; 
		}
		else
			m_AnimTimer = animTime;
	}
	
}
