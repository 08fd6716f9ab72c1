/*
 * Drives one sliding sub-label button. Awake wires the Button's click and parks the button below
 * its anchor, one own-height down. Show fills the icon and localized title from the info, stores
 * its callback and slides the button up to Y 0. Hide clears the callback and slides the button
 * back down, or snaps it there at once when time is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class LobbyPageLabelButton : MonoBehaviour {
	public Text             textTitle;
	public Image            imageIcon;
	public ToDoTipsPoint	todoTipsPoint;

	Action      onClick;

	Button      _button;
	/// <summary>
	/// Rect height cached in Awake; Hide uses it as the off-screen distance, so resizing the rect
	/// later will not change how far the button slides.
	/// </summary>
	float       _height;

	void Awake () {
		GetComponent<Button>().onClick.AddListener(OnClick);

		var rectTransform = transform as RectTransform;

		_height = rectTransform.rect.height;
		rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, -_height);
	}

	public void Show(SPageLabelButtonInfo info, float time, float delay) {
		imageIcon.sprite = CibaResourceLoad.LoadAsset<Sprite>("GUI/PageSubLabelIcon/" + info.name);
		textTitle.text = CibaLocalization.GetUI("PageSubLabel", info.name);

		onClick = info.onClick;

		todoTipsPoint.Show (info.onCheckToDo);

		var rectTransform = transform as RectTransform;
		// Every tween here is tagged with this component as its id, so Kill stops a slide still
		// running from an earlier Show or Hide before the new one starts.
		DOTween.Kill(this);
		rectTransform.DOAnchorPosY(0, time).SetUpdate(true).SetId<Tweener>(this).SetDelay(delay);
	}

	public void Hide(float time, float delay) {
		// Cleared first, so a click while the button slides out still plays the sound but calls
		// nothing.
		onClick = null;

		var rectTransform = transform as RectTransform;
		DOTween.Kill(this);
		if (time == 0) {
			rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, -_height);
			return;
		}
		
		rectTransform.DOAnchorPosY(-_height, time).SetUpdate(true).SetId<Tweener>(this).SetDelay(delay);
	}

	void OnClick() {
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse);

		if (onClick != null)
			onClick();
	}
}
