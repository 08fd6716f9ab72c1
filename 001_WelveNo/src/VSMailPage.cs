/*
 * Shows the player's mailbox in the lobby: VSMailPage opens MailMainPanel, which resets its
 * sub-page scroll positions and has MailListPanel reload. MailListPanel requests mail, waits for
 * the response, then adds one MailGridPanel per mail with a staggered pop-in and counts unopened
 * mail. Clicking a grid opens the detail dialog and marks the mail opened. After open, claim or
 * delete actions, LocalRefresh restyles the existing grids, moves finished mail to the bottom and
 * stores the pending count that HasNewMail reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using AlviTec;
using WelveNo;

public class MailGridPanel : MonoBehaviour
{
	public Image imageActive;
	public Image imageUnactive;
	public Image imageLight;

	public Color colorNoOpen;
	public Color colorOpen;

	public Image imageIcon;
	public Sprite spriteNoOpen;
	public Sprite spriteOpen;

	public GameObject stateNew;
	public GameObject stateClaimed;
	public GameObject stateNoClaim;

	public Text textTitle;
	public Text textSendTime;
	public Text textSender;
	public Text textDeleteDay;

	public GameObject goAttachment;
	public Image imageAttachchmentCliamState;

	[HideInInspector]
	public DataMail dataMail;
	MailListPanel listPanel;

	void Awake()
	{
		GetComponent<Button>().onClick.AddListener(OnClick);
	}
	
	public void Show(DataMail dataMail, MailListPanel listPanel)
	{
		this.dataMail = dataMail;
		this.listPanel = listPanel;

		textTitle.text = dataMail.title;

		textSendTime.text = dataMail.sendTime.ToString("yyyy/MM/dd");
		textSender.text = CibaLocalization.FormatUIType("Mail", "Sender") + dataMail.sender;
		// Countdown only for type 9 mail with a set expiration time; the int cast truncates, so
		// 1.9 days left shows 1 and anything under a day shows the today text.
		if (dataMail.type == 9 && !CibaDateTime.IsNoInitTime(dataMail.expirationTime) )
		{
			int deleteDay = (int)dataMail.expirationTime.Subtract(CibaNetworkTime.time).TotalDays;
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

		goAttachment.SetActive(dataMail.attachments.Count > 0);

		Refresh();
	}
	public void Refresh()
	{
		// A grid is active while unread or while it still has unclaimed attachments; opened mail
		// with claimed or no attachments uses the open sprite at half alpha.
		bool isActive = false;

		if(!dataMail.open)
		{
			isActive = true;
		}
		if(dataMail.attachments.Count > 0 && !dataMail.claim)
		{
			isActive = true;
		}

		imageActive.gameObject.SetActive(isActive);
		imageUnactive.gameObject.SetActive(!isActive);
		if(isActive)
		{
			imageIcon.sprite = spriteNoOpen;
			imageIcon.color = CibaColor.Alpha(imageIcon.color, 1);
			imageLight.color = colorNoOpen;
		}
		else
		{
			imageIcon.sprite = spriteOpen;
			imageIcon.color = CibaColor.Alpha(imageIcon.color, 0.5f);
			imageLight.color = colorOpen;
		}

		// New badge while unopened; once opened, the claimed or unclaimed badge shows only for
		// mail that has attachments.
		if(!dataMail.open)
		{
			stateNew.SetActive(true);
			stateNoClaim.SetActive(false);
			stateClaimed.SetActive(false);
		}
		else
		{
			stateNew.SetActive(false);
			if(dataMail.attachments.Count > 0)
			{
				stateClaimed.SetActive(dataMail.claim);
				stateNoClaim.SetActive(!dataMail.claim);
			}
			else
			{
				stateNoClaim.SetActive(false);
				stateClaimed.SetActive(false);
			}
		}

		// Attachment marker dims to quarter alpha once claimed; mail without attachments has
		// goAttachment hidden in Show, so it is left alone.
		if(dataMail.attachments.Count > 0)
		{
			if(dataMail.claim)
			{
				imageAttachchmentCliamState.color = CibaColor.Alpha(imageAttachchmentCliamState.color, 0.25f);
			}
			else
			{
				imageAttachchmentCliamState.color = CibaColor.Alpha(imageAttachchmentCliamState.color, 1);
			}
		}
	}
	void OnClick()
	{
		VSLobbyMain.pageMDManager.Show("MessageBoxMailInfo").Get<VSMsgBoxMailInfo>().Init(dataMail, listPanel);
		
		// The open request and list refresh run only on first view, so reopening a read mail sends
		// nothing.
		if(!dataMail.open)
		{
			DataAPI.Mail_Open(dataMail);
			listPanel.LocalRefresh (dataMail);
		}
	}
}

public class MailListPanel : MonoBehaviour
{
	public GameObject prefabMailGrid;
	public Transform nodeList;
	public GameObject goWaiting;
	public GameObject goTitleInfo;
	public Text textNewMailCount;
	public CibaNetButton buttonDeleteAll;
	public CibaNetButton buttonClaimAll;
	public ScrollRect scrollRect;

	void Awake()
	{
		buttonClaimAll.AddListener(OnClickClaimAll, OnCheckClaimAll, OnClickError);
		buttonDeleteAll.AddListener(OnClickDeleteAll, OnCheckDeleteAll, OnClickError);
	}

	/// <summary>
	/// Polls the request every frame until isRsp, then adds grids 0.15 s apart; this count covers
	/// unopened mail only, while LocalRefresh also counts unclaimed attachments.
	/// </summary>
	IEnumerator _Show()
	{
		buttonDeleteAll.gameObject.SetActive(false);
		buttonClaimAll.gameObject.SetActive(false);
		var request = VSWorldData.MailGet();
		goWaiting.SetActive(true);
		goTitleInfo.SetActive(false);
		while (!request.isRsp)
		{
			yield return null;
		}
		int newCount = 0;
		for (int i = 0; i < VSWorldData.mails.list.Count; ++i)
		{
			var g = Instantiate(prefabMailGrid);
			g.transform.SetParent(nodeList);
			// Each grid grows from zero to full scale over 0.125 s, and the scroll is pulled to
			// the bottom each time so the newest grid is in view.
			g.transform.localScale = Vector3.zero;
			g.transform.DOScale(1f, 0.125f).SetUpdate(true);
			scrollRect.DOVerticalNormalizedPos(0, 0.1f).SetUpdate(true);
			g.GetComponent<MailGridPanel>().Show(VSWorldData.mails.list[i], this);
			if (!g.GetComponent<MailGridPanel>().dataMail.open)
			{
				newCount++;
			}

			yield return new WaitForSecondsRealtime(0.15f);
		}
		goWaiting.SetActive(false);
		goTitleInfo.SetActive(true);

		textNewMailCount.text = CibaLocalization.FormatUIType("Mail", "NewMailCountTextFormat", newCount);
		buttonDeleteAll.gameObject.SetActive(true);
		buttonClaimAll.gameObject.SetActive(true);
		buttonClaimAll.UpdateState();
		buttonDeleteAll.UpdateState();
	}

	public void Show()
	{
		for (int i = nodeList.childCount - 1; i >= 0; i--)
		{
			Destroy(nodeList.GetChild(i).gameObject);
		}
		// Destroy takes effect at frame end, so detaching removes the old grids from nodeList at
		// once and the new list and LocalRefresh never see them.
		nodeList.DetachChildren();
		StartCoroutine(_Show());
	}

	public void LocalRefresh(DataMail target)
	{
		int newCount = 0;

		// Walking backwards lets SetAsLastSibling move the current grid without shifting the lower
		// indices still to visit.
		for (int i = nodeList.childCount - 1; i >= 0; i--)
		{
			MailGridPanel e = nodeList.GetChild(i).GetComponent<MailGridPanel>();
			if(e == null)
			{
				continue;
			}
			// Grids whose mail id is empty are destroyed instead of refreshed and are left out of
			// the count.
			if(e.dataMail.id == string.Empty)
			{
				Destroy(e.gameObject);
				continue;
			}
			e.Refresh();
			// Only the target mail moves to the end, once opened and with nothing left to claim;
			// with a null target, as after claim-all or delete-all, nothing moves.
			if (e.dataMail.open && e.dataMail == target)
			{
				if (e.dataMail.attachments.Count == 0 || e.dataMail.claim)
				{
					e.transform.SetAsLastSibling();
				}
			}
			// Pending means unread or holding unclaimed attachments; the total is stored in
			// heart.newMailCount, which HasNewMail reads.
			if (!e.dataMail.open || (e.dataMail.attachments.Count > 0 && !e.dataMail.claim))
			{
				newCount++;
			}
		}

		textNewMailCount.text = CibaLocalization.FormatUIType("Mail", "NewMailCountTextFormat", newCount);
		buttonClaimAll.UpdateState();
		buttonDeleteAll.UpdateState();
		VSWorldData.heart.newMailCount = newCount;
	}

	public bool OnCheckDeleteAll(CibaButton button)
	{
		if (!VSWorldData.mails.HasCanDelete())
		{
			button.errorMsg = CibaLocalization.GetScene("Msg", "NoSpecifiedMail");
			return false;
		}
		return true;
	}
	public void OnClickDeleteAll(CibaButton button)
	{
		if (VSWorldData.mails.HasCanDelete())
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIDriverUninstall, 1);
			DataAPI.Mail_DeleteAll();
			LocalRefresh(null);
		}
	}

	public bool OnCheckClaimAll(CibaButton button)
	{
		if (!VSWorldData.mails.HasCanClaim())
		{
			button.errorMsg = CibaLocalization.GetScene("Msg", "NoSpecifiedMail");
			return false;
		}
		return true;
	}
	public void OnClickClaimAll(CibaButton button)
	{
		if (VSWorldData.mails.HasCanClaim())
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem, 1);
			DataAPI.Mail_ClaimAll();
			LocalRefresh(null);
		}
	}

	void OnClickError(CibaButton button)
	{
		Vector2 popupPoint = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0, 1), 0);
		if(button.errorMsg!=null)
		{
			CibaPopupTextWindow.ShowMsg(button.errorMsg, popupPoint, 3);
		}
	}
}

public class MailMainPanel : CibaMultiPageFrame
{
	public MailListPanel commonList;

	public void Show()
	{
		// Each sub-page needs a ScrollRect; normalized (1, 1) puts a vertical list at its top.
		for (int i = 0; i < panelSub.Length; ++i)
		{
			panelSub[i].gameObject.GetComponent<ScrollRect>().normalizedPosition = new Vector2(1, 1);
		}
		commonList.Show();
	}

	protected override void OnToggleValueChange(bool b)
	{
		// Only the first active toggle is handled, due to the break; a real switch changes page,
		// resets its scroll to the top and plays a sound.
		foreach (Toggle target in toggleGroup.ActiveToggles())
		{
			for (int i = 0; i < toggle.Length; i++)
			{
				if (toggle[i] == target)
				{
					if (currentSelect != i)
					{
						panelSub[currentSelect].ChangeTo(panelSub[i]);
						panelSub[i].gameObject.GetComponent<ScrollRect>().normalizedPosition = new Vector2(1, 1);
						currentSelect = i;
						AlviTecSoundPlayer.Play(1);
					}
				}
			}
			break;
		}
	}
}
public class VSMailPage : LobbyPagePanel
{
	public MailMainPanel mainPanel;

	public override void Show(string subLabel, object data, bool newOpenOrGoBack)
	{
		base.Show(subLabel, data, newOpenOrGoBack);

		mainPanel.Show();
	}


	public static bool HasNewMail()
	{
		// True while the count last stored by LocalRefresh is above zero.
		return VSWorldData.heart.newMailCount > 0;
	}
}
