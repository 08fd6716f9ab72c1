/*
 * Opens the ShopCruise lobby page when the icon is clicked, then plays the house click sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VSBaseCruiseShopIcon : MonoBehaviour, IPointerClickHandler
{

    public void OnPointerClick(PointerEventData eventData)
    {
        VSLobbyMain.instance.ui.pageManager.Show("ShopCruise", null, null);
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickHouse, 1f);
    }
}
