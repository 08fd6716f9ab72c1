/*
 * Info button that stores a unit's localized description in MC_Show and, on click, plays the click
 * sound and shows that text in a fixed-width popup placed relative to this button's rect.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class AssembleUnitInfo_Info : MonoBehaviour
{
    private string infoStr;

    void Awake()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    public void MC_Show(AssembleUnit unit)
    {
        // The unit must be a CustomUnit, otherwise the cast throws InvalidCastException.
        CustomUnit u = (CustomUnit)unit;
        this.infoStr = CibaLocalization.GetCore("UnitDesc", u.name);
    }

    public void OnClick()
    {
        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2Int(0, 1), 50);
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        CibaPopupFixWidthWindow.ShowMsg(infoStr, point);
    }

}
