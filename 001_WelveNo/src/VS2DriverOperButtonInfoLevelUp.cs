/*
 * Level-up operation for a driver. OnCheck allows the button only below the base level and the
 * global level cap and when one level is affordable, and stores a localized error message on the
 * button when it fails. OnClick levels up by as many steps as are both allowed and affordable, up
 * to the count given to the constructor, in one request.
 */
using UnityEngine;
using AlviTec;
using WelveNo;

public class VS2DriverOperButtonInfoLevelUp : OperButtonInfo {

	private int maxLevelAdd;
	
	public VS2DriverOperButtonInfoLevelUp(int levelAdd, System.Action<CibaButton> onClick){

		maxLevelAdd = levelAdd;
		if (levelAdd > 1)
		{
			// A ten-level entry is named "LevelUp10", while any count up to one is named
			// "LevelUp".
			name = "LevelUp" + levelAdd;
		}
		else
		{
			name = "LevelUp";
		}
		
		this.onClick += OnClick;
		if(onClick != null)
		{
			this.onClick += onClick;
		}
		
		this.onCheck = OnCheck;
		
		audioClick = VSAudio.UILevelUp;
	}
	
	public void OnClick (CibaButton button)
	{
		
		if (!OnCheck (button))
			return;
		
		VS2DriverOperButton opButton = button as VS2DriverOperButton;
		VS2GenericSource source = opButton.data1 as VS2GenericSource;
		DataDriver driver = opButton.data2 as DataDriver;

		DataGenericUnitEx dataUnit = WorldData.units.Get(source.name);

		int realLevelAdd = maxLevelAdd;

		int maxLimit = Mathf.Min (ConfigCommon.instance.GenericUnitMaxLevel.value, WorldData.playerBase.level);

		// Caps the step count at the lower of the global max and the base level: level 25 with ten
		// steps and a cap of 30 gives 5.
		if(driver.level + maxLevelAdd > maxLimit)
		{
			realLevelAdd = maxLimit - driver.level;
		}
		if (realLevelAdd <= 0)
			return;

		int i = 0;
		
		float levelCostFactor = source.research.levelCostFactor;
		
		AmountChangeList levelUpCostTotal = ConfigDriver.instance.LevelUpCost.GetAmount0().BindType(source.name);
		
		AmountChangeList levelUpCost = ConfigDriver.instance.LevelUpCost.GetAmount0().BindType(source.name);

		int desLevel;
		AmountChangeList levelUpCostDes;
		// Adds one level's cost per step to a running sum and stops at the first sum that cannot
		// be afforded. For example, costs 100, 120 and 140 against a balance of 250 give i = 2 and
		// a total of 220, because the break comes before the copy.
		for (; i < realLevelAdd; i++)
		{
			desLevel = driver.level + i;
			levelUpCostDes =  ConfigDriver.instance.LevelUpCost.FastGet(desLevel, driver.quality)
				.BindType(source.name)
					.Multiply(levelCostFactor);

			levelUpCost.Add(levelUpCostDes);
			if(! levelUpCost.CheckBalance())
			{
				break;
			}
			
			levelUpCostTotal.CopyAmountFrom(levelUpCost);
		}

		if(i <= 0 || levelUpCostTotal == null)
			return;

		//Temp for net request busy
		if(!CibaANRequestManager.instance.isReady)return;
		
		CibaRequest request = DataAPI.GenericUnits_DriverLevelUp (source.name, driver, i, levelUpCostTotal);
		
		if (request == null) {
			return;
		}
		
		opButton.ANRequestMode(0.2f);
	}
	
	public  static bool OnCheck (CibaButton button)
	{
		VS2DriverOperButton opButton = button as VS2DriverOperButton;
		VS2GenericSource source = opButton.data1 as VS2GenericSource;
		DataDriver driver = opButton.data2 as DataDriver;
		
		DataGenericUnitEx dataUnit = WorldData.units.Get(source.name);
		
		if (driver.level >= WorldData.playerBase.level) {
			opButton.errorMsg = CibaLocalization.GetScene("Msg","BaseLevelLimit");
			return false;
		}
		if (driver.level >= ConfigCommon.instance.GenericUnitMaxLevel) {
			opButton.errorMsg = CibaLocalization.GetScene("Msg","MaxLevelLimit");
			return false;
		}
		float levelCostFactor = source.research.levelCostFactor;
		
		AmountChangeList levelUpCost = ConfigDriver.instance.LevelUpCost.Get(driver.level, driver.quality)
			.BindType(source.name)
			.Multiply(levelCostFactor);
		
		string errorStr = string.Empty;
		if(! levelUpCost.CheckBalance(ref errorStr))
		{
			opButton.errorMsg = errorStr;
			return false;
		}
		return true;
	}
	
}
