/*
 * One driver slot of a source, shown in one of three states: locked, with its unlock cost and
 * level requirement; empty, with the cost of creating a random driver; or filled. Awake creates a
 * drag button child. Show assigns the slot id and source, and _SetState picks the state from the
 * unit data, also re-initialising the drag button on install slots. Clicking a locked slot checks
 * the level requirement and unlock cost and sends an unlock request. Clicking an empty slot checks
 * the create cost and opens the create window, and the state is re-read when that window closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AlviTec;
using WelveNo;

public class VS2DriverSlot : MonoBehaviour , IPointerClickHandler
{
	public bool isInstallSlot = false;

	public GameObject prefabItemDragButton;
	
	[HideInInspector]public VS2DriverDragButton itemButton;

	public Image imageLocked;
	public Image imageCreate;
	public Text textCost;
    public Text textLevelRequire;
	public Image imageDropHighlight;

	public GameObject unlockTips;

	/// <summary>
	/// Index into the config's unlock cost and level requirement arrays, so it must lie within
	/// them.
	/// </summary>
	public int slotId{get; private set;}

	private float _oldHighlightAlpha;
	private VS2GenericSource _source;

	void Awake()
	{
		// Each slot owns exactly one drag button, created here and reused by every later
		// _SetState.
		GameObject item = Instantiate (prefabItemDragButton) as GameObject;
		item.transform.SetParent (transform);
		item.transform.localScale = Vector3.one;
		item.transform.localPosition = new Vector3 (0f, 0f, 0f);
		
		itemButton = item.GetComponent<VS2DriverDragButton> ();

		imageDropHighlight.enabled = false;
		_oldHighlightAlpha = imageDropHighlight.color.a;

		unlockTips.SetActive (false);

		textCost.text = " ";
	}

	public void Show(VS2GenericSource source , int slotId)
	{
		_source = source;
		this.slotId = slotId;

		_SetState ();
	}
	
	public void Refresh()
	{
		_SetState();
	}

	public void OnPointerClick (PointerEventData eventData)
	{
		DataGenericUnitEx dataUnit = WorldData.units.Get(_source.name);
		Vector2 popupPos;
		string errorStr = string.Empty;

        // A click on a filled slot matches neither branch and does nothing here.
        if (! dataUnit.IsDriverSlotUnLock (slotId)) {
		
			// The level requirement is tested before the cost, so an under-levelled source gets
			// the level message even if the cost would also fail.
			if(_source.levelBase < ConfigDriver.instance.SlotUnlockLevelRequire[slotId])
			{
                popupPos = CibaPopupWindowHelper.GetPopupWorldPoint (transform as RectTransform, 
                                                                  new Vector2 (0f, 1f),
                                                                  0f);
                
                CibaPopupTextWindow.ShowMsgWithKey("LevelRequireNoEnough",popupPos , 3f
                                                   );
                VSAudioPlayer.PlayOneShot(VSAudio.UIError,1f);
				return;
			}
			
			AmountChange slotUnlockCost = ConfigDriver.instance.SlotUnlockCost[slotId].BindType(_source.name);

			if(! slotUnlockCost.CheckBalance (ref errorStr)){
				popupPos = CibaPopupWindowHelper.GetPopupWorldPoint (transform as RectTransform, 
				                                                     new Vector2 (0f, 1f),
				                                                     0f);
				
				CibaPopupTextWindow.ShowMsg(errorStr,popupPos , 3f
				                     );
				VSAudioPlayer.PlayOneShot(VSAudio.UIError,1f);
				return;
			}

			VSAudioPlayer.PlayOneShot(VSAudio.UIUnlock,1f);
			//Net Request
			CibaRequest request = DataAPI.GenericUnits_DriverSlotUnlock(_source.name,slotId, slotUnlockCost);
			if(request == null)
			{
				return;
			}

			// The state is re-read right after the request is created.
			_SetState();
		} else if (dataUnit.IsDriverSlotEmpty (slotId)) {
			if(! ConfigDriver.instance.CreateRandomCost
				.BindType(_source.name)
				.CheckBalance(ref errorStr))
			{
				VSAudioPlayer.PlayOneShot(VSAudio.UIError,1f);
				
				popupPos = CibaPopupWindowHelper.GetPopupWorldPoint (transform as RectTransform, 
				                                                     new Vector2 (0f, 1f),
				                                                     0f);
				
				CibaPopupTextWindow.ShowMsg(errorStr,popupPos , 3f
				                     );
				VSAudioPlayer.PlayOneShot(VSAudio.UIError,1f);
				return;
			}

			VSAudioPlayer.PlayOneShot(VSAudio.UIDriverCreate,1f);

			// The create window is tagged with this slot, and the slot state is re-read on any
			// exit, not only on confirmation.
			CibaModalDialogManager.ShowWindow ("MessageBoxDriverCreate")
				.SetId(this)
				.SetExitCallback(delegate(CibaModalDialog md){
					_SetState();
				}	)
				.SetExitAudio(ModalDialogExitCode.OK,VSAudio.UIDriverInstall)
				.GetComponent<VS2DriverCreateWindow> ()
					.Show (_source, slotId);

		}
	}

	private void _SetState ()
	{
		if(isInstallSlot)
		{
			// Install slots re-init their drag button on every state change so it hides or shows
			// with the installed driver.
			itemButton.InitInstall(this, _source);
		}

		DataGenericUnitEx dataUnit = WorldData.units.Get(_source.name);

		if(! dataUnit.IsDriverSlotUnLock(slotId)){
			
			imageLocked.gameObject.SetActive(true);
			imageCreate.gameObject.SetActive(false);
			textCost.gameObject.SetActive(true);
            textLevelRequire.gameObject.SetActive(true);
			
			textCost.text = ConfigDriver.instance.SlotUnlockCost[slotId].BindType(_source.name).ToString(
				CibaAmount.Format.Inline, " ", true, false,
				AmountStringFormat.PrefixInlineIcon
				);
            
            CibaAmount levelRequireStr = new CibaAmount(ConfigDriver.instance.SlotUnlockLevelRequire[slotId]);

            // Flags the requirement when the source's base level is below it, and prefixes the
            // localized label.
            levelRequireStr.ErrorCheck
                (
                    _source.levelBase < ConfigDriver.instance.SlotUnlockLevelRequire[slotId]
                    ).Prefix(CibaLocalization.Get("LevelRequire")+" ");

            textLevelRequire.text = levelRequireStr.ToString();
		}else if(dataUnit.IsDriverSlotEmpty(slotId)){

			imageLocked.gameObject.SetActive(false);
			imageCreate.gameObject.SetActive(true);
			textCost.gameObject.SetActive(true);
            textLevelRequire.gameObject.SetActive(false);
			
			textCost.text = ConfigDriver.instance.CreateRandomCost.BindType(_source.name).ToString(
				CibaAmount.Format.Inline, " ", true, false,
				AmountStringFormat.PrefixInlineIcon
				);
		}else{

			// Filled slot: all overlays are hidden, leaving the drag button visible.
			imageLocked.gameObject.SetActive(false);
			imageCreate.gameObject.SetActive(false);
			textCost.gameObject.SetActive(false);
            textLevelRequire.gameObject.SetActive(false);
		}
		

	}

	public void Take() 
	{

	}
	
	public void Put(VS2GenericSource source) 
	{

	}

	
}
