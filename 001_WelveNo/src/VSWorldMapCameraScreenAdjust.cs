/*
 * Sizes the map camera so its half width in world units equals referenceCameraHalfWidth. It uses
 * the full screen, or a viewport fitted to the safe area when that area has a bottom inset.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
public class VSWorldMapCameraScreenAdjust : MonoBehaviour
{

    public float referenceCameraHalfWidth = 1350;
    private float orthographicSize;
    public float screenHalfHeight {
        get {
			return orthographicSize;
        }
    }
	
	public float screenHalfWidth {
        get {
            return referenceCameraHalfWidth;
        }
    }

    void Start()
    {
        Init();
    }
    
    /// <summary>
    /// Init runs only once, however often it is called; Start calls it, and other code may call it
    /// earlier.
    /// </summary>
    private bool _init = false;
    public void Init()
    {
		if (_init) {
			return;
		}
		_init = true;
		
        var rect = Screen.safeArea;
        if (rect.y <= 0.01f)
        {
            // Orthographic size is the half height, so it is the half width times height over
            // width; 1350 on a 1080x1920 screen gives 2400.
            orthographicSize = referenceCameraHalfWidth / Screen.width * Screen.height;
            var camera = GetComponent<Camera>();
            camera.orthographicSize = orthographicSize;
            camera.rect = new Rect(0, 0, 1, 1);
        }
        else
        {
            // The safe area is capped to the screen before it is turned into a 0–1 viewport rect.
            if (rect.width > Screen.width)
            {
                rect.width = Screen.width;
            }
            if (rect.height > Screen.height)
            {
                rect.height = Screen.height;
            }
            var camera = GetComponent<Camera>();
            camera.rect = new Rect(rect.x / Screen.width, rect.y / Screen.height, rect.width / Screen.width, rect.height / Screen.height);
            orthographicSize = referenceCameraHalfWidth / rect.width * rect.height;
            camera.orthographicSize = orthographicSize;
        }
    }
}
