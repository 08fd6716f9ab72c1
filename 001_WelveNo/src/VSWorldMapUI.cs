/*
 * Holds the world map's panels. The hard-mode switch panel starts hidden, and ShowSwitchHardMode
 * activates it, first playing the hard-mode story dialog once when hard mode is set.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class VSWorldMapUI : MonoBehaviour {
	public GameObject panelMenu;
	public GameObject panelSwitchHardMode;
	public GameObject panelMask;
	public VSSettlementButton buttonSettlement;
	// Use this for initialization
	void Start () {
		panelSwitchHardMode.SetActive(false);
	}

	public void ShowSwitchHardMode() {
		if(VSSetting.isHard && !VSWorldData.dialogPlay.IsStoryPlayed("HardModeEnter")) {
			Dictionary<ModalDialogExitCode, ModalDialogExitCallback> callback = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
			callback.Add(ModalDialogExitCode.Accept, (m) => {
				VSAudioPlayer.UnpauseBGM();
			});
			
			// The story is marked as played before the dialog opens, so later calls skip it.
			// Background music is paused while the dialog shows and resumes when it is accepted.
			VSWorldData.dialogPlay.AddStoryPlay("HardModeEnter");
			var go = CibaModalDialogManager.ShowOld("MessageBoxStory", callback);
			go.GetComponent<VSMsgBoxStory>().Init("HardModeEnter");
			VSAudioPlayer.PauseBGM();
		}

		panelSwitchHardMode.SetActive(true);
	}
}
