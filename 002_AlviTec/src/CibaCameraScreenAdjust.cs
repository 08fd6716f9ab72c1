/*
 * Gives the half-width of the attached orthographic camera's view as orthographicSize times
 * aspect, read again on each access.
 */
using UnityEngine;

/// <summary>
/// 正交摄像机可见区域的半宽(世界坐标)
/// </summary>
[RequireComponent(typeof(Camera))]
public class CibaCameraScreenAdjust : MonoBehaviour
{
	public float screenHalfWidth
	{
		get {
			var cam = GetComponent<Camera>();
			return cam.orthographicSize * cam.aspect;
		}
	}
}
