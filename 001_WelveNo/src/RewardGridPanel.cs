/*
 * Draws one reward into whichever image and text slots are assigned, skipping any that are null,
 * and opens a pop-up with its info text on request. Show stores the reward and calls Refresh,
 * which can be called again to redraw the same reward.
 */
using AlviTec;
using UnityEngine;
using UnityEngine.UI;

public class RewardGridPanel : MonoBehaviour
{
	public Image imageIcon;

	public Image imageGridBottom;

	public Image imageFrame;

	public Image imageQuality;

	public Image imageGlow;

	public Text textAmount;

	public Text textDescShort;

	public Text textDesc;

	public Text textName;

	public Text textDescUser;

	public Text textUserOther;

	/// <summary>
	/// When set, Refresh also tints every assigned text with the reward's quality colour.
	/// </summary>
	public bool useQualityColorToText;

	private string infoStr;

	public IReward reward
	{
		get;
		protected set;
	}

	public virtual void Show(IReward reward)
	{
		this.reward = reward;
		Refresh();
	}

	public virtual void Refresh()
	{
		// Part rewards look up their colour in Common.qualityColors and all other rewards in
		// Common.rewardColors. reward.quality is used directly as the index, so it must be in
		// range for the chosen array.
		Color[] colors = (reward.clazz != RewardClazz.Part) ? Common.rewardColors : Common.qualityColors;
		if (imageIcon != null)
		{
			imageIcon.sprite = reward.image;
			if (imageIcon.sprite == null)
			{
				// A missing sprite is only logged; the rest of the grid is still drawn.
				CibaLog.Error("reward image is null: " + reward.name);
			}
		}
		if (imageGlow != null)
		{
			imageGlow.sprite = reward.glow;
			imageGlow.color = colors[reward.quality];
		}
		if (imageGridBottom != null)
		{
			imageGridBottom.sprite = reward.gridBottom;
		}
		if (imageFrame != null)
		{
			imageFrame.sprite = reward.frame;
		}
		if (imageQuality != null)
		{
			imageQuality.color = colors[reward.quality];
		}
		if (textAmount != null)
		{
			// showDouble switches both the amount and the short description to their
			// doubled-reward strings.
			textAmount.text = ((!reward.showDouble) ? reward.amountStr : reward.amountStrForDouble);
		}
		if (textDescShort != null)
		{
			textDescShort.text = ((!reward.showDouble) ? reward.shortDesc : reward.shortDescForDouble);
			if (useQualityColorToText)
			{
				textDescShort.color = colors[reward.quality];
			}
		}
		if (textDesc != null)
		{
			textDesc.text = reward.desc;
			if (useQualityColorToText)
			{
				textDesc.color = colors[reward.quality];
			}
		}
		if (textName != null)
		{
			textName.text = reward.nameText;
			if (useQualityColorToText)
			{
				textName.color = colors[reward.quality];
			}
		}
		if (textDescUser != null)
		{
			textDescUser.text = reward.descUser;
			if (useQualityColorToText)
			{
				textDescUser.color = colors[reward.quality];
			}
		}
		if (textUserOther != null)
		{
			textUserOther.text = reward.userOtherInfo;
			if (useQualityColorToText)
			{
				textUserOther.color = colors[reward.quality];
			}
		}
	}

	public void OnClickShowButton()
	{
		infoStr = reward.infoDesc;
		// The pop-up point is derived from this grid's rect with a (0,1) anchor and an offset of
		// 50, so the pop-up opens relative to the clicked grid.
		Vector2 popupWorldPoint = CibaPopupWindowHelper.GetPopupWorldPoint(base.transform as RectTransform, new Vector2Int(0, 1), 50f);
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		CibaPopupFixWidthWindow.ShowMsg(infoStr, popupWorldPoint);
	}
}
