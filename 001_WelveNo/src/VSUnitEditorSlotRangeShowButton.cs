/*
 * Button that shows or hides the slot range in the Offence layer. showRange is public so other
 * code can read the current state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AlviTec;

public class VSUnitEditorSlotRangeShowButton : MonoBehaviour, ICibaSceneInit
{
	[HideInInspector]
	public bool showRange;
	public Image imageHighlight;

    public void SceneInit()
    {
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;
    }

    void Awake()
    {
		GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
    {
		// The DelayedCall below is tagged with this object, so killing by this cancels any pending
		// 3 s timeout before a new state is set.
		DOTween.Kill(this);
		// Entering Offence turns the range on for 3 s, then off. Any other layer hides the button
		// entirely.
		if(slotLayer == SlotLayer.Offence)
		{
			gameObject.SetActive(true);
			showRange = true;
			imageHighlight.enabled = true;
			DOVirtual.DelayedCall(3, () =>
			{
				showRange = false;
				imageHighlight.enabled = false;
			}).SetId(this);
		}
		else
		{
			showRange = false;
			gameObject.SetActive(false);
		}
	}

    void OnClick()
	{
		// A manual toggle cancels the pending timeout, so the user's choice is not undone.
		DOTween.Kill(this);
		showRange = !showRange;
		if(showRange)
		{
			imageHighlight.enabled = true;
		}
		else
		{
			imageHighlight.enabled = false;
		}
	}
}
