/*
 * Tab button for one slot layer. A hub layer change makes only the matching button full color and
 * highlighted, and dims the others to half. A click asks the hub to switch to this layer.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;

public class VSUnitEditorSlotLayerButton : MonoBehaviour, ICibaSceneInit
{
	public SlotLayer slotLayer;
	public Image imageHighlight;
	public Image imageIcon;

	Color _colorOrign;
	bool _active;

    public void SceneInit()
    {
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;
    }

    void Awake()
    {
		_colorOrign = imageIcon.color;
		GetComponent<Button>().onClick.AddListener(OnClick);	
    }

    void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
    {
        if(this.slotLayer != slotLayer)
        {
			// Color multiplication scales alpha too, so dimmed icons become half transparent as
			// well as darker.
			imageIcon.color = _colorOrign * 0.5f;
			imageHighlight.gameObject.SetActive(false);
			_active = false;
        }
        else
        {
			imageIcon.color = _colorOrign;
			imageHighlight.gameObject.SetActive(true);
			_active = true;
        }
    }

    void OnClick()
	{
		// Clicks are ignored while a part is being dragged.
		if(VSUnitEditorUIEvent.inDragging)
		{
			return;
		}

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		// Clicking the layer that is already active only plays the click sound.
		if(!_active)
		{
			VSUnitEditorUIEvent.SlotLayerChange(slotLayer);
		}
	}
}
