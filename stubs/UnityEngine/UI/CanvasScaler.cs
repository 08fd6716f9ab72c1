// Stand-in for Unity's UnityEngine.UI.CanvasScaler: how a canvas scales its UI with the screen (the
// settings only; the canvas is not scaled here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize = 0,
			ScaleWithScreenSize = 1
		}

		ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
		float m_ScaleFactor = 1f;
		Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		float m_MatchWidthOrHeight;

		public ScaleMode uiScaleMode
		{
			get { return m_UiScaleMode; }
			set { m_UiScaleMode = value; }
		}

		public float scaleFactor
		{
			get { return m_ScaleFactor; }
			set { m_ScaleFactor = Mathf.Max(0.01f, value); }
		}

		public Vector2 referenceResolution
		{
			get { return m_ReferenceResolution; }
			set { m_ReferenceResolution = value; }
		}

		public float matchWidthOrHeight
		{
			get { return m_MatchWidthOrHeight; }
			set { m_MatchWidthOrHeight = value; }
		}
	}
}
