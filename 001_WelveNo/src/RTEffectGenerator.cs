/*
 * Renders a target GameObject offscreen into a single-channel RenderTexture and blurs it into an
 * outline or glow mask. Inst lazily creates a disabled orthographic camera far from the scene, so
 * it draws only when RenderWithShader is called. Create picks a pipeline. Each pipeline enlarges
 * the requested size, has _Begin move the target in front of the camera, renders with the solid
 * shader, restores the target in _End, then ping-pongs blur passes between two temporary textures
 * and writes the final pass back into the returned texture. The caller owns that texture.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class RTEffectGenerator : MonoBehaviour {

    /// <summary>
    /// Set by Awake as well as Inst, so a component added any other way also becomes the instance.
    /// </summary>
    static RTEffectGenerator m_Instance = null;

    /// <summary>
    /// Built in Awake from the RTEffect shaders and flagged HideAndDontSave, so OnDestroy has to
    /// destroy them.
    /// </summary>
    private Material m_SolidMat;
    private Material m_ShapeBlurMaterial;
    private Material m_CutoffMaterial;
    private Material m_CompositeMaterial;
    private Material m_BlurMaterial;

    /// <summary>
    /// Single saved slot for the target's transform, so only one _Begin/_End pair may be open at a
    /// time.
    /// </summary>
    private Vector3 m_TargetOldPosition;
    private Vector3 m_TargetOldEulerAngles;
    private Vector3 m_TargetOldScale;
    private int m_TargetOldLayer;

    public static RTEffectGenerator Inst()
    {
        if (m_Instance == null)
        {
            GameObject camera = new GameObject("RTCamera");
            camera.transform.position = new Vector3(9999999f, 9999999f, -10f);

            Camera currentCamera = camera.AddComponent<Camera>();
            currentCamera.clearFlags = CameraClearFlags.SolidColor;
            currentCamera.backgroundColor = Color.black;
            currentCamera.orthographic = true;
            currentCamera.orthographicSize = 5f;
            currentCamera.nearClipPlane = 0.3f;
            currentCamera.farClipPlane = 1000f;
            currentCamera.enabled = false;

            // AddComponent runs Awake here, which sets m_Instance and moves the camera to the
            // position Awake chooses.
            m_Instance = camera.AddComponent<RTEffectGenerator>();
        }

        return m_Instance;
    }


    /// <summary>
    /// A missing shader disables this component and gives null; an unsupported shader gives null.
    /// Otherwise the given material is returned as is.
    /// </summary>
    protected Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
    {
        if (!s)
        {
            Debug.Log("Missing shader in " + ToString());
            enabled = false;
            return null;
        }

        if (s.isSupported && m2Create && m2Create.shader == s)
            return m2Create;
        
        if (!s.isSupported)
        {
            return null;
        }
        else
        {
            return m2Create;
        }
    }


    public void Awake()
    {
        m_Instance = this;

        m_SolidMat = new Material(Shader.Find("RTEffect/Solid"));
        m_SolidMat.hideFlags = HideFlags.HideAndDontSave;

        m_ShapeBlurMaterial = new Material(Shader.Find("RTEffect/ShapeBlur"));
        m_ShapeBlurMaterial.hideFlags = HideFlags.HideAndDontSave;

        m_BlurMaterial = new Material(Shader.Find("RTEffect/Blur"));
        m_BlurMaterial.hideFlags = HideFlags.HideAndDontSave;

        m_CutoffMaterial = new Material(Shader.Find("RTEffect/CutoffBody"));
        m_CutoffMaterial.hideFlags = HideFlags.HideAndDontSave;

        m_CompositeMaterial = new Material(Shader.Find("RTEffect/Composer"));
        m_CompositeMaterial.hideFlags = HideFlags.HideAndDontSave;

        transform.position = new Vector3(99999f, 99999f, -10f);
    }

    /// <summary>
    /// HideAndDontSave materials are not cleaned up with the scene, so they are destroyed
    /// explicitly.
    /// </summary>
    void OnDestroy()
    {
        DestroyImmediate(m_SolidMat); 
        DestroyImmediate(m_ShapeBlurMaterial);
        DestroyImmediate(m_CutoffMaterial);
        DestroyImmediate(m_CompositeMaterial);
        DestroyImmediate(m_BlurMaterial);
    }

    /// <summary>
    /// Sizes are truncated to int. An orthographicSize of y/2 makes the view y world units tall,
    /// one per pixel: y=256 gives size 128. The target is moved to the camera's x and y at z 0,
    /// unrotated and at unit scale, inside the 0.3 to 1000 clip range.
    /// </summary>
    public RenderTexture _Begin(GameObject target,float x,float y)
    {
        RenderTexture rt = new RenderTexture((int)x, (int)y, 0, RenderTextureFormat.R8);
        rt.useMipMap = true;
        rt.filterMode = FilterMode.Bilinear;
        rt.depth = 0;
        rt.autoGenerateMips = true;
        rt.Create();

        GetComponent<Camera>().targetTexture = rt;

        float size = y / 2f;
        GetComponent<Camera>().orthographicSize = size;

        m_TargetOldPosition = target.transform.position;
        m_TargetOldEulerAngles = target.transform.eulerAngles;
        m_TargetOldScale = target.transform.localScale;


        Vector3 cameraPos = transform.position;
        cameraPos.z = 0;
        target.transform.localScale = Vector3.one;
        target.transform.position = cameraPos;
        target.transform.eulerAngles = Vector3.zero;

        return rt;
    }

    void _End(GameObject target)
    {
        target.transform.position = m_TargetOldPosition;
        target.transform.eulerAngles = m_TargetOldEulerAngles;
        target.transform.localScale = m_TargetOldScale;
    }

    /// <summary>
    /// Unknown types return null and leave x and y unchanged.
    /// </summary>
    public RenderTexture Create(RTEffectType type, GameObject target, ref float x, ref float y)
    {
        switch (type)
        {
            case RTEffectType.Outterline:
                return CreateOutterline(target, ref x, ref y);
            case RTEffectType.Glow:
                return CreateGlow(target, ref x, ref y);
            default:
                return null;
        }
    }

    /// <summary>
    /// x and y return doubled so the caller learns the texture size: 64 by 32 becomes 128 by 64.
    /// </summary>
    public RenderTexture CreateOutterline(GameObject target,ref float x,ref float y)
    {
        Material material = m_SolidMat;
        int iteration = 5;
        float bloom_spread = 0.5f;

        x = x * 2;
        y = y * 2;
        RenderTexture rt = _Begin(target, x, y);
        GetComponent<Camera>().RenderWithShader(material.shader, "");
        _End(target);

        // With these constants the clamps change nothing: 5 lies in 0..15 and 0.5 in 0.5..6.
        iteration = Mathf.Clamp(iteration, 0, 15);
        bloom_spread = Mathf.Clamp(bloom_spread, 0.5f, 6f);
        var smallRenderTexture = RenderTexture.GetTemporary(rt.width, rt.height, 0);
        var tempTexture = RenderTexture.GetTemporary(rt.width, rt.height, 0);
        Graphics.Blit(rt, smallRenderTexture);

        bool oddEven = true;
        // Ping-pong: pass 0 writes temp, pass 1 writes small, and so on. After five passes oddEven
        // is false and the last blur is in tempTexture.
        for (int i = 0; i < iteration; i++)
        {
            if (oddEven)
            {
                _FourTapCone(smallRenderTexture, tempTexture, m_ShapeBlurMaterial, i, bloom_spread);
            }
            else
            {
                _FourTapCone(tempTexture, smallRenderTexture, m_ShapeBlurMaterial, i, bloom_spread);
            }

            oddEven = !oddEven;
        }

        // Picks the texture the final cutoff and composite passes run through, based on where the
        // last blur landed. The composite result lands back in rt.
        if(oddEven)
        {
            Graphics.Blit(rt, smallRenderTexture,m_CutoffMaterial);
            Graphics.Blit(smallRenderTexture, rt, m_CompositeMaterial);

        }
        else
        {
            Graphics.Blit(rt, tempTexture, m_CutoffMaterial);
            Graphics.Blit(tempTexture, rt, m_CompositeMaterial);
        }

        RenderTexture.ReleaseTemporary(smallRenderTexture);
        RenderTexture.ReleaseTemporary(tempTexture);
        // Detached so later rendering by this camera, or the active target, is not directed into
        // the returned texture.
        GetComponent<Camera>().targetTexture = null;
        RenderTexture.active = null;

        return rt;
    }

    public RenderTexture CreateGlow(GameObject target,ref float x,ref float y)
    {
        Material material = m_SolidMat;
        int iteration = 8;
        float bloom_spread = 4f;


        // x and y return quadrupled, which also sets the texture size.
        x = x * 4;
        y = y * 4;
        float textureSize = x;
        float oldSize = y;

        RenderTexture rt = _Begin(target, textureSize, oldSize);
        GetComponent<Camera>().RenderWithShader(material.shader, "");
        _End(target);
        iteration = Mathf.Clamp(iteration, 0, 15);
        bloom_spread = Mathf.Clamp(bloom_spread, 0.5f, 6f);

        var tmpRT = RenderTexture.GetTemporary(rt.width, rt.height, 0);
        var tmpRT2 = RenderTexture.GetTemporary(rt.width, rt.height, 0);

        Graphics.Blit(rt, tmpRT);
        bool oddEven = true;
        int i = 0;
        // Eight passes with spread 4 use offsets from 0.5 up to 28.5, ending with oddEven true and
        // the result in tmpRT.
        for (i = 0; i < iteration; i++)
        {
            if (oddEven)
                _FourTapCone(tmpRT, tmpRT2, m_BlurMaterial, i, bloom_spread);
            else
                _FourTapCone(tmpRT2, tmpRT, m_BlurMaterial, i, bloom_spread);
            oddEven = !oddEven;
        }

        // The extra pass uses iteration 9 (i is 8 here), an offset of 0.5 + 9 * 4 = 36.5, and
        // writes straight into rt.
        if (oddEven)
            _FourTapCone(tmpRT, rt, m_BlurMaterial, i + 1, bloom_spread);
        else
            _FourTapCone(tmpRT2, rt, m_BlurMaterial, i + 1, bloom_spread);

        RenderTexture.ReleaseTemporary(tmpRT);
        RenderTexture.ReleaseTemporary(tmpRT2);

        GetComponent<Camera>().targetTexture = null;

        RenderTexture.active = null;

        return rt;
    }

    /// <summary>
    /// Source contents are discarded because every caller overwrites the source on the next pass.
    /// </summary>
    void _FourTapCone(RenderTexture source, RenderTexture dest, Material material,float off)
    {
        Graphics.BlitMultiTap(source, dest, material, new Vector2(off, off));
        source.DiscardContents();
    }

    void _FourTapCone(RenderTexture source, RenderTexture dest, Material material, int iteration,float spread)
    {
        // The offset grows linearly with the pass: an outline pass 2 with spread 0.5 gives 1.5.
        float off = 0.5f + iteration * spread;
        Graphics.BlitMultiTap(source, dest, material, new Vector2(off, off));
        source.DiscardContents();
    }

    /// <summary>
    /// Samples four diagonal taps one unit out in each direction.
    /// </summary>
    void _DownSample(RenderTexture source,RenderTexture dest, Material material)
    {
        float off = 1.0f;
        Graphics.BlitMultiTap(source, dest, material, 
                              new Vector2(-off, -off), 
                              new Vector2(-off, off), 
                              new Vector2(off, off), 
                              new Vector2(off, -off));
    }
}
