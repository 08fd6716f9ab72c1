/*
 * A description button. MC_Show caches the unit's localized description, and a click opens a
 * fixed-width popup placed relative to this button's rect.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class VS2GenericInfo_DescIcon : MonoBehaviour
{
    private string infoStr;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.BaseSkill)
        {
            // Base skills keep an empty string, which makes OnClick do nothing.
            infoStr = string.Empty;
        }
        else
        {
            infoStr = CibaLocalization.GetEmptyIfNull(CibaLocalization.iType.eUnitDesc, "UnitDesc", source.name);
        }
    }

    public void OnClick()
    {
        // With no text, a click plays no sound and opens nothing.
        if (infoStr != null && infoStr != string.Empty)
        {
            Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, new Vector2Int(0, 1), 50);
            VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1.0f);
            CibaPopupFixWidthWindow.ShowMsg(infoStr, pos);
        }
    }
}
