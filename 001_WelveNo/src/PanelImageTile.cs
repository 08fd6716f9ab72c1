/*
 * Tiles the RawImage texture across the panel by setting its UV rect from the panel size, and can
 * tile four edge strips the same way.
 */
using UnityEngine;

/// <summary>
/// Awake and Start also run in the editor, so the tiling shows without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class PanelImageTile : MonoBehaviour 
{
	public bool hasEdgeImage = false;
	private UnityEngine.UI.RawImage m_Left;
	private UnityEngine.UI.RawImage m_Right;
	private UnityEngine.UI.RawImage m_Top;
	private UnityEngine.UI.RawImage m_Bottom;

	/// <summary>为每个像素分配平铺UV坐标</summary>
	public float tilePixels = 32;			

	void Awake()
	{
		if( hasEdgeImage )
		{
			m_Left = transform.Find( "Left" ).GetComponent< UnityEngine.UI.RawImage >();
			m_Right = transform.Find( "Right" ).GetComponent< UnityEngine.UI.RawImage >();
			m_Top = transform.Find( "Top" ).GetComponent< UnityEngine.UI.RawImage >();
			m_Bottom = transform.Find( "Bottom" ).GetComponent< UnityEngine.UI.RawImage >();
		}
	}

	void Start () 
	{
		// Calculate new material UVs
		float width = GetComponent< RectTransform >().rect.width;
		float height = GetComponent< RectTransform >().rect.height;
		// UV size is panel pixels over tilePixels; e.g. a 320 by 96 panel with tilePixels 32
		// repeats the texture 10 by 3 times. This is only computed once, in Start.
		GetComponent< UnityEngine.UI.RawImage >().uvRect = new Rect(0, 0, width / tilePixels, height / tilePixels);

		if( hasEdgeImage )
		{
			// Edge strips repeat once across and one fewer time along their length; e.g. height 96
			// gives 2 repeats.
			m_Left.uvRect = new Rect(0,0, 1, height / tilePixels-1);
			m_Right.uvRect = new Rect(0,0, 1, height / tilePixels-1);
			m_Top.uvRect = new Rect(0,0, width / tilePixels-1, 1);
			m_Bottom.uvRect = new Rect(0,0, width / tilePixels-1, 1);
		}
	}
}
