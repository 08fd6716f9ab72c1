/*
 * Draws a slot's coverage as a fan-shaped mesh and fades it in and out with DOTween. Init copies
 * the shared material so color changes touch only this instance, builds the fan from the slot's
 * range and rotate, and leaves the renderer off. Show fades in colors[0] when the slot holds a
 * part, or colors[1] otherwise. Once that fade ends, Update keeps the color matched to partPlugin.
 * Init must run before Show, and OnDestroy kills tweens and destroys the copied material and mesh.
 */
using DG.Tweening;
using UnityEngine;

public class SlotRangeShow : MonoBehaviour
{
    /// <summary>
    /// Radius of the fan in local units.
    /// </summary>
    public float length = 100;
    /// <summary>
    /// Needs at least two entries: index 0 for an occupied slot, index 1 for an empty one.
    /// </summary>
    public Color[] colors;
    private Material m_Mat;
    private Slot _slot;

    /// <summary>
    /// Set once the fade-in completes; from then on Update drives the color.
    /// </summary>
    private bool _inShow;
    /// <summary>
    /// Set when Show starts, so repeated Show calls are ignored until Hide runs.
    /// </summary>
    private bool _startShow;
    private Mesh m_Mesh;

    public SlotRangeShow()
    {
    }

    public void Init(Slot slot)
    {
        var mf = gameObject.GetComponent<MeshFilter>();
        var mr = gameObject.GetComponent<MeshRenderer>();
        mr.sortingLayerName = "UnderUnit";
        mr.sortingOrder = 1;
        // 这样拷贝一份出来，可以个颜色
        if (m_Mat != null)
        {
            m_Mat.DOKill();
            Destroy(m_Mat);
        }
        m_Mat = new Material(GetComponent<MeshRenderer>().sharedMaterial);
        var m = GetComponent<MeshFilter>().mesh;
        m_Mesh = m;
        GetComponent<MeshRenderer>().material = m_Mat;

        _slot = slot;
        // One segment per 1.5 degrees: a range of 90 gives 60 segments of 1.5° each.
        int vCount = (int)(slot.range / 1.5f);
        float anglePer = slot.range / vCount;

        // Vertex 0 is the centre, followed by vCount + 1 rim points.
        Vector3[] vtx = new Vector3[vCount + 2];

        vtx[0] = Vector3.zero;
        float len = length;
        // The arc runs from rotate - range/2 to rotate + range/2; rotate 0 with range 90 spans
        // -45° to 45°.
        float angleStart = slot.rotate - slot.range / 2;
        for (int i = 1; i < vCount + 2; ++i)
        {
            vtx[i] = CibaDir2D.AngleToDir(angleStart + (i - 1) * anglePer) * len;
        }
        int[] tri = new int[vCount * 3];
        for (int i = 0; i < vCount; ++i)
        {
            tri[i * 3] = 0;
            // Each triangle joins the centre to two neighbouring rim points, listed i+2 before
            // i+1, which sets the face winding.
            tri[i * 3 + 1] = i + 2;
            tri[i * 3 + 2] = i + 1;
        }
        m.vertices = vtx;
        m.triangles = tri;
        m.RecalculateBounds();

        GetComponent<Renderer>().enabled = false;
    }

    public void Show()
    {
        if (_startShow) return;
        _startShow = true;
        m_Mat.DOKill();

        GetComponent<Renderer>().enabled = true;
        if (_slot.partPlugin != null)
        {
            // Starts transparent and fades to the color's own alpha over 0.25 s; SetUpdate(true)
            // lets the tween ignore Time.timeScale.
            m_Mat.color = colors[0].Alpha(0);
            m_Mat.DOFade(colors[0].a, 0.25f).SetUpdate(true).OnComplete(() =>
            {
                _inShow = true;
            });
        }
        else
        {
            m_Mat.color = colors[1].Alpha(0);
            m_Mat.DOFade(colors[1].a, 0.25f).SetUpdate(true).OnComplete(() =>
            {
                _inShow = true;
            });
        }
    }
    public void Update()
    {
        if (_inShow)
        {
            if (_slot.partPlugin != null)
                m_Mat.color = colors[0];
            else
                m_Mat.color = colors[1];
        }
    }

    public void Hide(bool fade)
    {
        if (fade)
        {
            // A faded hide does nothing unless Show has started.
            if (!_startShow) return;
            _startShow = false;
            _inShow = false;
            m_Mat.DOKill();
            m_Mat.DOFade(0, 0.25f).SetUpdate(true).OnComplete(() =>
            {
                // The renderer is switched off only after the fade reaches zero.
                GetComponent<Renderer>().enabled = false;
            });
        }
        else
        {
            // An instant hide switches the renderer off straight away and resets both flags.
            GetComponent<Renderer>().enabled = false;
            _startShow = false;
            _inShow = false;
        }
    }

    private void OnDestroy()
    {
        if (m_Mat != null)
        {
            m_Mat.DOKill();
            Destroy(m_Mat);
        }
        if (m_Mesh != null)
            Destroy(m_Mesh);
    }
}
