/*
 * Shows the DriverSlotKey item count as a rolling, abbreviated number, and opens a localized
 * description popup when clicked. Unlike the money and bill panels, Start waits for login before
 * reading the item and adding the Button, and writes the text straight away.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VSDriverSlotKeyPanel : MonoBehaviour
{
    public Text textValue;

    Button infoButton;

    CibaGradientNumber _gn = new CibaGradientNumber(0, 100, 0.2f);
    CibaAmount _amount = new CibaAmount(0);

    IEnumerator Start()
    {
        yield return new WaitUntil(() => GameClient.isLoginOK);

        _gn.Init(WorldData.items["DriverSlotKey"]);
        _amount.amount = WorldData.items["DriverSlotKey"];
        _amount.Abbreviate();
        textValue.text = _amount.ToString();

        infoButton = gameObject.AddComponent<Button>();
        infoButton.onClick.AddListener(OnClickInfoButton);
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameClient.isLoginOK) return;
        // The count is read every frame, so any change to the item eases in over the following
        // frames.
        int newValue = WorldData.items["DriverSlotKey"];

        _gn.Set(newValue);
        _amount.amount = Mathf.RoundToInt(_gn.Get());
        textValue.text = _amount.ToString();

        _gn.Update(Time.unscaledDeltaTime);
    }


    private void OnClickInfoButton()
    {
        string desc = CibaLocalization.Get(CibaLocalization.Common, "DefaultDesc", "DriverSlotKey");

        // The popup is placed from this panel's rect with offset (0, -2) and 50, the same values
        // the money, bill and fuel panels pass.
        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2Int(0, -2), 50f);

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        CibaPopupFixWidthWindow.ShowMsg(desc, point);
    }
}
