/*
 * Operation button used in the driver info popup. Show copies the parent window, the source object
 * and the three data values, loads the icon and the localized title for the entry's name, and
 * wires up the entry's click, check and audio.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;


public class VS2DriverOperButton : OperButton {
	public override void Show(GameObject parentWindow, GameObject srcObject, OperButtonInfo buttonInfo, object data1,object data2, object data3)
	{
		this.parentWindow = parentWindow;
		this.srcObject = srcObject;
		this.data1 = data1;
		this.data2 = data2;
		this.data3 = data3;
		if(imageIcon != null)
		{
			// A driver-specific icon is tried first, falling back to the general operation icon.
			imageIcon.sprite = CibaResourceLoad.LoadAsset<Sprite>("GUI/OperIcon/Driver/" + buttonInfo.name);
			
			if(imageIcon.sprite == null)
			{
				imageIcon.sprite = CibaResourceLoad.LoadAsset<Sprite>("GUI/OperIcon/" + buttonInfo.name);
			}
		}
		
		if(textTitle != null)
		{
			textTitle.text = CibaLocalization.GetUI("DriverOperButton",buttonInfo.name);
		}
		_onClick = buttonInfo.onClick;
		// Appended after the entry's own handlers, so the refresh runs after the operation.
		_onClick += OnClickPostRefresh;
		_onCheck = buttonInfo.onCheck;
		_onClickError = OnClickError;
		
		errorAudio = buttonInfo.audioError;
		clickAudio = buttonInfo.audioClick;
		UpdateState();
	}
	
	protected override void OnClickError(CibaButton button)
	{
		Vector2 popupPos = CibaPopupWindowHelper.GetPopupWorldPoint (transform as RectTransform, 
			new Vector2 (0f, 1f),
			0f);
		
		if (errorMsg != null) {
			CibaPopupTextWindow.ShowMsg(errorMsg, popupPos, 3f
			                     );
		}
	}

}
