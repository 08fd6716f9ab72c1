// Stand-in for Unity's UnityEngine.RectTransformUtility: conversions between screen points and points
// on a RectTransform's plane. A null camera means a screen-space overlay canvas, where screen pixels
// are world units.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null)
				return new Vector2(worldPoint.x, worldPoint.y);
			return cam.WorldToScreenPoint(worldPoint);
		}

		/// <summary>Where the ray through screenPoint meets rect's plane; false if it does not.</summary>
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = Vector2.zero;
			Vector3 origin, direction;
			if (cam == null)
			{
				origin = new Vector3(screenPoint.x, screenPoint.y, -100f);
				direction = Vector3.forward;
			}
			else
			{
				cam.ScreenPointToRay(screenPoint, out origin, out direction);
			}
			Vector3 normal = rect.rotation * Vector3.back;
			float denom = Vector3.Dot(direction, normal);
			if (Mathf.Approximately(denom, 0f))
				return false;
			float distance = Vector3.Dot(rect.position - origin, normal) / denom;
			if (distance < 0f)
				return false;
			worldPoint = origin + direction * distance;
			return true;
		}

		/// <summary>screenPoint on rect's plane, in rect's local space (origin at its pivot).</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 worldPoint))
				return false;
			localPoint = rect.InverseTransformPoint(worldPoint);
			return true;
		}
	}
}
