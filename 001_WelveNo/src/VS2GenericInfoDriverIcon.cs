/*
 * Fills one driver slot with an icon, a quality-colored name and level label, and a rich-text
 * description that a click shows in a popup above the slot. Init must run before a click, since
 * OnClick only reads the string Init builds, and the object needs a Button for the listener added
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;


// 组件使用方提供的设置
// 本体的主要工作就是显示图标、品质等，如果显示详细信息，那么会弹出气泡框
public class VS2GenericInfoDriverIcon : MonoBehaviour
{
    public Image imageIcon;
    public Image iconQuality;
    public Text textName;

    string infoStr;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }
    public void Init(DataDriver dataDriver, int slotId)
    {
        var info = InfoDriver.Get(dataDriver.name);
        // 设置图标
        imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/DriverIcon", info.icon);
        // A driver with no icon asset shows the shared "Unknown" icon.
        if (imageIcon.sprite == null)
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "Unknown");

        // dataDriver.quality indexes driverQualityColors, so it must be within that array's range.
        // The same color drives the name, the quality frame and the popup text.
        textName.color = Common.driverQualityColors[dataDriver.quality];
        textName.text = CibaLocalization.GetCore("Driver", info.name) + " " + CibaLocalization.Get("Level")
            + dataDriver.level;

        // 设置品质颜色
        iconQuality.color = Common.driverQualityColors[dataDriver.quality];

        var strColor = CibaColor.ColorToHexStr(Common.driverQualityColors[dataDriver.quality]);
        // The hex color wraps both the name line and the description, so the whole popup matches
        // the quality.
        infoStr = "<color=#" + strColor + ">" + CibaLocalization.GetCore("Driver", info.name) + "\n"
            + dataDriver.desc + "</color>";
    }
    public void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        Vector3[] v = new Vector3[4];
        (this.transform as RectTransform).GetWorldCorners(v);
        // GetWorldCorners fills corners clockwise from bottom-left, so v[1] and v[2] are the top
        // corners. Their midpoint raised by 40 places the popup just above the slot's top edge.
        CibaPopupHyperFixWidthWindow.ShowMsg(infoStr, (v[1] + v[2]) / 2 + new Vector3(0, 40, 0));
    }
}
