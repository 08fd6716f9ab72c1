/*
 * Network button that resets the current unit's spent stat points for a set price. The check
 * rebuilds the label with the cost and passes only when the price can be paid and the unit has
 * spent points. The first use asks for confirmation once, and a reset recalculates the unit and
 * broadcasts UnitRecalc.
 */
using UnityEngine;
using AlviTec;
using WelveNo;

public class VSUnitEditorUnitMainSPResetButton : MonoBehaviour
{
	private	CibaNetButton button;

    void Awake()
    {
		button = GetComponent<CibaNetButton>();
		button.AddListener(OnClick, OnCheck, OnClickError);
		VSUnitEditorUIEvent.onUnitChange += OnUnitChange;
		// Recalc reuses the same handler, so the enabled state updates after a reset or part
		// change.
		VSUnitEditorUIEvent.onUnitRecalc += OnUnitChange;
    }

	void OnUnitChange(int unitId)
	{
		button.UpdateState();
	}

	void OnEnable()
	{
	}

	void Start()
	{
	}

	void OnClickError(CibaButton button)
	{
		var p = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0, 1), 0);
		// Only the balance failure sets a message. The other checks store null, so those failures
		// show no popup.
		if(button.errorMsg != null && button.errorMsg != string.Empty)
		{
			CibaPopupTextWindow.ShowMsg(button.errorMsg, p, 3);
		}
	}

	bool OnCheck(CibaButton button)
	{
		button.textTitle.text = CibaLocalization.GetUI("Button", "UnitEditorStatPointReset") + "\n" + ConfigPrice._.CustomUnitStatPointResetCost.ToString(CibaAmount.Format.Short, " ", true, false, AmountStringFormat.PrefixInlineIcon);
		string errorMsg = string.Empty;
		if(ConfigPrice._.CustomUnitStatPointResetCost.CheckBalance(ref errorMsg) == false)
		{
			button.errorMsg = errorMsg;
			return false;
		}

		var unit = WorldData.player.sourceList.GetCustomUnit(VSUnitEditorUIEvent.curUnitId);
		if(unit == null)
		{
			button.errorMsg = null;
			return false;
		}
		// Nothing has been spent, so there is nothing to reset.
		if(unit.statPointGrowth.freeUsed == 0)
		{
			button.errorMsg = null;
			return false;
		}
		return true;
	}

	void _Reset()
	{
		var unit = WorldData.player.sourceList.GetCustomUnit(VSUnitEditorUIEvent.curUnitId);
		if(unit == null)
			return;
		// The reset is charged the configured cost; Recalc then updates the stats, and the event
		// refreshes the panels and this button.
		unit.ResetStatPoint(ConfigPrice._.CustomUnitStatPointResetCost);
		unit.Recalc();
		VSUnitEditorUIEvent.UnitRecalc();
	}

	void OnClick(CibaButton button)
	{
		// The notice shows only once: the flag is saved when the dialog opens, whether or not the
		// user answers Yes. Only Yes runs the reset.
		if(VSProgressSetting.instance.customUnitSPResetMsgShown == false)
		{
			
			CibaModalDialogManager.ShowWindow_MessageBoxYesNo()
				.ShowMsg("CustomUnitStatPointMsg")
				.ShowYes("CustomUnitStatPointReset")
				.ShowNo("Cancel")
				.SetExitCallback(ModalDialogExitCode.Yes, md => _Reset());

			VSProgressSetting.instance.customUnitSPResetMsgShown = true;
			VSProgressSetting.Save();
		}
		else
		{
			_Reset();
		}
	}
}
