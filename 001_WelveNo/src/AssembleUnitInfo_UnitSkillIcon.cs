/*
 * One skill icon button. Init loads the skill's sprite from "GUI/SkillIcon" by skill name and
 * caches the skill's info text. A click plays the click sound and shows that text in a fixed-width
 * popup placed relative to this button. A Button component must sit on the same object for Awake
 * to wire the click.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssembleUnitInfo_UnitSkillIcon : MonoBehaviour
{
    public Image imageIcon;
    string skillInfoStr;
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void Init(Unit unit, SkillInfo skillInfo)
    {
        imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/SkillIcon", skillInfo.name);
        skillInfoStr = skillInfo.ToInfoText();
    }

    public void OnClick()
    {
        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, new Vector2Int(0, 1), 50);
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        CibaPopupFixWidthWindow.ShowMsg(skillInfoStr, point);
    }
}
