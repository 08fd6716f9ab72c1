/*
 * Shows the driver installed in one slot and opens the driver info popup when clicked. A
 * VS2DriverSlot creates it and calls InitInstall, which stores the slot, the source and that
 * source's unit data. Refresh then reads the slot's driver from the unit data and hides the button
 * when none is installed. A click passes the source, driver, slot id and the three operation
 * entries built in Awake to the info window, whose buttons act on that driver.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class VS2DriverDragButton : MonoBehaviour , IPointerClickHandler
{
	public Image iconDriver;
	public Image iconQuality;
	public Text textLevel;
	
	Transform _uiRoot;
	
	Transform _orignParent;
	
	[HideInInspector]public VS2DriverSlot srcSlot;
	
	[HideInInspector]public bool inDragging = false;
	
	VS2GenericSource _source;
	
	DataGenericUnitEx _dataUnit;
	
	public OperButtonInfo[] buttonInfoInstalled;
	
	public void Awake()
	{
		// Operation entries offered in the info popup: level up by ten, level up by one, and
		// uninstall.
		buttonInfoInstalled = new OperButtonInfo[]{
			new VS2DriverOperButtonInfoLevelUp(10, null),
			new VS2DriverOperButtonInfoLevelUp(1, null),
			new VS2DriverOperButtonInfoUninstallAndRemove(),
		};
	}
	
	public void Start()
	{
		_uiRoot = VSLobbyUI.instance.rootUI;
	}
	
	public void InitInstall(VS2DriverSlot srcSlot, VS2GenericSource source) 
	{
		this.srcSlot = srcSlot;
		_source = source;
		_dataUnit = WorldData.units.Get (_source.name);

		Refresh();
	}
	
	public void InitNoInstall() 
	{
	}

	public void MC_OperButtonClickRefresh()
	{
		srcSlot.Refresh();
	}
	
	public void Refresh()
	{
		// Only install slots render a driver; for other slots the button's active state is left as
		// it is.
		if(srcSlot.isInstallSlot)
		{
			DataDriver data = _dataUnit.GetDriverSlotInstall(srcSlot.slotId);
			if(data == null)
			{
				this.gameObject.SetActive(false);
				return;
			}
			this.gameObject.SetActive(true);
			InfoDriver info = InfoDriver.Get(data.name);
			iconDriver.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/DriverIcon", info.icon);
			textLevel.text = data.level.ToString();	
			iconQuality.color = Common.driverQualityColors[data.quality];
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if(inDragging)return;
		
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick,1f);
		
		Vector2 popupPos = CibaPopupWindowHelper.GetPopupWorldPoint (transform as RectTransform, 
			(!srcSlot.isInstallSlot)?new Vector2 (0f, 1f):new Vector2(0f, -1f),
		                                                     20f );

		// Only one driver info popup is shown at a time.
		if(CibaModalDialogManager.IsWindowInShown ("PopupDriverInfoWindow"))
		{
			return;
		}
		
		DataDriver driver = _dataUnit.GetDriverSlotInstall (srcSlot.slotId);
		
		CibaModalDialogManager.ShowWindow ("PopupDriverInfoWindow")
			.SetId(this)
		.Get<CibaModalDialogPopup> ()
			.Show(popupPos, srcSlot.isInstallSlot)
		.GetComponent<VS2DriverInfoWindow>()
			.Show (gameObject, _source, driver, (!srcSlot.isInstallSlot)?-1 : srcSlot.slotId, buttonInfoInstalled);
	}
	
}
