/*
 * Slides a label-bar panel along its anchored Y to plus or minus half its own height, through a
 * singleton component. Awake records the height and starts the panel in its hidden position. Each
 * call first kills this component's tweens so Show and Hide never run at once, and a negative time
 * falls back to 0.25 s.
 */
using UnityEngine;
using DG.Tweening;

public class LobbyPageLabelBarAnim : MonoBehaviour
{
	public static LobbyPageLabelBarAnim instance;
	public RectTransform panelLabelBars;

	private float heightLabelBars = 0f;

	private void Awake()
	{
		instance = this;
		heightLabelBars = panelLabelBars.sizeDelta.y;
		Hide(0f, 0f);
	}

	public void Show(float time, float delay)
	{
		if (time < 0f)
		{
			time = 0.25f;
		}
		DOTween.Kill(this, false);
		panelLabelBars.DOAnchorPosY(heightLabelBars / 2f, time).SetUpdate(true).SetId(this).SetDelay(delay);
	}

	public void Hide(float time, float delay)
	{
		if (time < 0f)
		{
			time = 0.25f;
		}
		DOTween.Kill(this, false);
		panelLabelBars.DOAnchorPosY(-heightLabelBars / 2f, time).SetUpdate(true).SetId(this).SetDelay(delay);
	}
}
