/*
 * Card for one cruise fleet in the main list. Init stores the fleet id and the list panel, resets
 * the card to its collapsed height, and calls _SetState, which chooses buttons from the fleet's
 * level, battle count and fullness. The operation button expands the card by tweening its bottom
 * edge 150 units down, after asking the list panel to collapse the other cards. Min collapses the
 * card again, and a click on the card body collapses every card. Sail and return act on the fleet,
 * then collapse and redraw the card.
 */
using UnityEngine;
using DG.Tweening;
using EmojiText.Taurus;
using UnityEngine.UI;
using WelveNo;
using UnityEngine.EventSystems;

public class VSCruiseFleetMainGridPanel : VSCruiseFleetInfoPanel, IPointerClickHandler
{
	public InlineText	textState;
	public Button	buttonOperation;
	public Button	buttonBattle;
	public CibaNetButton	buttonSail;				//航行
	public CibaNetButton	buttonReturn;			//返航
	public CibaNetButton	buttonEdit;				//编辑
	public CibaNetButton	buttonAddSupply;		//补给
	public CibaNetButton	buttonAddSupply10;		//补充10次

	/// <summary>
	/// Collapsed layout offsets captured in Awake; Init and Min restore them.
	/// </summary>
	float	_orignOffsetMinY;
	float	_orignOffsetMaxY;
	bool	_isMax;

	Color	_orignColor;

	VSCruiseFleetMainListPanel _panelList;
	int	_addSupply10RealCount;

	void Awake()
	{
		base.Awake();
		// These are read before any tween runs, so they hold the collapsed offsets.
		_orignOffsetMinY = (transform as RectTransform).offsetMin.y;
		_orignOffsetMaxY = (transform as RectTransform).offsetMax.y;

		buttonOperation.onClick.AddListener(OnClickOperation);
		_orignColor = buttonOperation.GetComponentInChildren<Text>().color;

		// Edit and return register without check or error callbacks. Sail and both supply buttons
		// pass their check handler and OnClickError.
		buttonEdit.AddListener(OnClickEdit, null, null);
		buttonSail.AddListener(OnClickSail, OnCheckSail, OnClickError);
		buttonReturn.AddListener(OnClickReturn, null, null);
		buttonAddSupply.AddListener(OnClickAddSupply, OnCheckAddSupply, OnClickError);
		buttonAddSupply10.AddListener(OnClickAddSupply10, OnCheckAddSupply, OnClickError);

		buttonBattle.onClick.AddListener(OnClickBattle);
	}

	public void Init(int fleetId, PlayerData player, VSCruiseFleetMainListPanel panelList)
	{
		_panelList = panelList;
		// Resetting the flag and offsets here undoes any expansion left over, so a re-initialized
		// card always starts collapsed.
		_isMax = false;
		(transform as RectTransform).offsetMin = new Vector2((transform as RectTransform).offsetMin.x, _orignOffsetMinY);
		(transform as RectTransform).offsetMax = new Vector2((transform as RectTransform).offsetMax.x, _orignOffsetMaxY);

		base.Init(fleetId, player);
		_SetState();
	}

	void _SetState()
	{
		var fleet = _player.cruiseFleets.Get(_fleetId);
		// A missing fleet or a level of 0 counts as locked. The card then shows the unlock
		// condition keyed by fleet id (for example "FleetLockCondition2" for fleet 2) and a
		// greyed, disabled operation button.
		if (fleet == null || fleet.level == 0)
		{
			textState.text = "<size=28>" + CibaLocalization.GetUI("Cruise", "FleetLockCondition"+_fleetId) + "</size>";
			buttonOperation.gameObject.SetActive(true);
			buttonBattle.gameObject.SetActive(false);

			buttonOperation.interactable = false;
			buttonOperation.GetComponentInChildren<Text>().color = Color.gray;
			return;
		}

		buttonOperation.interactable = true;
		buttonOperation.GetComponentInChildren<Text>().color = _orignColor;

		string strState = string.Empty;

		// The battle and operation buttons never show together; a battle count above zero replaces
		// the operation button.
		if (fleet.battleCount > 0)
		{
			buttonBattle.gameObject.SetActive(true);
			buttonOperation.gameObject.SetActive(false);
		}
		else
		{
			buttonBattle.gameObject.SetActive(false);
			buttonOperation.gameObject.SetActive(true);
		}

		if (!fleet.isFull)
		{
			buttonSail.gameObject.SetActive(false);
			buttonReturn.gameObject.SetActive(false);
		}
		else
		{
			buttonSail.gameObject.SetActive(true);
			buttonReturn.gameObject.SetActive(true);
		}
		buttonSail.UpdateState();
		buttonAddSupply.UpdateState();
		buttonAddSupply10.UpdateState();
	}

	void OnClickOperation()
	{
		if (_isMax)
		{
			Min();
		}
		else
		{
			float delay = 0f;
			// MinAll reports whether another card was collapsing. The 0.1 s delay matches that
			// card's 0.1 s collapse tween, so this card grows only afterwards.
			if (_panelList.MinAll(this))
			{
				delay = 0.1f;
			}
			// The flag is set before the delayed tween starts, so a second click during the delay
			// collapses the card instead of expanding it again.
			_isMax = true;
			TweenSettingsExtensions.SetUpdate<Tween>(DOVirtual.DelayedCall(delay, () => 
				{
					// SetUpdate(true) runs the tweens on unscaled time, so expanding and
					// collapsing still work when Time.timeScale is 0.
					TweenSettingsExtensions.SetUpdate<Tweener>(DOVirtual.Float((transform as RectTransform).offsetMin.y, _orignOffsetMinY - 150f, 0.2f,
						(float f) =>
						{
							(transform as RectTransform).offsetMin = new Vector2((transform as RectTransform).offsetMin.x, f);
						}), true);
				}, true), true);
		}
	}

	public bool Min()
	{
		// Returning false for an already collapsed card lets MinAll tell whether any card actually
		// moved.
		if (!_isMax)
		{
			return false;
		}

		TweenSettingsExtensions.SetUpdate<Tweener>(DOVirtual.Float((transform as RectTransform).offsetMin.y, _orignOffsetMinY, 0.1f,
			(float f) =>
			{
				(transform as RectTransform).offsetMin = new Vector2((transform as RectTransform).offsetMin.x, f);
			}), true);
		_isMax = false;
		return true;
	}

	#region IPointerClickHandler implementation

	public void OnPointerClick(PointerEventData eventData)
	{
		// Passing null excludes no card, so every expanded card collapses, including this one.
		_panelList.MinAll(null);
	}

	#endregion

	void OnClickError(AlviTec.CibaButton button)
	{
		Vector2 popPoint = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0f, 1f), 0f);
		// The popup appears for 3 seconds, and only when the button carries an error message.
		if (button.errorMsg != null)
		{
			CibaPopupTextWindow.ShowMsg(button.errorMsg, popPoint, 3f);
		}
	}

	bool OnCheckSail(AlviTec.CibaButton button)
	{
		var fleet = _player.cruiseFleets.Get(_fleetId);
		return true;
	}

	bool OnCheckAddSupply(AlviTec.CibaButton button)
	{
		var fleet = _player.cruiseFleets.Get(_fleetId);
		return true;
	}

	void OnClickAddSupply(AlviTec.CibaButton button)
	{
		if (!OnCheckAddSupply(button))
		{
			return;
		}

		var fleet = _player.cruiseFleets.Get(_fleetId);

		_SetState();
	}

	void OnClickAddSupply10(AlviTec.CibaButton button)
	{
		if (!OnCheckAddSupply(button))
		{
			return;
		}

		var fleet = _player.cruiseFleets.Get(_fleetId);

		_SetState();
	}

	void OnClickEdit(AlviTec.CibaButton button)
	{
		VSCruisePage.instance.ShowCruiseFleetEditPanel(_fleetId, 0.25f);
	}

	void OnClickSail(AlviTec.CibaButton button)
	{
		var fleet = _player.cruiseFleets.Get(_fleetId);
		// The fleet changes first, then the card collapses and _SetState redraws the buttons from
		// the new fleet state.
		fleet.DTRL_Sail();
		Min();
		_SetState();
	}

	void OnClickReturn(AlviTec.CibaButton button)
	{
		var fleet = _player.cruiseFleets.Get(_fleetId);
		fleet.DTRL_Return();
		Min();
		_SetState();
	}

	void OnClickBattle()
	{		
	}
}
