/*
 * A tab button for one item type: it highlights itself when VS2FleetUIEvent reports its type and
 * dims itself otherwise. A click selects its type unless a drag is in progress or the tab is
 * already active.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2FleetItemTypeButton : MonoBehaviour
{
	public GenericType itemType;
	public Image imageHighlight;
	public Image imageIcon;

	private Color _colorOrign;

	private bool _active;

	private void Awake()
	{
		VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;
		_colorOrign = imageIcon.color;

		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	void OnItemTypeChange(GenericType itemType)
	{
		if (this.itemType != itemType)
		{
			// Multiplying the colour halves its alpha too: white (1,1,1,1) becomes
			// (0.5,0.5,0.5,0.5).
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
		if (VS2FleetUIEvent.inDragging)
			return;

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		if (!_active)
			VS2FleetUIEvent.ChangeItemType(itemType);
	}
}
