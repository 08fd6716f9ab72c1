/*
 * Makes a Button close the topmost dialog with its exit code mb. A click plays a sound, then calls
 * the static ExitWindow, which acts on the global manager's top dialog whichever dialog holds this
 * button.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CibaModalDialogButton : MonoBehaviour {
	public ModalDialogExitCode mb = ModalDialogExitCode.Close;

	public string audioName = string.Empty;

	public AudioClip clipAudio = null;


	private CibaModalDialog dialog;


	void Awake()
	{
		GetComponent<Button> ().onClick.AddListener (OnClicked);
	}

	void Start () {
		
		if (dialog == null) {
			dialog = gameObject.GetComponentInParent<CibaModalDialog> ();
		}
	}

	void PlaySound()
	{
		// Sound order: the dialog's audioDict entry for mb, then audioName, then clipAudio, then a
		// default by code. The dialog field is still null before Start runs.
		if( this.dialog != null && this.dialog.audioDict != null && this.dialog.audioDict.ContainsKey(mb) )
		{
			AlviTecSoundPlayer.Play(this.dialog.audioDict[mb]);
		}
		else
		{
			if (this.audioName != string.Empty) {
				AlviTecSoundPlayer.Play(this.audioName);
			} else if(this.clipAudio != null)
			{
				AlviTecSoundPlayer.Play(this.clipAudio);
			}
			else
			{
				switch(mb)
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
	}

	void OnClicked()
	{
		PlaySound ();
		CibaModalDialogManager.ExitWindow (mb);
	}
}
