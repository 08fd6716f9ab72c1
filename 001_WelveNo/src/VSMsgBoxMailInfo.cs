/*
 * Modal dialog that shows one mail's full content and attachments, with claim and delete actions.
 * Init fills the texts, starts a typing effect on the body and calls _SetState, which shows one
 * action button: claim while attachments are unclaimed, delete otherwise. Both actions send their
 * request and then call LocalRefresh on the owning list so its grids and counts follow. Delete
 * also closes the dialog, while claim stays open and swaps buttons.
 */
using UnityEngine;
using DG.Tweening;
using AlviTec;
using WelveNo;
using UnityEngine.UI;

public class VSMsgBoxMailInfo : CibaModalDialog
{
	public GameObject mainPanel;
	public CanvasGroup canvasGroup;
	public Text textTitle;
	public Text textText;
	public Text textSendTime;
	public Text textSender;
	public Text textDeleteDay;

	public GameObject attachmentLabelClaimed;
	public GameObject attachmentLabel;
	public RewardGridListPanel_State attachmensList;
	public CibaNetButton buttonClaim;
	public CibaNetButton buttonDelete;

	DataMail dataMail;
	MailListPanel listPanel;

	void Awake()
	{
		buttonDelete.AddListener(OnClickDelete);
		buttonClaim.AddListener(OnClickClaim);
	}

	public override void Show()
	{
		gameObject.SetActive(true);
		shown = true;

		// Kills tweens tagged with this dialog first, so a running hide fade cannot finish and
		// deactivate the object after it is shown again.
		DOTween.Kill(this);

		canvasGroup.alpha = 0;
		canvasGroup.DOFade(1, 0.2f).SetUpdate(true).SetId(this);
	}

	public override void Hide()
	{
		shown = false;
		DOTween.Kill(this);
		// The object is deactivated only when the 0.1 s fade-out completes.
		canvasGroup.DOFade(0, 0.1f).SetUpdate(true).SetId(this).OnComplete(() => {gameObject.SetActive(false);});
	}

	public void Init(DataMail dataMail, MailListPanel listPanel)
	{
		this.dataMail = dataMail;
		this.listPanel = listPanel;

		textTitle.text = dataMail.title;
		textText.text = dataMail.text;
		textText.GetComponent<TextKeyboardEffect>().Show(0, 0.03f);
		textSendTime.text = CibaLocalization.FormatUIType("Mail", "SendDate") + dataMail.sendTime.ToString("yyyy/MM/dd");
		textSender.text = CibaLocalization.FormatUIType("Mail", "Sender") + dataMail.sender;
		if (dataMail.type == 9 && !CibaDateTime.IsNoInitTime(dataMail.expirationTime) )
		{
			// Days is the whole-day part of the span, so 0 means less than a full day remains and
			// the today text is shown.
			int deleteDay = dataMail.expirationTime.Subtract(CibaNetworkTime.time).Days;
			if (deleteDay == 0)
			{
				textDeleteDay.text = CibaLocalization.FormatUIType("Mail", "DeleteDay_Today");
			}
			else
			{
				textDeleteDay.text = CibaLocalization.FormatUIType("Mail", "DeleteDay_TextFormat", deleteDay);
			}
		}
		else
		{
			textDeleteDay.text = string.Empty;
		}
		
		_SetState();
	}
	
	void _SetState()
	{
		attachmensList.Show(dataMail.attachments, !dataMail.claim);

		// With attachments, the labels and buttons follow the claim flag; without any, both labels
		// hide and only delete is offered.
		if(dataMail.attachments.Count > 0)
		{
			attachmentLabelClaimed.SetActive(dataMail.claim);
			attachmentLabel.SetActive(!dataMail.claim);
			if (dataMail.claim)
			{
				buttonDelete.gameObject.SetActive(true);
				buttonClaim.gameObject.SetActive(false);
			}
			else
			{
				buttonDelete.gameObject.SetActive(false);
				buttonClaim.gameObject.SetActive(true);
			}
		}
		else
		{
			attachmentLabelClaimed.SetActive(false);
			attachmentLabel.SetActive(false);
			buttonDelete.gameObject.SetActive(true);
			buttonClaim.gameObject.SetActive(false);
		}
	}

	void OnClickDelete(CibaButton button)
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIDriverUninstall, 1);
		DataAPI.Mail_Delete(dataMail);
		listPanel.LocalRefresh(dataMail);
		manager.Exit(this, ModalDialogExitCode.Ignore);
	}
	void OnClickClaim(CibaButton button)
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem, 1);
		DataAPI.Mail_Claim(dataMail);
		listPanel.LocalRefresh(dataMail);
		// _SetState reads dataMail.claim again, so once the claim flag is set the claim button
		// gives way to delete.
		_SetState();
	}
}
