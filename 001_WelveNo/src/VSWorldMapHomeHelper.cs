/*
 * Pressing the home node plays the error sound and shows a localized description popup at the
 * press point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VSWorldMapHomeHelper : MonoBehaviour, IPointerDownHandler
{
	public void OnPointerDown(PointerEventData data) {
        VSAudioPlayer.PlayOneShot(VSAudio.UIError);
		CibaPopupFixWindow.ShowMsg(CibaLocalization.GetScene("HomeDescOnClick"), data.position);   
	}
}
