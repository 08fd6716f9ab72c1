/*
 * Shows the player's base in the attached generic info panel whenever the fleet UI switches to the
 * Base item type, and both level-up buttons call back to refresh the base slot so its display is
 * redrawn after a level-up.
 */
using UnityEngine;
using AlviTec;

public class VS2FleetBaseInfoPanel : MonoBehaviour
{
	public VS2FleetInUseSlot slotBase;
	
	public OperButtonInfo[] buttonInfo;
	
	void Awake()
	{
		VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;
		
		// Built once in Awake and handed to Show on each Base selection.
		buttonInfo = new OperButtonInfo[2];
		buttonInfo[0] = new VS2GenericOperButtonInfoLevelUp(10, OperButton_OnClickLevelUp_Post);
		buttonInfo[1] = new VS2GenericOperButtonInfoLevelUp(1, OperButton_OnClickLevelUp_Post);
	}
	
	void OnDestroy()
	{
		VS2FleetUIEvent.onItemTypeChange -= OnItemTypeChange;
	}
	
	
	public void OnItemTypeChange(GenericType type)
	{
		if (type == GenericType.Base)
		{
			GetComponent<VS2GenericInfoMainPanel>().Show(WorldData.player.sourceMainPlayerList.GetBase(), buttonInfo);
		}
	}
	

	void OperButton_OnClickLevelUp_Post(CibaButton button)
	{
		slotBase.Refresh();
	
	}
}
