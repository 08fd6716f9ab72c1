/*
 * Settlement screen that lists settlement slots in a table and offers two collect buttons. Show
 * resets sub-page scrolling, fills the table and refreshes both buttons. buttonCollect collects
 * normally. buttonCollect2 collects doubled, after a video ad unless contract1 is owned. Both
 * buttons share OnCheckCollect, which blocks them and shows a tip when there is no money to
 * collect.
 */
using WelveNo;
using AlviTec;
using UnityEngine;
using UnityEngine.UI;

public class VSSettlementPanel : CibaMultiPageFrame
{
	public Transform nodeTable;

	public CibaNetButton buttonCollect;

	public CibaNetButton buttonCollect2;

	public GameObject vipTips;

	public Text noCollectTips;

	private VSMissionIcon _missionIcon;

	protected override void Awake()
	{
		buttonCollect.AddListener(OnClickCollect, OnCheckCollect);
		buttonCollect2.AddListener(OnClickCollect2, OnCheckCollect);
	}

	public void Show(string subPage)
	{
		for (int i = 0; i < panelSub.Length; i++)
		{
			// Every entry in panelSub must carry a ScrollRect; each one is reset to the (1,1)
			// normalized position on every show.
			panelSub[i].GetComponent<ScrollRect>().normalizedPosition = new Vector2(1f, 1f);
		}
		_Set();
		buttonCollect.gameObject.SetActive(value: true);
		vipTips.gameObject.SetActive(value: true);
		buttonCollect.autoCheck = true;
		buttonCollect2.autoCheck = true;
		buttonCollect.UpdateState();
		buttonCollect2.UpdateState();
	}

	private void _Set()
	{
		int settleIndex = 0;
		// Only children whose names start with "Record" use up a settlement, in child order, so
		// the nth such row shows settlements[n]. There must be at least as many settlements as
		// rows.
		for (int i = 0; i < nodeTable.childCount; i++)
		{
			if (nodeTable.GetChild(i).name.StartsWith("Record"))
			{
				Transform child = nodeTable.GetChild(i);
				VSSettlementData.Settle settle = VSWorldData.settlement.settlements[settleIndex];
				if (!VSWorldData.settlement.settlements[settleIndex].isOn)
				{
					child.Find("Image").gameObject.SetActive(value: false);
					child.Find("Name").GetComponent<Text>().text = string.Empty;
					child.Find("Production").GetComponent<Text>().text = string.Empty;
					child.Find("Amount").GetComponent<Text>().text = string.Empty;
				}
				else
				{
					child.Find("Image").gameObject.SetActive(value: true);
					// Mission ids map three to a scene label; for example, missionId 7 gives
					// ceil(7/3) = 3 and the key "M3".
					child.Find("Name").GetComponent<Text>().text = CibaLocalization.GetScene("M" + Mathf.CeilToInt(settle.missionId / 3f));
					child.Find("Production").GetComponent<Text>().text = settle.moneyAdd + string.Empty;
					// A full settlement adds the localized max marker after its amount.
					child.Find("Amount").GetComponent<Text>().text = settle.money + ((!settle.IsMax()) ? string.Empty : CibaLocalization.GetUI("Settlement_AmountMax"));
				}
				settleIndex++;
			}
		}
	}

	private void GetVideoReward(CibaButton button)
	{
		if (VSWorldData.settlement.HasMoneyAmount())
		{
			CibaNetButton netButton = button as CibaNetButton;
			CibaRequest request = VSWorldData.settlement.CollectMoney(isDouble: true);
			// The doubled collect request is handed to the net button, and the table is redrawn
			// right away.
			netButton.ANRequestMode(request);
			_Set();
		}
	}

	public bool OnCheckCollect(CibaButton button)
	{
		if (!VSWorldData.settlement.HasMoneyAmount())
		{
			noCollectTips.text = CibaLocalization.GetUI("Settlement_NoCollect");
			return false;
		}
		return true;
	}

	public void OnClickCollect(CibaButton button)
	{
		if (VSWorldData.settlement.HasMoneyAmount())
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem);
			CibaNetButton netButton = button as CibaNetButton;
			CibaRequest request = VSWorldData.settlement.CollectMoney();
			netButton.ANRequestMode(request);
			_Set();
			buttonCollect.UpdateState();
			buttonCollect2.UpdateState();
		}
	}

	public void OnClickCollect2(CibaButton button)
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem);
		if (!VSWorldData.topUp.contract1)
		{
			// Without contract1, the doubled collect runs from the ad callback registered here,
			// and then the video is shown.
			CibaAppTool.AutoAdsInit(delegate
			{
				GetVideoReward(button);
			});
			CibaAppTool.AutoAdsShowVideo();
		}
		else
		{
			GetVideoReward(button);
		}
		buttonCollect.UpdateState();
		buttonCollect2.UpdateState();
	}
}
