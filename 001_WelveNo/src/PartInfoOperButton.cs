/*
 * Drives the operation buttons of a part info panel. PartInfoOperButton takes an OperButtonInfo
 * and copies its name-based icon, localized title, click and check callbacks and sounds. It then
 * adds a refresh that asks every button under the panel to update its state.
 * PartInfoOperButtonInfoLevel levels the panel's part up by as many levels as the cap and the
 * player's money allow and sends the request. PartInfoOperButtonInfoSell sells an uninstalled
 * part, asking for confirmation at quality 3 or above.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;
using WelveNo;


public class PartInfoOperButton : CibaNetButton
{
	[HideInInspector]
	public PartInfoPanel panelPartInfo;

	public void Show(PartInfoPanel panelPartInfo, OperButtonInfo buttonInfo)
	{
		this.panelPartInfo = panelPartInfo;

		if (imageIcon != null)
		{
			// The part-specific icon folder is tried first, then the general operation icon
			// folder.
			imageIcon.sprite = CibaResourceLoad.LoadAsset<Sprite>("GUI/OperIcon/Part/" + buttonInfo.name);
			if (imageIcon.sprite == null)
			{
				imageIcon.sprite = CibaResourceLoad.LoadAsset<Sprite>("GUI/OperIcon/" + buttonInfo.name);
			}
		}

		if (textTitle != null)
		{
			this.textTitle.text = CibaLocalization.GetUI("PartOperButton", buttonInfo.name);
		}
		_onClick = buttonInfo.onClick;
		// The refresh is appended after the info's handler, so it runs after the operation and
		// after any post-click action the info chained onto it.
		_onClick += OnClickPostRefresh;

		_onCheck = buttonInfo.onCheck;
		_onClickError = OnClickError;

		errorAudio = buttonInfo.audioError;
		clickAudio = buttonInfo.audioClick;

		UpdateState();
	}

	protected virtual void OnClickPostRefresh(CibaButton button)
	{
		RefreshWindowAndSource();
	}

	public void MC_OperButtonClickRefresh()
	{
		UpdateState();
	}

	public void RefreshWindowAndSource()
	{
		// The broadcast reaches every PartInfoOperButton under the panel, this one included, and
		// each re-runs UpdateState; children without the handler are skipped without an error.
		panelPartInfo.gameObject.BroadcastMessage("MC_OperButtonClickRefresh", SendMessageOptions.DontRequireReceiver);
	}

	void OnClickError(CibaButton button)
	{
		Vector2 worldPos = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, new Vector2(0, 1));
		if (errorMsg != null)
		{
			CibaPopupTextWindow.ShowMsg(errorMsg, worldPos, 3.0f);
		}
	}
}

public class PartInfoOperButtonInfoLevel : OperButtonInfo
{
	int maxLevelAdd;

	public PartInfoOperButtonInfoLevel(int levelAdd, System.Action<CibaButton> onClickPost)
	{
		if (levelAdd > 1)
		{
			// The count becomes part of the name, such as "LevelUp10", and the name keys both the
			// icon path and the title.
			this.name = "LevelUp" + levelAdd;
		}
		else
		{
			this.name = "LevelUp";
		}

		this.onClick = OnClick;
		this.onCheck = OnCheck;

		if (onClickPost != null)
		{
			onClick += onClickPost;
		}
		maxLevelAdd = levelAdd;

		this.audioClick = VSAudio.UILevelUp;
	}

	public void OnClick(CibaButton button)
	{
		PartInfoOperButton bn = button as PartInfoOperButton;
		Part part = bn.panelPartInfo.part;

		(button as CibaNetButton).ClickRspMode_Time(0.2f);

		// Example: with a cap of 30, levelBase 28 and a button adding 5, LevelUpCount becomes 2.
		int maxLevel = Mathf.Min(ConfigCommon.@_.PartMaxLevel.value, WorldData.playerBase.level);

		int LevelUpCount = maxLevelAdd;
		if (part.levelBase + maxLevelAdd > maxLevel)
		{
			LevelUpCount = maxLevel - part.levelBase;
		}

		if (LevelUpCount <= 0)
		{
			return;
		}

		DataPart dataPart = WorldData.parts.Get(part.id);

		int maxCanLevelUpCount = 0;
		int maxCanLevelUpMoney = 0;
		// Levels are bought one at a time from the current base level until the running total
		// would exceed the player's money; with costs 100 and 150 and 200 money, one level is
		// bought for 100.
		for (int i = 0; i < LevelUpCount; ++i)
		{
			int level = part.levelBase + i;
			int costMoney = dataPart.GetLevelUpMoneyCost(level);
			if (maxCanLevelUpMoney + costMoney > WorldData.account.money)
			{
				break;
			}

			maxCanLevelUpCount += 1;
			maxCanLevelUpMoney += costMoney;
		}

		if (maxCanLevelUpCount <= 0)
		{
			return;
		}

		if (CibaANRequestManager.instance.isReady == false)
		{
			return;
		}

		AccountChange change = new AccountChange(AccountType.Money, maxCanLevelUpMoney);

		CibaRequest netCall = DataAPI.Parts_LevelUp(dataPart, maxCanLevelUpCount, change);
		if (netCall == null)
		{
			return;
		}

		bn.ANRequestMode(0.2f);

		// The part is levelled and recalculated as soon as the request object is returned, without
		// waiting here for a reply; an installed part recalculates its whole unit.
		part.LevelUp(maxCanLevelUpCount);
		if (part.unit != null)
		{
			part.unit.Recalc();
		}
		else
		{
			part.RecalcSinglePartForShow();
		}
	}

	public static bool OnCheck(CibaButton button)
	{
		PartInfoOperButton buttonEx = button as PartInfoOperButton;
		Part part = buttonEx.panelPartInfo.part;
		DataPart dataPart = WorldData.parts.Get(part.id);

		// The checks run in order, and each failure leaves its own message in errorMsg for the
		// error popup.
		if (dataPart.level >= (int)(ConfigCommon.@_.PartMaxLevel))
		{
			buttonEx.errorMsg = CibaLocalization.GetScene("Msg", "MaxLevelLimit");

			return false;
		}

		if (part.level >= VSWorldData.playerBase.level)
		{
			buttonEx.errorMsg = CibaLocalization.GetScene("Msg", "BaseLevelLimit");

			return false;
		}

		int costMoney = dataPart.GetLevelUpMoneyCost(-1);
		if (VSWorldData.account.money < costMoney)
		{
			buttonEx.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughMoney");
			return false;
		}
		return true;
	}
}

public class PartInfoOperButtonInfoSell : OperButtonInfo
{
	System.Action<CibaButton> _onClickPost;

	public PartInfoOperButtonInfoSell(System.Action<CibaButton> onClickPost)
	{
		this.audioClick = VSAudio.UISell;

		this.name = "Sell";
		this.onClick = OnClick;
		this.onCheck = OnCheck;
		_onClickPost = onClickPost;
	}

	public void OnClick(CibaButton button)
	{
		PartInfoOperButton partOperButton = button as PartInfoOperButton;

		Part part = partOperButton.panelPartInfo.part;
		DataPart dataPart = part.dataPart;
		// Parts on a unit or with a positive installOn are not sold.
		if (part.unit != null || dataPart.installOn > 0)
		{
			return;
		}

		if (dataPart.quality >= 3)
		{
			// The info popup is hidden before the confirmation dialog opens, and the sale runs
			// only in the Yes callback.
			PartInfoPopupWindow.Hide();
			
			CibaModalDialogManager.ShowWindow_MessageBoxYesNo()
				.ShowMsg("PartHQSellMsg")
				.ShowYes("PartHQSellConfirm")
				.ShowNo("Cancel")
				.SetExitAudio(ModalDialogExitCode.Yes, null)
				.SetExitCallback(ModalDialogExitCode.Yes, delegate (CibaModalDialog md)
				{
					AccountChange change = new AccountChange(AccountType.Money, ConfigPrice.GetPartSellMoney(dataPart));
					CibaRequest netCall = DataAPI.Parts_Sell(dataPart, change);
					if (netCall == null)
					{
						return;
					}
					partOperButton.ANRequestMode(0.2f);
					if (_onClickPost != null)
					{
						_onClickPost(button);
					}
				});
		}
		else
		{
			AccountChange change = new AccountChange(AccountType.Money, ConfigPrice.GetPartSellMoney(dataPart));
			CibaRequest netCall = DataAPI.Parts_Sell(dataPart, change);
			if (netCall == null)
			{
				return;
			}
			if (_onClickPost != null)
			{
				_onClickPost(button);
			}
		}
	}

	public static bool OnCheck(CibaButton button)
	{
		// Selling is never blocked at check time; OnClick does the filtering.
		return true;
	}
}
