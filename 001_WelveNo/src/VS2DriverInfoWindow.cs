/*
 * Popup that shows a driver's name, level and description in its quality colour, with the cost of
 * the next level-up and of uninstalling, and hosts that driver's operation buttons. Show stores
 * the driver and source before calling Refresh, because Refresh reads both.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2DriverInfoWindow : MonoBehaviour
{
	public Text textName;
	public Text textLevel;
	public Text textDesc;

	public Text textLevelUpCost;
	public Text textUninstallCost;
	
	public OperButtonList buttonList;
	
	[HideInInspector]public DataDriver driver;
	[HideInInspector]public VS2GenericSource source;

	void Awake()
	{
		textLevelUpCost.text = " ";
		textUninstallCost.text = " ";
	}

	public void Show(GameObject srcObject, VS2GenericSource source, DataDriver driver, int slotId, OperButtonInfo[] buttonInfos)
	{
		this.driver = driver;
		this.source = source;
		
		// This window is passed as the parent, and the source, driver and slot id follow in the
		// order the operation entries read back as data1, data2 and data3.
		buttonList.Show(gameObject,srcObject, buttonInfos, source, driver, slotId);

		Refresh();
	}

	public void MC_OperButtonClickRefresh()
	{
		Refresh();
	}

	public void Refresh()
	{

		InfoDriver info = driver.info;

		DataGenericUnitEx dataUnit = WorldData.units.Get(source.name);
		
		float levelCostFactor = source.research.levelCostFactor;

		// Cost for the driver's current level and quality, bound to the source's type and scaled
		// by its research factor.
		AmountChangeList levelUpCost = 
			ConfigDriver.instance.LevelUpCost.Get(driver.level, driver.quality)
				.BindType(source.name)
				.Multiply(levelCostFactor)
			;
		
		AmountChange uninstallCost = 
			ConfigDriver.instance.UninstallCost
				.BindType(source.name)
				.Multiply(levelCostFactor)
			;

		textName.text = CibaLocalization.GetCore("Driver", driver.name);
		textName.color = Common.driverQualityColors[driver.quality];
		textLevel.text = driver.level.ToString();
		textDesc.text = driver.desc;
		textDesc.color = Common.driverQualityColors[driver.quality];

		textLevelUpCost.text = CibaLocalization.GetUI("LevelUpCost") + " " 
			+ levelUpCost.ToString(CibaAmount.Format.Inline," ",true,false, AmountStringFormat.PrefixInlineIcon);
		textUninstallCost.text = CibaLocalization.GetUI("DriverUninstallCost") + " " + uninstallCost;

	}
}
