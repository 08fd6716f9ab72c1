/*
 * Modal dialog listing the player's PVP records, opened as a sub-window of the current lobby page.
 * ShowSubWindow switches the page's sub-window and gives the label bar a single Close action. It
 * then shows the dialog with an Esc exit callback back to the page and calls Init. Init clears old
 * rows and starts a coroutine that fetches records into the static list, which the row items also
 * use for deletion.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using WelveNo;

public class VSCruisePVPRecordMainPanel : CibaModalDialog
{
	public const string subWindowName = "CruisePVPRecord";

	public static DataCruisePVPRecordList pvpRecordList = new DataCruisePVPRecordList();

	public GameObject mainPanel;

	public GameObject goWaiting;
	public GameObject prefabPVPRecordItem;
	public Transform nodeList;
	public ScrollRect scrollRect;
	public Button buttonDeleteAll;

	public static VSCruisePVPRecordMainPanel ShowSubWindow()
	{
		LobbyPageManager.CurPage.ChangeSubWindow(subWindowName, null);
		var actions = new List<SPageLabelButtonInfo>();
		actions.Add(new SPageLabelButtonInfo("Close", delegate() {
			VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Esc);
		}));
		LobbyPageManager.CurPage.ShowUIAuto(actions, VSAccountStatePanel.State.Default, false);

		return VSLobbyMain.pageMDManager.Show("MessageBoxCruisePVPRecord")
			.SetExitCallback(ModalDialogExitCode.Esc, LobbyPageManager.CurPage.OnSubWindowClose)
			.Get<VSCruisePVPRecordMainPanel>().Init();
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		shown = true;
		DOTween.Kill(mainPanel.transform, false);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(-1080f, 0.25f).From().SetUpdate(true);
	}

	public override void Hide()
	{
		shown = false;
		DOTween.Kill(this, false);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(1080f, 0.25f).SetUpdate(true).OnComplete(()=>{
			gameObject.SetActive(false);
		});
	}

	private void Awake()
	{
		buttonDeleteAll.onClick.AddListener(OnClickDeleteAll);
	}

	public VSCruisePVPRecordMainPanel Init()
	{
		// Destroy is deferred to frame end, so DetachChildren is what empties nodeList at once.
		for (int i=nodeList.childCount-1; i>=0; i--)
		{
			Destroy(nodeList.GetChild(i).gameObject);
		}
		nodeList.DetachChildren();
		StartCoroutine(_InitAsync());
		// Returned so ShowSubWindow can chain Init onto the dialog lookup.
		return this;
	}

	private IEnumerator _InitAsync()
	{
		goWaiting.SetActive(true);
		buttonDeleteAll.interactable = false;
		pvpRecordList.Clear();
		var r = DataAPI.CruisePVPRecord_Get();
		r.AddRspSucc(delegate(CibaRequest r1)
		{
			pvpRecordList.Clear();
			// The list is filled only on success; after a failure it stays empty and no rows are
			// added.
			pvpRecordList.FillDataFromRsp(r);
		});
		// Polled once per frame; the button and waiting indicator come back after any response,
		// success or failure.
		while (!r.isRsp)
		{
			yield return null;
		}
		buttonDeleteAll.interactable = true;
		goWaiting.SetActive(false);

		for (int i=0; i<pvpRecordList.Count; i++)
		{
			var go = Instantiate<GameObject>(prefabPVPRecordItem);
			go.transform.SetParent(nodeList);
			go.transform.localScale = Vector3.zero;
			go.transform.SetAsLastSibling();
			go.transform.DOScale(1f, 0.1f).SetUpdate(true);
			VSCruisePVPRecordItemPanel item = go.GetComponent<VSCruisePVPRecordItemPanel>();
			item.Init(pvpRecordList[i]);
			scrollRect.DOVerticalNormalizedPos(0f, 0.1f).SetUpdate(true);
			// Rows appear 0.05 s apart, each scaling up from zero while the list scrolls to the
			// bottom.
			yield return new WaitForSecondsRealtime(0.05f);
		}
	}

	private void OnClickDeleteAll()
	{
		buttonDeleteAll.interactable = false;
		var req = DataAPI.CruisePVPRecord_Delete(pvpRecordList).AddRspSucc(delegate(CibaRequest r1)
		{
			for (int i=nodeList.childCount-1; i>=0; i--)
			{
				Destroy(nodeList.GetChild(i).gameObject);
			}
			nodeList.DetachChildren();
			// Exits with Esc, the code ShowSubWindow attached OnSubWindowClose to.
			Exit(ModalDialogExitCode.Esc);
		});
		// A blocking waiting screen covers the UI while the request runs.
		FullScreenBlockController.ShowCommonRspWaitingScreen(req);
	}
}
