/*
 * Shows one part in a grid cell with its icon, quality colour, sub-type icon and level, or an
 * empty cell when no part is set. Show stores the part, click mode, optional PartSelectList and
 * callback, then redraws. A click either runs the callback, or replaces the selection with this
 * part and reports it through selectReturn, or toggles the part in a multi-select list within its
 * limits. The selected marker and a dimming overlay are derived from the shared PartSelectList,
 * and RefreshSelect redraws them with a fade.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PartGridButton : MonoBehaviour
{
	public UnityEngine.UI.Image imagePartIcon;
	public UnityEngine.UI.Image imageQuality;
	public UnityEngine.UI.Image imageType;
	public Image imageSelected;
	public Image imageDisableSelect;
	public UnityEngine.UI.Text textLevel;
	public Image imageDesign;

	private DataPart _partData;
	private System.Action<PartGridButton> _onClick;
	private PartSelectList _selectList;
	private PartGridButtonClickMode _clickMode;

	private float _orignQualityAlpha;

	public DataPart partData
	{
		get
		{
			return _partData;
		}
	}

	public void Awake()
	{
		GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnClick);

		// The quality image's designed alpha is kept so each quality colour is applied with the
		// same transparency.
		_orignQualityAlpha = imageQuality.color.a;
	}

	public void Refresh()
	{
		_SetState();
	}

	public void RefreshSelect()
	{
		_SetState_Select(true);
	}

	public void Show(DataPart partData, PartGridButtonClickMode clickMode, PartSelectList selectList = null, System.Action<PartGridButton> onClick = null)
	{
		_clickMode = clickMode;
		_partData = partData;
		_selectList = selectList;
		_onClick = onClick;

		// Both markers are hidden first; _SetState turns them back on only if a select list calls
		// for it.
		imageDisableSelect.gameObject.SetActive(false);
		imageSelected.gameObject.SetActive(false);

		_SetState();
	}

	public void ShowEmpty()
	{
		_partData = null;

		imageDisableSelect.gameObject.SetActive(false);
		imageSelected.gameObject.SetActive(false);
		_SetState();
	}

	public void OnClick()
	{
		if (_partData == null)
		{
			return;
		}

		if (_clickMode == PartGridButtonClickMode.CallbackFunc)
		{
			if (_onClick != null)
			{
				_onClick(this);
				VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
			}
		}
		else if (_clickMode == PartGridButtonClickMode.Select)
		{
			// Select mode dereferences the select list, so it must be set, and it always leaves
			// exactly one part selected.
			_selectList.Clear();
			_selectList.Add(_partData);
			VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

			if (_selectList.selectReturn != null)
			{
				_selectList.selectReturn(_partData);
			}
		}

		if (_clickMode == PartGridButtonClickMode.MultiSelect)
		{
			// With a one-item list a click only swaps in an unselected part; clicking the selected
			// part keeps it selected.
			if (_selectList.maxCount == 1)
			{
				if (_selectList.Contains(_partData) == false)
				{
					_selectList.Clear();
					_selectList.Add(_partData);

					VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
				}
			}
			else
			{
				if (_selectList.Contains(_partData))
				{
					_selectList.Remove(_partData);
					VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
				}
				else
				{
					// CanAdd refuses once the list is full or already holds the part, so a full
					// list ignores clicks on unselected parts, without sound.
					if (_selectList.CanAdd(_partData))
					{
						_selectList.Add(_partData);
						VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
					}
				}
			}
		}
	}

	protected void _SetState()
	{
		if (_partData == null)
		{
			imagePartIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "None");
			imageQuality.color = new Color(0, 0, 0, 0);
			if (imageType != null)
			{
				imageType.enabled = false;
			}
			if (textLevel != null)
			{
				textLevel.text = string.Empty;
			}
		}
		else
		{
			if (imageType != null)
			{
				imageType.enabled = true;
				imageType.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "PartSubType/" + _partData.sub.ToString());
			}

			string iconName = PartDefine.GetIcon(_partData.name);
			imagePartIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/PartIcon", iconName);
			// If the named icon does not load, the Unknown icon is shown instead.
			if (imagePartIcon.sprite == null)
			{
				imagePartIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "Unknown");
			}
			imageQuality.color = CibaColor.Alpha(PartQuality.GetColor(_partData.quality), _orignQualityAlpha);
			if (textLevel != null)
			{
				textLevel.text = _partData.level.ToString();
			}
			// Full redraws set the selection state without fading; only RefreshSelect fades.
			_SetState_Select(false);
		}
	}

	private void _SetState_Select(bool fade = true)
	{
		if (_selectList==null)
			return;
		
		bool isSelected = _selectList.Contains(_partData);
		imageSelected.gameObject.SetActive(isSelected);

		// The overlay applies only to multi-select lists whose cap is not one; a cap of zero or
		// less never reports full, so the overlay never shows there.
		if (_clickMode == PartGridButtonClickMode.MultiSelect
			&& _selectList.maxCount != 1)
		{
			//Do only in multiselect mode.

			if (_selectList.IsFull() && !isSelected)
			{
				if (imageDisableSelect.gameObject.activeSelf == false)
				{
					if (fade)
					{
						imageDisableSelect.color = CibaColor.Alpha(imageDisableSelect.color, 0);
						imageDisableSelect.gameObject.SetActive(true);
						// SetUpdate(true) runs the 0.15 second fade to 0.7 alpha on unscaled time,
						// so it still plays while Time.timeScale is zero.
						imageDisableSelect.DOFade(0.7f, 0.15f).SetUpdate(true);
					}
					else
					{
						imageDisableSelect.color = CibaColor.Alpha(imageDisableSelect.color, 0.7f);
						imageDisableSelect.gameObject.SetActive(true);
					}
				}
				else
				{
					// Killing tweens first stops a running fade-out, whose completion would
					// otherwise deactivate the overlay after it is shown again.
					imageDisableSelect.DOKill();
					if (fade)
					{
						imageDisableSelect.DOFade(0.7f, 0.15f).SetUpdate(true);
					}
					else
					{
						imageDisableSelect.color = CibaColor.Alpha(imageDisableSelect.color, 0.7f);
					}
				}

			}
			else if (imageDisableSelect.gameObject.activeSelf == true)
			{
				if (fade)
				{
					imageDisableSelect.DOFade(0, 0.15f).SetUpdate(true).OnComplete(() =>
					{
						imageDisableSelect.gameObject.SetActive(false);
					});
				}
				else
				{
					imageDisableSelect.gameObject.SetActive(false);
				}
			}
		}
	}
}
