/*
 * A side menu that slides in from the left with account, mail and sound buttons, a badge for new
 * mail and a highlight that mirrors the sound setting.
 */
using WelveNo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSMsgBoxMore : CibaModalDialog
{
	public GameObject mainPanel;
	public ToDoTipsPoint todoTipMail;
	public Image highlight;

	public VSMsgBoxMore()
	{
	}

	public override void Show()
	{
		this.gameObject.SetActive(true);
		shown = true;

		// Restores normal game speed whenever the menu opens.
		Time.timeScale = 1.0f;

		DOTween.Kill(this);
		mainPanel.transform.localPosition = Vector3.zero;
		// SetId(this) ties the tween to DOTween.Kill(this), so opening and closing cancel each
		// other's slides.
		mainPanel.transform.DOLocalMoveX(-1080.0f, 0.25f).From().SetUpdate(true).SetId(this);

		todoTipMail.Show(() =>
		{
			if(VSWorldData.HasNewMail() == false)
				return ToDoTipsType.None;
			return ToDoTipsType.Normal;
		});

		highlight.enabled = VSOption.soundEnable;
	}

	public override void Hide()
	{
		shown = false;

		DOTween.Kill(this);
		mainPanel.transform.localPosition = Vector3.zero;
		mainPanel.transform.DOLocalMoveX(1080.0f, 0.25f).SetUpdate(true).OnComplete(() =>
		{
			this.gameObject.SetActive(false);
		}).SetId(this);
	}

	/// <summary>
	/// Closes this menu first, then opens user info for a registered user or the registration
	/// dialog otherwise.
	/// </summary>
	public void OnClickAccount()
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

		CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.Cancel);

		if(GameClient.dataUser.isRegister)
			CibaModalDialogManager.ShowWindow("MessageBoxUserInfo");
		else
			CibaModalDialogManager.ShowWindow("MessageBoxUserRegister").Get<VSMsgBoxRegister>().Init(false);
	}

	public void OnClickMail()
	{
		CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.Cancel);
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

		VSLobbyMain.instance.ui.pageManager.Show("Mail");
	}

	public void OnClickSound()
	{
		if(VSOption.soundEnable == true)
		{
			VSAudioPlayer.EnableSound(false);
		}
		else
		{
			VSAudioPlayer.EnableSound(true);
		}

		// Reads the setting back after toggling so the highlight matches it.
		highlight.enabled = VSOption.soundEnable;

		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
	}
}
