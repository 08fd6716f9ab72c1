/*
 * Drop zone for the item list. While any drag is in progress it shows a tips panel and a pulsing
 * highlight. When an in-use item is dropped on it, it takes the item from its slot and the list
 * reloads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class VS2FleetItemListDrop : MonoBehaviour, IDropHandler
{
	public VS2FleetItemListView view;
	public Image imageDropHighlight;
	public GameObject panelDropTips;

	private float _oldAlpha;

	private void Awake()
	{
		VS2FleetUIEvent.onBeginDrag += OnBeginDrag;
		VS2FleetUIEvent.onEndDrag += OnEndDrag;
		imageDropHighlight.enabled = false;
		// The original alpha is restored at each drag start, because a killed fade leaves the
		// colour at whatever value it had reached.
		_oldAlpha = imageDropHighlight.color.a;
		panelDropTips.SetActive(false);
	}

	public void OnBeginDrag(VS2GenericSource source)
	{
		panelDropTips.SetActive(true);

		imageDropHighlight.enabled = true;
		imageDropHighlight.color = CibaColor.Alpha(imageDropHighlight.color, _oldAlpha);


		// Fades to 0.1 over 0.7 seconds and back, with no end; SetUpdate(true) keeps the fade
		// running whatever Time.timeScale is.
		imageDropHighlight.DOFade(0.1f, 0.7f)
			.SetLoops(-1, LoopType.Yoyo)
			.SetUpdate(true)
			;
	}

	public void OnEndDrag(VS2GenericSource source)
	{
		panelDropTips.SetActive(false);

		imageDropHighlight.DOKill(false);
		imageDropHighlight.enabled = false;
	}

	public void OnDrop(PointerEventData eventData)
	{
		VS2FleetItemDragButton dragButton = eventData.pointerDrag
			.GetComponent<VS2FleetItemDragButton>();

		if (dragButton == null) return;
		if (!dragButton.inDragging)
			return;
	
		// Returning the button to its slot also ends the drag. Items not in use came from the list
		// itself and need nothing more.
		dragButton.Drop();

		VS2GenericSource source = dragButton.itemSlot.Get();

		if (source.isUse)
		{
			dragButton.itemSlot.Take();
			view.Reload();
			VSAudioPlayer.PlayOneShot(VSAudio.UIUnitUse);
		}
	}
}
