/*
 * Fits this RectTransform to the device safe area and tunes the parent CanvasScaler. Awake picks a
 * CanvasScaler (the assigned one, else the parent's, else any in the scene) and sets its
 * width/height match. Start then anchors the rect to the full screen or the safe area and enables
 * the RectMask2D so children are clipped to it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 确保UI在所有机型上都在可视区域内<br/>
/// 该items应该被放置在Screen的第一个Child中<br/>
/// [使用方法]<br/>
/// [1] 将Files/EditorResources/Common/Prefabs/LibsCiba/UI/{ALRALIO}Canvas预置物贴近项目<br/>
/// [2] 将该项目的_CanvasUI和_CanvasLoading(如果存在)替换为CibaCanvas<br/>
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(RectMask2D))]
public class AlviTecScreenAdjust : MonoBehaviour
{
    public CanvasScaler canvasScaler;

    public bool adjustMatch = true;
    public float matchWidthOrHeight = 0.3f;

    void Awake()
    {
        var rectTransform = GetComponent<RectTransform>();

        // get canvas ref
        if (canvasScaler == null)
        {
            canvasScaler = transform.parent.GetComponent<CanvasScaler>();
        }

        // get canvaScaler
        if (canvasScaler == null)
        {
            canvasScaler = FindObjectOfType<CanvasScaler>();
        }

        // 调整匹配
        if ((Screen.height / (float)Screen.width > 2f) && adjustMatch)
        {
            canvasScaler.matchWidthOrHeight = matchWidthOrHeight;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 1;
        }
    }

    void Start()
    {
        Rect safeArea = Screen.safeArea;
        // The 0.01 tolerance absorbs float error when the safe area already covers the whole
        // screen.
        if(safeArea.x <= 0.01f && safeArea.y <= 0.01f && safeArea.width >= Screen.width - 0.01f && safeArea.height >= Screen.height - 0.01f)
        {
            // 铺满屏幕
            var rectTransform = GetComponent<RectTransform>();
            rectTransform.anchorMin = new Vector2(0f, 0.0f);
            rectTransform.anchorMax = new Vector2(1f, 1f);
            rectTransform.offsetMax = new Vector2(0f, 0f);
            rectTransform.offsetMin = new Vector2(0f, 0f);
        }
        else
        {
            // 对其到Notch区域
            if (safeArea.width > Screen.width)
            {
                // Clamping keeps the normalized max anchor at or below 1.
                safeArea.width = Screen.width;
            }
            if (safeArea.height > Screen.height)
            {
                safeArea.height = Screen.height;
            }
            var rectTransform = GetComponent<RectTransform>();
            Vector2 minAnchor = safeArea.position;
            Vector2 maxAnchor = safeArea.position + safeArea.size;
            // Pixels become 0–1 anchors: safe area (0,100,1080,2200) on 1080x2400 gives anchorMin
            // (0,0.042), anchorMax (1,0.958).
            minAnchor.x /= Screen.width;
            minAnchor.y /= Screen.height;
            maxAnchor.x /= Screen.width;
            maxAnchor.y /= Screen.height;
            rectTransform.anchorMin = minAnchor;
            rectTransform.anchorMax = maxAnchor;
            // Zero offsets make the rect edges sit exactly on the anchors.
            rectTransform.offsetMax = new Vector2(0f, 0f);
            rectTransform.offsetMin = new Vector2(0f, 0f);
        }

        GetComponent<RectMask2D>().enabled = true;
    }
}
