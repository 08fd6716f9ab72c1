/*
 * Spends FuelBox items to refill fuel, using only as many as needed to reach maxFuel and never
 * more than are held; e.g. max 100, fuel 70 and 50 held uses 30. UseCheck blocks use when fuel is
 * already at or above the maximum.
 */
using UnityEngine;
using AlviTec;
using WelveNo;

public class PlayerItemUse_FuelBox : IPlayerItemUse
{
	public void Use(CibaNetButton button)
	{
		int value = WorldData.playerInfo.maxFuel - WorldData.playerInfo.fuel;
		int hasCount = WorldData.items["FuelBox"];
		if(value > hasCount) value = hasCount;

		PlayerItemChange itemChange = new PlayerItemChange("FuelBox", value);
		var request = DataAPI.PlayerInfo_FuelAdd(value, itemChange);
		button.RTRequestMode(request);

		FullScreenBlockController.ShowCommonRspWaitingScreen(request, false);
	}
	
	public bool UseCheck(CibaNetButton button)
	{
		if(WorldData.playerInfo.fuel >= WorldData.playerInfo.maxFuel)
		{
			button.errorMsg = CibaLocalization.FormatSceneType("Msg", "MaxLimitFuel");
			return false;
		}
		return true;
	}
}
