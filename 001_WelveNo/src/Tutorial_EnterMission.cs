/*
 * A tap, meaning a release within 12 pixels of the press, opens the battle tutorial sub-window and
 * plays the enter-chapter sound. OK tells the current lobby page its sub-window closed. Start sets
 * a random mission level from the player base level.
 */
using UnityEngine;

public class Tutorial_EnterMission : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler {

	private bool clickStart;
	private float clickTimer;

	#region IPointerDownHandler, IPointerUpHandler 实现

	public void OnPointerUp (UnityEngine.EventSystems.PointerEventData data)
	{
		if (clickTimer > 0.5f) return;
		// 144 is 12 squared, so the drag distance is compared without a square root.
		if ((data.position - data.pressPosition).sqrMagnitude > 144) return;

		ShowMsgBox ();
		VSAudioPlayer.PlayOneShot (VSAudio.UIButtonEnterChapter, 1);
	}
	
	public void OnPointerDown (UnityEngine.EventSystems.PointerEventData data)
	{
		clickStart = true;
		clickTimer = 0f;
	}
	#endregion

	// Use this for initialization
	void Start () {

		VSMissionDefine.missionData.SetRandomLevel (WorldData.playerBase.level, 1);
	}

	static void OnExit (CibaModalDialog md)
	{
		LobbyPageManager.CurPage.OnSubWindowClose ();
	}

	public static void ShowMsgBox ()
	{
		var mb = VSMsgBoxBattleTutorialInfo.ShowSubWindow ();
		mb.SetExitCallback (ModalDialogExitCode.OK, OnExit);
	}
}
