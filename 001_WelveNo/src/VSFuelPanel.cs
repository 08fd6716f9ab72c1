/*
 * Shows fuel as current/max and, while fuel is below max, a localized recovery countdown; a fill
 * image shows recovery progress, and clicking opens the fuel description popup. After login, every
 * value is read again from VSWorldData each frame, with no easing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VSFuelPanel : MonoBehaviour
{
    public Text textFuel;
    public Text textFuelRecover;
    public Image imageFuelRecoverProcess;

    Button infoButton;

    private void Awake()
    {
        infoButton = gameObject.AddComponent<Button>();
        infoButton.onClick.AddListener(OnClickInfoButton);
    }

    private void Update()
    {
        if (!GameClient.isLoginOK) return;

        textFuel.text = VSWorldData.playerInfo.fuel + "/" + VSWorldData.playerInfo.maxFuel;

        // At or above max the countdown text is cleared, but the fill image is still updated
        // below.
        if (VSWorldData.playerInfo.fuel >= VSWorldData.playerInfo.maxFuel)
        {
            textFuelRecover.text = string.Empty;
        }
        else
        {
            textFuelRecover.text = CibaLocalization.FormatUI("FuelRecover", VSWorldData.playerInfo.GetFuelAddLeftTime());
        }

        imageFuelRecoverProcess.fillAmount = VSWorldData.playerInfo.GetFuelAddLeftRate();
    }

    private void OnClickInfoButton()
    {
        string desc = CibaLocalization.Get(CibaLocalization.Common, "DefaultDesc", "Fuel");

        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2Int(0, -2), 50f);

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        CibaPopupFixWidthWindow.ShowMsg(desc, point);
    }
}
