/*
 * Shows the player's count of the item named by itemName. Start waits for login, sets up the
 * counting number and the abbreviated text, and adds a Button so a click shows the item's
 * localized description. Once logged in, Update moves the shown number toward the count in
 * WorldData.items each frame, rounds it, and rewrites the text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class VSPlayerItemPanel : MonoBehaviour
{
    public UnityEngine.UI.Text textValue;
    public Button infoButton;

    public string itemName = "FastFightToken";

    private CibaGradientNumber _gn = new CibaGradientNumber(0, 100, 0.2f);
    private CibaAmount _amount = new CibaAmount(0);

    IEnumerator Start()
    {
        // WorldData.items is read only after login succeeds, and Update returns early until then
        // as well.
        yield return new WaitUntil(()=> GameClient.isLoginOK);
        _gn.Init(WorldData.items[itemName]);
        _amount.amount = WorldData.items[itemName];
        _amount.Abbreviate();
        textValue.text = _amount.ToString();

        // A Button is added at runtime and stored in infoButton, so the info click is available
        // only after login.
        infoButton = gameObject.AddComponent<Button>();
        infoButton.onClick.AddListener(OnClickInfoButton);
    }

    void Update()
    {
        if(GameClient.isLoginOK == false)
        {
            return;
        }
        _gn.Set(WorldData.items[itemName]);
        _amount.amount = Mathf.RoundToInt(_gn.Get());
        textValue.text = _amount.ToString();
        _gn.Update(Time.unscaledDeltaTime);

    }

    void OnClickInfoButton()
    {
        string msg = CibaLocalization.Get(CibaLocalization.Common, "PlayerItemDesc", itemName);
        // The popup is placed relative to this object's rect, with (0, -2) passed as the direction
        // argument.
        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2Int(0, -2), 50);
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        CibaPopupFixWidthWindow.ShowMsg(msg, point);
    }
}
