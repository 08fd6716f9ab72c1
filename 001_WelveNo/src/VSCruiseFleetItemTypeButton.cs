/*
 * Tab button for one item type. It dims its icon and hides its highlight unless its own type is
 * the one broadcast by VSCruiseFleetUIEvent. A click on an inactive tab requests a type change.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSCruiseFleetItemTypeButton : MonoBehaviour
{
	public GenericType	itemType;
	public Image imageHighlight;
	public Image imageIcon;
	Color _colorOrign;
	bool _active;

	void Awake()
	{
		VSCruiseFleetUIEvent.onItemTypeChange += OnItemTypeChange;

		_colorOrign = imageIcon.color;
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	void OnItemTypeChange(GenericType itemType)
	{
		if (this.itemType != itemType)
		{
			imageIcon.color = _colorOrign * 0.5f;
			imageHighlight.enabled = false;

			_active = false;
		}
		else
		{
			imageIcon.color = _colorOrign;
			imageHighlight.enabled = true;

			_active = true;
		}
	}

	void OnClick()
	{
		// Clicks are ignored while a source is being dragged.
		if (VSCruiseFleetUIEvent.inDragging)
		{
			return;
		}
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);

		if (!_active)
		{
			VSCruiseFleetUIEvent.ChangeItemType(itemType);
		}
	}
}
