/*
 * Reveals a list of rewards inside a modal dialog one grid at a time, and lets a pointer press
 * close the dialog only after the reveal has finished. Show picks the single-reward panel when
 * there is exactly one reward and that panel is assigned, otherwise the multi panel, then starts
 * the matching coroutine. Both coroutines clear enableClose, wait on unscaled real time, pop each
 * grid in with a scale tween, and set enableClose again at the end.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using AlviTec;

public class MessageBoxRewardShow : MonoBehaviour, IPointerDownHandler
{
	public GameObject panelMulti;
	public GameObject panelSingle;

	RewardGridPanel[] rewardGrids;
	RewardGridPanel rewardGridSingle;

	/// <summary>
	/// Cleared at the start of each reveal coroutine and set after the last grid's delay;
	/// OnPointerDown ignores presses while it is false.
	/// </summary>
	bool enableClose;
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if(enableClose)
		{
			AlviTecSoundPlayer.Play(3);
			CibaModalDialogManager.ExitWindow(GetComponent<CibaModalDialog>(), ModalDialogExitCode.Ignore);
		}
	}

	public void Show(List<IReward> rewards)
	{
		// With one reward but no panelSingle assigned, the else branch shows it through the multi
		// panel.
		if (rewards.Count == 1 && panelSingle != null)
		{
			panelMulti.SetActive(false);
			panelSingle.SetActive(true);
			StartCoroutine(ShowSingle(rewards));
		}
		else
		{
			panelMulti.SetActive(true);
			if (panelSingle != null)
			{
				panelSingle.SetActive(false);
			}
			StartCoroutine(ShowMulti(rewards));
		}
	}

	IEnumerator ShowMulti(List<IReward> rewards)
	{
		if (rewardGrids == null)
		{
			rewardGrids = panelMulti.GetComponentsInChildren<RewardGridPanel>();
		}

		for (int i = 0; i < rewardGrids.Length; i++)
		{
			rewardGrids[i].gameObject.SetActive(false);
		}

		enableClose = false;

		yield return new WaitForSecondsRealtime(0.2f);

		// Rewards beyond the number of grid children are not shown; e.g. 5 rewards with 3 grids
		// shows only the first 3.
		for (int i = 0; i < rewards.Count; ++i)
		{
			if (i >= rewardGrids.Length)
			{
				break;
			}
			VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem, 1);

			rewardGrids[i].gameObject.SetActive(true);
			rewardGrids[i].Show(rewards[i]);
			// From() animates from scale 0.1 up to the current scale over 0.2 s, and
			// SetUpdate(true) keeps it running at time scale zero, matching the realtime waits.
			rewardGrids[i].transform.DOScale(0.1f, 0.2f).From().SetUpdate(true);
			yield return new WaitForSecondsRealtime(0.3f);
		}

		enableClose = true;
	}


	IEnumerator ShowSingle(List<IReward> rewards)
	{
		if (rewardGridSingle == null)
		{
			rewardGridSingle = panelSingle.GetComponentInChildren<RewardGridPanel>();
		}

		rewardGridSingle.gameObject.SetActive(false);

		enableClose = false;

		yield return new WaitForSecondsRealtime(0.2f);

		VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem, 1);

		rewardGridSingle.gameObject.SetActive(true);
		rewardGridSingle.Show(rewards[0]);
		rewardGridSingle.transform.DOScale(0.1f, 0.2f).From().SetUpdate(true);
		yield return new WaitForSecondsRealtime(0.3f);

		enableClose = true;
	}
}
