/*
 * Drop zone over the item list. It pulses a highlight and a tip panel during any drag, and
 * dropping a source that is in cruise use removes it from its fleet slot.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class VSCruiseFleetItemListDrop : MonoBehaviour, IDropHandler
{
    public VSCruiseFleetItemListView view;
	public Image imageDropHighlight;
	public GameObject panelDropTips;
	
	private float _oldAlpha;

	private void Awake()
	{
		VSCruiseFleetUIEvent.onBeginDrag += OnBeginDrag;
		VSCruiseFleetUIEvent.onEndDrag += OnEndDrag;
		
		imageDropHighlight.enabled = false;
		// This records the authored alpha, which is restored before each pulse because the fade
		// changes it.
		_oldAlpha = imageDropHighlight.color.a;
		panelDropTips.SetActive(false);
	}
	
	public void OnBeginDrag(VS2GenericSource source)
	{
		panelDropTips.SetActive(true);
		imageDropHighlight.enabled = true;
		imageDropHighlight.color = imageDropHighlight.color.Alpha(_oldAlpha); 
		imageDropHighlight.DOFade(0.1f, 0.7f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
	}
	
	public void OnEndDrag(VS2GenericSource source)
	{
		panelDropTips.SetActive(false);
		// Stops the endless yoyo fade that OnBeginDrag started.
		imageDropHighlight.DOKill(false);
		imageDropHighlight.enabled = false;
	}

    public void OnDrop(PointerEventData eventData)
    {
        VSCruiseFleetItemDragButton dragButton = eventData.pointerDrag.GetComponent<VSCruiseFleetItemDragButton>();
        if (dragButton == null)
        {
            return;
        }
        
        if (!dragButton.inDragging)
        {
            return;
        }
        
        dragButton.Drop();
        
        VS2GenericSource dragSource = dragButton.itemSlot.Get();
		// Only sources in cruise use are removed. A list item dropped back on the list just ends
		// the drag. Reload rebuilds the list so the freed source shows there.
		if(dragSource.isInCruiseUse)
		{
			dragButton.itemSlot.Take();
			view.Reload();
			VSAudioPlayer.PlayOneShot(VSAudio.UIUnitUse);
		}
    }
}
