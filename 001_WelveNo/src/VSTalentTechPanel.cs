/*
 * Modal tech-tree panel in the lobby. The two static helpers open it, either directly or inside
 * the sub-window mask transition, and wire up its Close label and exit callback. Init refreshes
 * the child buttons and registers an on-hide step that pushes tech data and recalculates the
 * player before the panel slides out. Reset is gated by a balance check, may ask for confirmation
 * once, then calls the data API and replays the tree with a collapse-and-expand mask animation.
 */
using System;
using System.Collections.Generic;
using WelveNo;
using AlviTec;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSTalentTechPanel : CibaModalDialog
{
	public const string subWindowName = "TalentTech";

	public Text textTechPoint;

	public Text textTechPointLeft;

	public Text textResetCost;

	public CibaNetButton buttonReset;

	public Transform techNode;

	public GameObject mainPanel;

	public RectTransform mainMask;

	public static VSTalentTechPanel ShowSubWindow()
	{
		LobbyPageManager.CurPage.ChangeSubWindow("TalentTech");
		List<SPageLabelButtonInfo> labelButtonInfo = new List<SPageLabelButtonInfo>();
		labelButtonInfo.Add(new SPageLabelButtonInfo("Close", delegate
		{
			VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Abort);
		}, null));
		LobbyPageManager.CurPage.ShowUIAuto(labelButtonInfo, VSAccountStatePanel.State.Default, false);
		// Init runs before the panel is returned, so the buttons and the hide handler are set when
		// the caller receives it.
		return VSLobbyMain.pageMDManager.Show("MessageBoxTalentTechTree").SetExitCallback(ModalDialogExitCode.Abort, LobbyPageManager.CurPage.OnSubWindowClose).Get<VSTalentTechPanel>()
			.Init();
	}

	public static void ShowSubWindowSwitchMask(Action<VSTalentTechPanel> onShow, Action onClose)
	{
		List<SPageLabelButtonInfo> labelButtonInfo = new List<SPageLabelButtonInfo>();
		labelButtonInfo.Add(new SPageLabelButtonInfo("Close", delegate
		{
			VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Abort);
			LobbyPageManager.CurPage.OnSubWindowClose();
		}, null));
		// Everything here is deferred to the callback passed to ShowUISubWindowMode, so onShow
		// receives the panel only once that callback runs.
		LobbyPageManager.CurPage.ShowUISubWindowMode(labelButtonInfo, VSAccountStatePanel.State.Default, showSideButtonPanel: false, delegate
		{
			LobbyPageManager.CurPage.ChangeSubWindow("TalentTech");
			VSTalentTechPanel sTechPanel = VSLobbyMain.pageMDManager.Show("MessageBoxTalentTechTree").SetExitCallback(ModalDialogExitCode.Abort, delegate
			{
				LobbyPageManager.CurPage.OnSubWindowClose(delegate
				{
					onClose?.Invoke();
				});
			}).Get<VSTalentTechPanel>()
				.Init();
			onShow?.Invoke(sTechPanel);
		});
	}

	public override void Show()
	{
		base.gameObject.SetActive(value: true);
		shown = true;
		DOTween.Kill(mainPanel.transform);
		mainPanel.transform.localPosition = Vector3.zero;
		// From() makes the panel slide in from x = -1080 to its centered position over 0.25 s,
		// independent of Time.timeScale.
		mainPanel.transform.DOLocalMoveX(-1080f, 0.25f).From().SetUpdate(isIndependentUpdate: true);
	}

	public override void Hide()
	{
		shown = false;
		DOTween.Kill(this);
		mainPanel.transform.localPosition = Vector3.zero;
		// Slides out to the right and deactivates the object only when the tween completes.
		mainPanel.transform.DOLocalMoveX(1080f, 0.25f).SetUpdate(isIndependentUpdate: true).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
		});
	}

	public void Awake()
	{
		buttonReset.AddListener(OnClickReset, OnCheckReset);
	}

	public void Update()
	{
		textTechPoint.text = VSWorldData.playerBase.totalTalentTechPoint.ToString();
		textTechPointLeft.text = VSWorldData.talentTech.techPointLeft.ToString();
		// Refreshes every child button each frame while the panel is active.
		_Set();
	}

	public VSTalentTechPanel Init()
	{
		_Set();
		OnHide(delegate
		{
			// Runs when the dialog hides: LazyPush, then the player's global values and source
			// list are recalculated before the slide-out.
			WorldData.talentTech.LazyPush();
			WorldData.player.CalcGlobal();
			WorldData.player.CalcSourceList();
			Hide();
		});
		return this;
	}

	private void _Set()
	{
		for (int i = 0; i < techNode.childCount; i++)
		{
			VSTalentTechItemButton techButton = techNode.GetChild(i).GetComponent<VSTalentTechItemButton>();
			if (techButton != null)
			{
				techButton.Show();
			}
		}
		textResetCost.text = ConfigPrice._.TalentTechResetCost.ToString(CibaAmount.Format.Short, " ", true, false, AmountStringFormat.PrefixInlineIcon);
		textTechPoint.text = VSWorldData.playerBase.totalTalentTechPoint.ToString();
		textTechPointLeft.text = VSWorldData.talentTech.techPointLeft.ToString();
	}

	public void OnClickReset(CibaButton button)
	{
		if (!OnCheckReset(button))
		{
			return;
		}
		// The confirmation dialog is shown only the first time. The flag is saved right away, even
		// if that dialog is cancelled, so later presses reset without asking.
		if (!VSProgressSetting.instance.talentTechResetMsgShown)
		{
			CibaModalDialogManager.ShowWindow_MessageBoxYesNo().ShowMsg("TalentTechResetMsg").ShowYes("TalentTechReset")
				.ShowNo("Cancel")
				.SetExitCallback(ModalDialogExitCode.Yes, delegate
				{
					_TechReset();
				});
			VSProgressSetting.instance.talentTechResetMsgShown = true;
			VSProgressSetting.Save();
		}
		else
		{
			_TechReset();
		}
		textResetCost.text = ConfigPrice._.TalentTechResetCost.ToString(CibaAmount.Format.Short, " ", true, false, AmountStringFormat.PrefixInlineIcon);
	}

	public bool OnCheckReset(CibaButton button)
	{
		string msg = string.Empty;
		// CheckBalance fills msg when the cost can't be paid, and the button receives it as its
		// error message.
		if (!ConfigPrice._.TalentTechResetCost.CheckBalance(ref msg))
		{
			button.errorMsg = msg;
			return false;
		}
		return true;
	}

	private void _TechReset()
	{
		DataAPI.TalentTech_Reset(ConfigPrice._.TalentTechResetCost);
		DOTween.Kill(mainMask);
		// Input is blocked for both halves of the animation and restored only after the mask has
		// grown back.
		mainMask.GetComponent<CanvasGroup>().interactable = false;
		float height = mainMask.rect.height;
		DOVirtual.Float(0f, 1f, 0.25f, delegate(float f)
		{
			// Raising offsetMin.y from 0 to the full height collapses the mask from the bottom
			// while fading it out. For example, at f = 0.5 the bottom edge is half the height up
			// and alpha is 0.5.
			mainMask.offsetMin = new Vector2(mainMask.offsetMin.x, f * height);
			mainMask.GetComponent<CanvasGroup>().alpha = 1f - f;
		}).SetUpdate(isIndependentUpdate: true).SetId(mainMask)
			.OnComplete(delegate
			{
				// Buttons are refreshed while the mask is fully hidden, and then the reverse tween
				// reveals them.
				_Set();
				DOVirtual.Float(1f, 0f, 0.25f, delegate(float f)
				{
					mainMask.offsetMin = new Vector2(mainMask.offsetMin.x, f * height);
					mainMask.GetComponent<CanvasGroup>().alpha = 1f - f;
				}).SetUpdate(isIndependentUpdate: true).SetId(mainMask)
					.OnComplete(delegate
					{
						mainMask.GetComponent<CanvasGroup>().interactable = true;
					});
			});
	}
}
