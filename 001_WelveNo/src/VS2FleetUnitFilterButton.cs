/*
 * A toggle for one unit filter. Clicking an inactive button selects its filter, and clicking the
 * active one resets the filter to None. OnUnitFilterChange restyles each subscribed button so that
 * only the matching one looks active.
 */
using UnityEngine;
using UnityEngine.UI;


public class VS2FleetUnitFilterButton : MonoBehaviour
{
	public FleetUnitFilter filter;

	public Color colorActive;
	public Sprite spriteActive;

	public Color colorUnactive;
	public Sprite spriteUnactive;

	Image _icon;
	Image _image;
	Button _button;

	private bool _active;

	void Awake()
	{
		_image = GetComponent<Image>();
		// The first child must carry an Image; it serves as the icon.
		_icon = transform.GetChild(0).GetComponent<Image>();
		_button = GetComponent<Button>();

		_button.onClick.AddListener(OnClick);
		// The icon stays at 0.3 of white, alpha included, until the first filter change. After
		// that it is 0.7 when inactive and full white when active.
		_icon.color = Color.white * 0.3f;

		VS2FleetUIEvent.onUnitFilterChange += OnUnitFilterChange;
	}

	void OnUnitFilterChange(FleetUnitFilter filter)
	{
		if (this.filter != filter)
		{
			_image.color = colorUnactive;
			_image.sprite = spriteUnactive;
			_icon.color = Color.white * 0.7f;
			_active = false;
		}
		else
		{
			_image.color = colorActive;
			_image.sprite = spriteActive;
			_icon.color = Color.white;
			_active = true;
		}
	}

	public void OnClick()
	{
		if (VS2FleetUIEvent.inDragging)
			return;

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		if (!_active)
			VS2FleetUIEvent.ChangeUnitFilter(filter);
		else
			VS2FleetUIEvent.ChangeUnitFilter(FleetUnitFilter.None);
	}
}
