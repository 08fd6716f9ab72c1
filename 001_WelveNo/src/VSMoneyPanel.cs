/*
 * Shows the account money as a rolling, abbreviated number, and opens a localized description
 * popup when clicked. Start seeds the easer from the current money and adds a Button at runtime.
 * After login, Update retargets the easer each frame and advances it with unscaled time, so
 * changes roll in instead of jumping.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class VSMoneyPanel : MonoBehaviour
{

    public Text textMoney;

    Button infoButton;

    CibaGradientNumber _gn = new CibaGradientNumber(0, 1000, 0.2f);
    CibaAmount _amount = new CibaAmount(0);

    void Start()
    {
        _gn.Init(WorldData.account.money);
        _amount.amount = WorldData.account.money;
        _amount.Abbreviate();

        infoButton = gameObject.AddComponent<Button>();
        infoButton.onClick.AddListener(OnClickInfoButton);
    }

    void Update()
    {
        if (!GameClient.isLoginOK) return;

        int newMoney = WorldData.account.money;

        _gn.Set(newMoney);
        _amount.amount = Mathf.RoundToInt(_gn.Get());
        textMoney.text = _amount.ToString();

        _gn.Update(Time.unscaledDeltaTime);
    }

    private void OnClickInfoButton()
    {
        // Money is described from the AccountDesc group, like the bill panel.
        string desc = CibaLocalization.Get(CibaLocalization.Common, "AccountDesc", "Money");

        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2Int(0, -2), 50f);

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        CibaPopupFixWidthWindow.ShowMsg(desc, point);
    }
}
