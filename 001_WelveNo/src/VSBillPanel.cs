/*
 * Shows the account bill as a rolling, abbreviated number, and opens a localized description popup
 * when the panel is clicked. Start seeds the easer and adds a Button at runtime. Once logged in,
 * Update eases the display towards the latest bill using unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VSBillPanel : MonoBehaviour
{
    public Text textValue;

    Button infoButton;

    CibaGradientNumber _gn = new CibaGradientNumber(0, 1000, 0.2f);
    CibaAmount _amount = new CibaAmount(0);

    void Start()
    {
        _gn.Init(WorldData.account.bill);
        _amount.amount = WorldData.account.bill;
        _amount.Abbreviate();
        infoButton = gameObject.AddComponent<Button>();
        infoButton.onClick.AddListener(OnClickInfoButton);
    }

    void Update()
    {
        if (!GameClient.isLoginOK) return;
        int newValue = WorldData.account.bill;

        // Set retargets the easer, Get reads its current value and Update advances it, so the
        // shown number trails the real one.
        _gn.Set(newValue);
        _amount.amount = Mathf.RoundToInt(_gn.Get());
        textValue.text = _amount.ToString();

        _gn.Update(Time.unscaledDeltaTime);
    }

    private void OnClickInfoButton()
    {
        string desc = CibaLocalization.Get(CibaLocalization.Common, "AccountDesc", "Bill");

        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2Int(0, -2), 50f);

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        CibaPopupFixWidthWindow.ShowMsg(desc, point);
    }
}
