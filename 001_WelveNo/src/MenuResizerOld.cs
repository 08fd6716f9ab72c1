/*
 * Animates a menu in two phases from one progress value between 0 and 1. Up to 0.4, the rect's
 * right offset widens from sizeXMin to sizeXMax while y stays at 0. Above 0.4, the width stays
 * full and anchoredPosition.y rises from 0 to moveY. Switch, Min and Max tween the progress from
 * its current value and disable the menu button until the tween completes. Update closes the menu
 * when a new touch begins outside this object's hierarchy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MenuResizerOld : MonoBehaviour {
	public GameObject menuButton;
	float value = 0;
	float duration = 0.5f;
	bool isMax = false;
	public float moveY = 865;
	public float sizeXMax = 600;
	public float sizeXMin = 400;
	// Use this for initialization
	void Start () {
		_OnUpdate(0);
	}
	public void Switch() {
		if(isMax) Min();
		else Max();
	}
	public bool IsInShown() {
		if(isMax || value > 0) {
			return true;
		}
		return false;
	}
	public void Min() {
		if(value < 0.0001f) return;
		if(!isMax) return;

		menuButton.GetComponent<Button>().enabled = false;
		VSAudioPlayer.PlayOneShot(VSAudio.UIMenuSwitch);

		isMax = false;

		// A full open or close takes 0.5 s. Closing from value 0.8 takes 0.5 * 0.8 = 0.4 s.
		float d = duration * value;
		DOTween.Kill(this);
		DOVirtual.Float(value, 0, d, _OnUpdate).SetUpdate(true).SetId(this).OnComplete(() => {menuButton.GetComponent<Button>().enabled = true;});
	}

	void Max() {
		if(value > 0.9999f) return;
		if(isMax) return;

		isMax = true;
		float d = duration * (1 - value);

		menuButton.GetComponent<Button>().enabled = false;
		VSAudioPlayer.PlayOneShot(VSAudio.UIMenuSwitch);

		DOTween.Kill(this);
		DOVirtual.Float(value, 1, d, _OnUpdate).SetUpdate(true).SetId(this).OnComplete(() => {menuButton.GetComponent<Button>().enabled = true;});
	}

	void _OnUpdate(float v) {
		value = v;
		// With the default fields, v = 0.7 gives y = 865 * (0.7 - 0.4) / 0.6 = 432.5. In the other
		// branch, v = 0.2 gives a right offset of 400 + 200 * 0.5 = 500.
		if(v > 0.4f) {
			float yy = Mathf.Lerp(0, moveY, (value - 0.4f) / (1-0.4f));
			GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x, yy);
			// Width is pinned to sizeXMax here, so a tween step that jumps past 0.4 still leaves
			// the menu at full width.
			GetComponent<RectTransform>().offsetMax = new Vector2(sizeXMax, GetComponent<RectTransform>().offsetMax.y);
		} else {
			float xx = Mathf.Lerp(sizeXMin, sizeXMax, (value / 0.4f));
			GetComponent<RectTransform>().offsetMax = new Vector2(xx, GetComponent<RectTransform>().offsetMax.y);
			// Y is reset to 0 in this phase, so closing quickly through 0.4 does not leave the
			// panel raised.
			GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x, 0);
		}
	}
	void _OnComplete() {
		menuButton.GetComponent<Button>().enabled = true;
	}

	bool _IsPointerTouchButNotOnButton() {
		Vector2 worldPoint = new Vector2();
		bool getPoint = false;
		if (Input.touches.Length > 0) {
			for (int i = 0; i < Input.touches.Length; i++) {
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
					Vector2 p = Input.GetTouch (i).position;
					worldPoint = p;

					getPoint = true;
					break;
				}
			}
		}

		if(!getPoint) return false;

		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = worldPoint;

		bool isOnButton = false;
		List<RaycastResult> results = new List<RaycastResult>();
		// The raycast uses the touch's screen position. If none of the hits lie under this
		// transform, the menu closes.
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		foreach (RaycastResult r in results) {
			if(r.gameObject.transform.IsChildOf(transform)) {
				isOnButton = true;
			}
		}

		return !isOnButton;
	}
	void Update() {
		
		if(_IsPointerTouchButNotOnButton()) {
			Min();
		}
	}
}
