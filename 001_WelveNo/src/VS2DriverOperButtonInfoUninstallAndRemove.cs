/*
 * Uninstall operation for an installed driver. OnCheck requires the uninstall cost to be
 * affordable. OnClick closes the info popup, asks for confirmation, and sends the
 * uninstall-and-remove request for that slot only on Yes.
 */
using UnityEngine;
using AlviTec;
using WelveNo;

public class VS2DriverOperButtonInfoUninstallAndRemove : OperButtonInfo {
	
	private int maxLevelAdd;
	
	public VS2DriverOperButtonInfoUninstallAndRemove(){
		
		name = "Uninstall";
		
		// Assigned rather than appended, so this handler is the entry's only click action.
		onClick = OnClick;
		
		this.onCheck = OnCheck;
		
		audioClick = VSAudio.UIButtonClick;

	}
	
	public void OnClick (CibaButton button)
	{
		
		if (!OnCheck (button))
			return;
		
		VS2DriverOperButton operButton = button as VS2DriverOperButton;
		VS2GenericSource source = operButton.data1 as VS2GenericSource;
		DataDriver driver = operButton.data2 as DataDriver;
		// data3 holds the slot id. The drag button passes -1 for slots that are not install slots,
		// which is rejected below.
		int slotId = (int)operButton.data3;

		DataGenericUnitEx dataUnit = WorldData.units.Get(source.name);

		if (slotId < 0)
		{
			Debug.LogError("VS2DriverOperButtonInfoUninstallAndRemove: a invalid slotId(<0) is passed ");
			return;
		}
		
		//Temp for net request busy
		if(!CibaANRequestManager.instance.isReady)return;
		
		CibaModalDialogManager.ExitWindow("PopupDriverInfoWindow",ModalDialogExitCode.Cancel);
		CibaModalDialogManager.ShowWindow_MessageBoxYesNo ()
			.ShowMsg ("DriverRemoveMsg")
			.ShowYes ("DriverRemoveConfirm")
			.ShowNo ("Cancel")
			.SetExitAudio(ModalDialogExitCode.Yes,VSAudio.UIDriverUninstall)
			.SetExitCallback(ModalDialogExitCode.Yes,
			                 delegate(CibaModalDialog md) {
			CibaRequest request = DataAPI.GenericUnits_DriverUninstallAndRemove (source.name,slotId, driver,
			                                              ConfigDriver.instance.UninstallCost
			                                              .BindType(source.name)
			                                              );
			if (request == null) {
				return;
			}
			operButton.ANRequestMode(0.2f);


			// Runs only when DataAPI returned a request; a null result leaves the button and
			// window as they are.
			operButton.RefreshWindowAndSource();
		});
	}
	
	
	public  static bool OnCheck (CibaButton button)
	{
		VS2DriverOperButton opButton = button as VS2DriverOperButton;
		VS2GenericSource source = opButton.data1 as VS2GenericSource;
		DataDriver driver = opButton.data2 as DataDriver;
		
		DataGenericUnitEx dataUnit = WorldData.units.Get(source.name);
		
		string errorStr = string.Empty;
		
		// Only the uninstall cost, bound to the source's type, is checked.
		if(! ConfigDriver.instance.UninstallCost.
		   BindType(source.name).CheckBalance(ref errorStr))
		{
			opButton.errorMsg = errorStr;
			return false;
		}
		return true;
	}
}
