/*
 * Draws one driver slot row. An empty slot shows the generic icon, a "not installed" label and the
 * first quality colour. A filled slot shows the driver's icon, localized name, level and
 * description, all tinted by the driver's quality.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单位的驾驶员列表展示Grid
/// </summary>
public class GenericUnitDriverListViewGrid : MonoBehaviour
{
    public Image imageIcon;
    public Image iconQuality;
    public Text textName;
    public Text textDesc;

    public void Init(DataGenericUnitEx unit, int slotId)
    {
        var driverData = unit.GetDriverSlotInstall(slotId);
        if (driverData == null)
        {
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "None");
            // Slot numbers are shown one-based: slotId 0 appears as slot 1.
            textName.text = string.Format("[{0}{1}] {2}", CibaLocalization.Get("DriverSlot"), slotId + 1, CibaLocalization.Get("DriverNoInstall"));
            textDesc.text = string.Empty;

            textName.color = Common.driverQualityColors[0];
            textDesc.color = Common.driverQualityColors[0];
            iconQuality.color = Common.driverQualityColors[0];
        }
        else
        {
            var driverInfo = InfoDriver.Get(driverData.name);
            imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/DriverIcon", driverInfo.icon);
            // A driver without a matching icon asset falls back to the same generic icon used for
            // empty slots.
            if (imageIcon.sprite == null)
                imageIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "None");
            // driverData.quality indexes driverQualityColors directly, so it must stay within that
            // array's range.
            textName.color = Common.driverQualityColors[driverData.quality];

            textName.text = string.Format("[{0}{1}] {2} {3}{4}",
                CibaLocalization.Get("DriverSlot"),
                slotId + 1,
                CibaLocalization.GetCore("Driver", driverInfo.name),
                CibaLocalization.Get("Level"),
                driverData.level
            );
            
            iconQuality.color = Common.driverQualityColors[driverData.quality];
            textDesc.text = driverData.desc;
            textDesc.color = Common.driverQualityColors[driverData.quality];
        }
    }
}
