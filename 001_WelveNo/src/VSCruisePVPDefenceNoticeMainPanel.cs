/*
 * Pops up a dialog of pending PVP defence results and acknowledges them with the summed win
 * reward. CheckShow is polled every frame; once its guards pass, it fetches the notices into the
 * static list, opens the dialog and calls Init, which reads that same list. Init's coroutine sends
 * the acknowledgement first, then adds one record row every 0.3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using WelveNo;

public class VSCruisePVPDefenceNoticeMainPanel : CibaModalDialog
{
	public GameObject mainPanel;

	public GameObject prefabPVPRecordItem;

	public Button buttonReturn;
	public Transform nodeList;
	public ScrollRect scrollRect;

	private static DataCruisePVPRecordList pvpDefenceNoticeList = new DataCruisePVPRecordList();
	/// <summary>
	/// Set while a fetch is in flight so per-frame polling never sends a second request; cleared on
	/// both success and failure.
	/// </summary>
	private static bool inGetting = false;

	private static CibaCooldown cd = new CibaCooldown(1f);

	public static void CheckShow()
	{
		// The checks run through a one-second CibaCooldown advanced by unscaled time, so
		// Time.timeScale does not affect them.
		var c = cd.Update(Time.unscaledDeltaTime);
		c.Do(()=>{
			if (!GameClient.isLoginOK)
				return;

			if (VSWorldData.heart.pvpDefenceNoticeCount <= 0)
				return;

			if (inGetting)
				return;

			if (CibaModalDialogManager.IsWindowInShown("MessageBoxCruisePVPDefenceNotice"))
				return;
			
			inGetting = true;
			var req = DataAPI.CruisePVPRecord_GetDefenceNotice();
			req.AddRspSucc((r)=>{
				pvpDefenceNoticeList.Clear();
				pvpDefenceNoticeList.FillDataFromRsp(r);
				if (pvpDefenceNoticeList.Count > 0)
				{
					CibaModalDialogManager.ShowWindow("MessageBoxCruisePVPDefenceNotice").Get<VSCruisePVPDefenceNoticeMainPanel>().Init();
				}
				inGetting = false;
			});
			req.AddRspFail((r)=>{
				inGetting = false;
			});
		});
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		shown = true;
		DOTween.Kill(mainPanel.transform, false);
		mainPanel.transform.localPosition = Vector3.zero;
		// From() slides the panel in from x = -1080 to its resting 0; Hide slides it out to +1080
		// and deactivates it when done.
		mainPanel.transform.DOLocalMoveX(-1080f, 0.25f).From().SetUpdate(true);
	}

	public override void Hide()
	{
		shown = false;
		DOTween.Kill(mainPanel.transform, false);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(1080f, 0.25f).SetUpdate(true).OnComplete(()=>{
			gameObject.SetActive(false);
		});
	}

	private void Awake()
	{
	}

	public void Init()
	{
		StartCoroutine(_InitAsync());
	}

	private IEnumerator _InitAsync()
	{
		// Return stays disabled until the server confirms the acknowledgement.
		buttonReturn.interactable = false;
		for (int i=0; i<nodeList.childCount; i++)
		{
			Destroy(nodeList.GetChild(i).gameObject);
		}
		// Destroy only takes effect at frame end, so DetachChildren removes the old rows from
		// nodeList right away.
		nodeList.DetachChildren();

		var countWin = 0;
		for (int i=0; i<pvpDefenceNoticeList.Count; i++)
		{
			if (pvpDefenceNoticeList[i].isWin)
				countWin ++;
		}

		List<IReward> total = null;
		if (countWin > 0)
		{
			total = new List<IReward>();
			total.Add(RewardFactory.CreateFromAmountChange(ConfigCruise._.PVPDefenceWinReward.Multiply(countWin)));
		}

		DataAPI.CruisePVPRecord_DefenceNoticeAck(pvpDefenceNoticeList, total).AddRspSucc(delegate(CibaRequest r) {
			buttonReturn.interactable = true;
		});

		yield return new WaitForSecondsRealtime(0.3f);

		for (int i=0; i<pvpDefenceNoticeList.Count; i++)
		{
			var go = Instantiate<GameObject>(prefabPVPRecordItem);
			go.transform.SetParent(nodeList);
			go.transform.localScale = Vector3.zero;
			go.transform.DOScale(1f, 0.2f).SetUpdate(true);
			go.transform.SetAsLastSibling();
			VSCruisePVPNoticeItemPanel item = go.GetComponent<VSCruisePVPNoticeItemPanel>();
			IReward reward = null;
			if (pvpDefenceNoticeList[i].isWin)
			{
				reward = RewardFactory.CreateFromAmountChange(ConfigCruise._.PVPDefenceWinReward);
			}

			item.Init(pvpDefenceNoticeList[i], reward);
			// A vertical normalized position of 0 is the bottom, so the list follows each new row.
			scrollRect.DOVerticalNormalizedPos(0f, 0.1f).SetUpdate(true);
			yield return new WaitForSecondsRealtime(0.3f);
		}
	}
}
