/*
 * Tween callbacks for the hard-mode panel: _OnUpdate drives the CanvasGroup alpha and _OnComplete
 * deactivates the panel.
 */
using UnityEngine;
using DG.Tweening;

public class VSWorldMapPanelSwitchHardMode : MonoBehaviour {
	public UnityEngine.UI.Text textTitle;
	void OnEnable () {
	}
	void _OnUpdate(float value) {
		GetComponent<CanvasGroup>().alpha = value;
	}
	void _OnComplete() {
		gameObject.SetActive(false);
	}
}
