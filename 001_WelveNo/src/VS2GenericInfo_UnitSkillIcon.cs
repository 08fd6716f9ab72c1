/*
 * One clickable skill icon. Init loads the skill's sprite and builds its info text, and a click
 * shows that text in a fixed-width popup near the icon. Awake hooks the object's Button, so a
 * Button must be present.
 */
using UnityEngine;
using UnityEngine.UI;


public class VS2GenericInfo_UnitSkillIcon : MonoBehaviour
{
    public Image imageIcon;

    string skillInfoStr;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }
    public void Init(Unit unit, SkillInfo skillInfo)
    {
        // 设置图标
        imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/SkillIcon", skillInfo.name);
        // A skill with no sprite asset shows the shared "Unknown" icon.
        if (imageIcon.sprite == null)
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "Unknown");

        // 设置技能信息
        string text = CibaLocalization.GetEmptyIfNull(CibaLocalization.Core, "Skill", skillInfo.name);
        // When no localized name exists for the skill, the popup shows the generic unknown name
        // and description instead of the text from ToInfoText.
        if (string.IsNullOrEmpty(text))
        {
            skillInfoStr = AttributeValueFmt.Highlight3(CibaLocalization.GetCore("Skill", "Unknown")) + "\n" + CibaLocalization.GetCore("SkillDesc", "Unknown");
        }
        else
        {
            skillInfoStr = skillInfo.ToInfoText(true, false, false, true);
        }
    }
    public void OnClick()
    {
        Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(this.transform as RectTransform, new Vector2Int(0, 1), 50);
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        CibaPopupFixWidthWindow.ShowMsg(skillInfoStr, point);
    }
}
