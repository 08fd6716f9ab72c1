/*
 * Closes its dialog when a touch begins anywhere outside this object's UI. Update polls for
 * touches, and a hit on any UI under this transform counts as inside. A sound is chosen from the
 * dialog's audioDict or from a per-code default. The exit then goes to the dialog, else to the
 * nearest manager above, else to the global one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;

public class CibaModalDialogAutoExit : MonoBehaviour {

	public ModalDialogExitCode defaultExitCode = ModalDialogExitCode.Close;

	public CibaModalDialog modalDialog;

	private bool enableClose = false;

	void Start () {
		
		if (modalDialog == null) {
			modalDialog = GetComponent<CibaModalDialog> ();
		}
		if (modalDialog == null) {
			modalDialog = gameObject.GetComponentInParent<CibaModalDialog> ();
		}
	}


	private bool _IsPointerTouchButNotOnButton()
	{
		Vector2 pos = new Vector2();

		bool touched = false;


		// Only touch input is read, and only the first touch in its Began phase.
		if( Input.touches.Length > 0 )
		{
			
			for( int i = 0 ; i < Input.touches.Length ; i++)
			{
				if( Input.GetTouch( i ).phase == TouchPhase.Began) {
					
					pos = Input.GetTouch (i).position;
					touched = true;					
					break;
				}
			}


		}

		if (!touched)
			return false;


		PointerEventData ped = new PointerEventData(EventSystem.current);
		ped.position = pos; //視界座標。Viewport座標とかは不可。

		bool buttonHit = false;

		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(ped, results); //ヒットしたUIを返す。

		foreach(RaycastResult result in results) //ヒットしたものを使って処理
		{
			// IsChildOf is also true for this transform itself.
			if (result.gameObject.transform.IsChildOf(this.transform))
			{
				buttonHit = true;
			}
		}

		return !buttonHit;
	}



	void Update () {
		
		if (enableClose) {
			if (_IsPointerTouchButNotOnButton () && (modalDialog == null || modalDialog.shown)) {
				Exit ();
			}
		}
	}


	void OnEnable()
	{
		// Closing stays off until 0.05 s after each enable, so a touch beginning in that window is
		// ignored. SetUpdate(true) uses unscaled time, so the delay still runs when the manager
		// sets timeScale to 0. Killing by id first drops a call left pending from an earlier
		// enable.
		enableClose = false;

		DOTween.Kill (this, false);

		DOVirtual.DelayedCall(0.05f, 
			() => {
				enableClose = true;
			}).SetUpdate(true).SetId(this);
	}


	void PlaySound()
	{
		// A sound set with SetExitAudio for defaultExitCode takes precedence over the per-code
		// default.
		if( this.modalDialog != null && this.modalDialog.audioDict != null && this.modalDialog.audioDict.ContainsKey(defaultExitCode) )
		{
			AlviTecSoundPlayer.Play(this.modalDialog.audioDict[defaultExitCode]);
		}
		else
		{
			switch(defaultExitCode)
			{
				case ModalDialogExitCode.Close:
					AlviTecSoundPlayer.Play(AlviTecSoundPlayer.SE_TYPE.CLOSE);
					break;
				case ModalDialogExitCode.Yes:
					AlviTecSoundPlayer.Play(AlviTecSoundPlayer.SE_TYPE.YES);
					break;
				case ModalDialogExitCode.No:
					AlviTecSoundPlayer.Play(AlviTecSoundPlayer.SE_TYPE.NO);
					break;
				default:
					AlviTecSoundPlayer.Play(AlviTecSoundPlayer.SE_TYPE.OK);
					break;
			}
		}
	}


	public void Exit()
	{
		this.PlaySound();

		if (modalDialog != null) {
			modalDialog.ExitEx(defaultExitCode);
		} else {
			var mdm = gameObject.GetComponentInParent<CibaModalDialogManager>();
            if (mdm == null) {
    			CibaModalDialogManager.ExitWindow (defaultExitCode);
            } else {
                mdm.Exit(defaultExitCode);
            }
		}
	}
}
