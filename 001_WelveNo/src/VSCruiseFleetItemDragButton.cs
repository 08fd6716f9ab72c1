/*
 * Drag-and-click button for cruise fleet items. A click opens an info popup that matches the
 * source type. A drag lifts the button under the cruise page root and broadcasts BeginDrag and
 * EndDrag through VSCruiseFleetUIEvent. Drop targets call Drop, while OnEndDrag handles a release
 * anywhere else, and the inDragging flag makes sure only one of the two does the reset.
 */
using AlviTec;
using UnityEngine;
using UnityEngine.EventSystems;

public class VSCruiseFleetItemDragButton : VS2FleetItemDragButton
{
	public void Start()
	{
		// While a drag lasts, the button is reparented here so it draws above the slots and lists.
		_uiRoot = VSCruisePage.instance.transform;
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		if (inDragging)
		{
			return;
		}
        
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		
        if (source == null)
        {
            return;
        }
        // A source in use switches the item type to its own. Its popup opens below the button, and
        // other popups open above it.
        bool inUse = source.IsInCruiseUse(VSCruiseFleetUIEvent.dataFleet);
        if (source != null)
        {
            if (inUse)
            {
                VSCruiseFleetUIEvent.ChangeItemType(source.type);
            }
        }

        Vector2 position = CibaPopupWindowHelper.GetPopupWorldPoint(
			transform as RectTransform, inUse ? new Vector2(0, -1) : new Vector2(0, 1), 20);

		// Returns while any of the three info windows is open, so only one popup can be shown at a
		// time.
		if (CibaModalDialogManager.IsWindowInShown("PopupUnitInfoWindow"))
		{
			return;
		}
        if (CibaModalDialogManager.IsWindowInShown("PopupCustomUnitInfoWindow"))
        {
            return;
        }
        if (CibaModalDialogManager.IsWindowInShown("PopupSkillInfoWindow"))
        {
            return;
        }

        // Units and turrets share the unit window. A source not in the fleet gets the locked
        // button set, and custom units always get their own set.
        if (source.type == GenericType.Unit || source.type == GenericType.Turret)
		{
            CibaModalDialogManager.ShowWindow("PopupUnitInfoWindow")
                .SetId(this).Get<CibaModalDialogPopup>()
                .Show(position, inUse).
                GetComponent<VS2GenericInfoMainPanel>().
                Show(source, source.isInFleet ? buttonInfoUnit : buttonInfoUnitLocked);
		}

        else if (source.type == GenericType.BaseSkill)
        {
            CibaModalDialogManager.ShowWindow("PopupSkillInfoWindow").
                SetId(this).Get<CibaModalDialogPopup>().
                Show(position, inUse).
                GetComponent<VS2GenericInfoMainPanel>().
                Show(source, source.isInFleet ? buttonInfoUnit : buttonInfoUnitLocked);
        }

        else if (source.type == GenericType.CustomUnit)
        {
            CibaModalDialogManager.ShowWindow("PopupCustomUnitInfoWindow").SetId(this).
                Get<CibaModalDialogPopup>().
                Show(position, inUse).
                GetComponent<VS2GenericInfoMainPanel>().
                Show(source, buttonInfoCustomUnit);
		}
	}
    
    protected override void OperButton_OnClickDriverUp(CibaButton button)
    {
        // Ignored during a drag. Otherwise all page sub-windows are hidden for the driver list and
        // restored in its exit callback.
        if (VSCruiseFleetUIEvent.inDragging)
        {
            return;
        }
        
		CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.ChangeToNextPage);
		VSCruisePage.instance.HideAllSubWindows();
		var widgetDriverList = VS2DriverListPanel.ShowSubWindow(this.source);
		widgetDriverList.GetComponent<CibaModalDialog>().SetExitCallback((md) =>
		{
		    VSCruisePage.instance.RestoreAllSubWindows();
        });
    }
    
    protected override void OperButton_OnClickLock_Post(CibaButton button)
    {
		CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.Cancel);
        VSCruiseFleetUIEvent.ChangeItemType(source.type);
    }

    
    /// <summary>
    /// Called by drop targets. In Unity's event system the drop is sent before the end of the drag,
    /// so after a successful drop OnEndDrag finds inDragging false and plays no cancel sound.
    /// </summary>
    public override void Drop()
    {
        if (!inDragging) return;
        
        inDragging = false;
        transform.SetParent(_orignParent);
        transform.localPosition = Vector3.zero;
        VSCruiseFleetUIEvent.EndDrag(source);
        GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
    
	public override void OnEndDrag(PointerEventData eventData)
	{
        if (!inDragging) return;
        
        inDragging = false;
		transform.SetParent(_orignParent);
		transform.localPosition = Vector3.zero;
        VSCruiseFleetUIEvent.EndDrag(source);
        GetComponent<CanvasGroup>().blocksRaycasts = true;
		
		VSAudioPlayer.PlayOneShot(VSAudio.UICancel);
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		inDragging = false;
		
		// A source that is missing, not in the fleet, or used by another cruise fleet cancels the
		// drag by clearing eventData.dragging.
		if (source == null || !source.isInFleet)
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIError);
			eventData.dragging = false;
			return;
		}
		
		if (source.IsInOtherCruiseUse(VSCruiseFleetUIEvent.dataFleet))
		{
			Vector2 position = CibaPopupWindowHelper.GetPopupWorldPoint(
				transform as RectTransform, new Vector2(0, -1.25f), 0);
			CibaPopupTextWindow.ShowMsgWithKey("FleetIsInOtherCruise", position, 3);
			VSAudioPlayer.PlayOneShot(VSAudio.UIError);
			eventData.dragging = false;
			return;
		}
		
		if (inDragging)
		{
			eventData.dragging = false;
			return;
		}

		if (source != null)
		{
			if (source.isUse)
			{
				VSCruiseFleetUIEvent.ChangeItemType(source.type);
			}
		}

		// Turning off raycasts on the dragged button lets the slot or list under the pointer
		// receive OnDrop. The original parent is saved so Drop or OnEndDrag can put the button
		// back.
		GetComponent<CanvasGroup>().blocksRaycasts = false;
		VSCruiseFleetUIEvent.BeginDrag(source);
		inDragging = true;
		_orignParent = transform.parent;
		transform.SetParent(_uiRoot);
		transform.SetAsLastSibling();
	}
}
