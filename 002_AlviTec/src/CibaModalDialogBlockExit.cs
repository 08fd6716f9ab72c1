/*
 * Closes its dialog when a pointer goes down on this object's own Image. Presses are ignored while
 * the dialog is not shown. It plays the exit sound and routes the exit like the touch-based
 * auto-exit: to the dialog, then to the nearest manager above, then to the global manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
public class CibaModalDialogBlockExit : MonoBehaviour, IPointerDownHandler  {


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






	void PlaySound()
	{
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


	/// <summary>
	/// Unlike the touch-based auto-exit, there is no delay after enabling.
	/// </summary>
	public void OnPointerDown(PointerEventData eventData)
	{
		if (this.modalDialog != null && !this.modalDialog.shown)
			return;


		// A hit on a child object is ignored; only a press on this object itself closes the
		// dialog.
		if (eventData.pointerCurrentRaycast.gameObject != this.gameObject) 
			return;



		PlaySound();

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
