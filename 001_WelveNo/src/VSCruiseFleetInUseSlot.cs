/*
 * Shows one in-use slot of the edited cruise fleet, fixed to a GenericType and a slotId. Each slot
 * creates its own drag button in Awake. It listens to VSCruiseFleetUIEvent drag events to
 * highlight itself when it can accept the dragged source. When a source is dropped on it, it moves
 * or swaps sources and writes the change into VSCruiseFleetUIEvent.dataFleet through Put and Take.
 * Its Start reads the shared player and fleet, so the edit panel's Init must have run first.
 */
using AlviTec;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VSCruiseFleetInUseSlot : MonoBehaviour, IDropHandler, IPointerClickHandler, IVS2FleetItemSlot
{
    public GenericType type;
	public int slotId;
	
	public GameObject prefabItemDragButton;

    [HideInInspector]
	public VSCruiseFleetItemDragButton itemButton;
	public Image imageType;
	public Image imageDropHighlight;
	
	/// <summary>
	/// This stores the prefab's highlight alpha, which is restored before each pulse because DOFade
	/// leaves the colour faded.
	/// </summary>
	private float _oldHighlightAlpha;
    
	private void Awake()
	{
		GameObject button = Instantiate(prefabItemDragButton);
		button.transform.SetParent(transform);
		button.transform.localScale = Vector3.one;
		button.transform.localPosition = Vector3.zero;
		itemButton = button.GetComponent<VSCruiseFleetItemDragButton>();
		itemButton.Init(this);
		
		imageDropHighlight.enabled = false;
		_oldHighlightAlpha = imageDropHighlight.color.a;
        // The item-type subscription is added here and removed only in OnDestroy, so it stays
        // active while the slot is disabled. Drag events, unlike this one, follow OnEnable and
        // OnDisable.
        VSCruiseFleetUIEvent.onItemTypeChange += OnItemTypeChange;
	}

    /// <summary>
    /// Does nothing until the button holds a source. After that it re-runs Start to reload the icon
    /// and the source from the fleet.
    /// </summary>
    public void OnItemTypeChange(GenericType type)
    {
        if (this.itemButton == null || this.itemButton.source == null)
        {
            return;
        }

        Start();
    }

    private void Start()
	{
		imageType.sprite = Resources.Load<Sprite>("GUI/CommonIconUnitType/" + type.ToString());
		
		VS2GenericSourceList sl = VSCruiseFleetUIEvent.player.sourceList;
		// Only Unit and CustomUnit slots load a source. Other types only get the icon.
		switch (type)
		{
		case GenericType.Unit:
			itemButton.Show(sl.GetUnitSource(VSCruiseFleetUIEvent.dataFleet.units[slotId]));
			break;
		case GenericType.CustomUnit:
			itemButton.Show(sl.GetCustomUnitSource(VSCruiseFleetUIEvent.dataFleet.customUnits[slotId]));
			break;
		}
	}

    
	public void OnBeginDrag(VS2GenericSource source)
	{
		// The slot lights up only for a source of its own type that is not already on this slot.
		// Every other slot is dimmed to half alpha.
		if (source.type == type && source != itemButton.source)
		{
			imageDropHighlight.enabled = true;
			
			transform.DOScale(1.15f, 0.25f);
			
			imageDropHighlight.color = imageDropHighlight.color.Alpha(_oldHighlightAlpha);
			imageDropHighlight.DOFade(0.1f, 0.7f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true).SetDelay(0.2f);
			
			GetComponent<CanvasGroup>().alpha = 1;
			
			// An empty button is hidden for the length of the drag, so only the pulsing highlight
			// shows.
			if (itemButton.isEmpty)
			{
				itemButton.GetComponent<CanvasGroup>().alpha = 0;
			}
        }
		else
		{
			imageDropHighlight.enabled = false;
            GetComponent<CanvasGroup>().alpha = 0.5f;
        }
	}
	
	public void OnEndDrag(VS2GenericSource source)
	{
		itemButton.GetComponent<CanvasGroup>().alpha = 1;
		
		transform.DOScale(1f, 0.25f);
		
		// DOKill stops the endless yoyo fade started in OnBeginDrag. Without it, the fade would
		// keep running after the drag.
		imageDropHighlight.DOKill(false);
		imageDropHighlight.enabled = false;
        GetComponent<CanvasGroup>().alpha = 1;
    }
	
	private void OnEnable()
	{
		VSCruiseFleetUIEvent.onBeginDrag += OnBeginDrag;
		VSCruiseFleetUIEvent.onEndDrag += OnEndDrag;
	}
	
	private void OnDisable()
	{
		VSCruiseFleetUIEvent.onBeginDrag -= OnBeginDrag;
		VSCruiseFleetUIEvent.onEndDrag -= OnEndDrag;
	}
	
	private void OnDestroy()
	{
		VSCruiseFleetUIEvent.onItemTypeChange -= OnItemTypeChange;
	}
	
	public void Refresh()
	{
		itemButton.Refresh();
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

        if (dragButton == itemButton)
        {
            return;
        }

        if (dragButton.source.type != type)
        {
            return;
        }

        // Drop ends the drag state and fires EndDrag, which resets the highlights, before any
        // source is moved.
        dragButton.Drop();

        VS2GenericSource dragSource = dragButton.itemSlot.Get();
        // An empty target takes the source and clears its origin. An occupied target swaps
        // instead. For example, if this slot holds X and Y is dragged in from slot B, this slot
        // gets Y and B gets X. slotOldSource is read before Put so X can be handed back.
        if (itemButton.source.isEmpty)
        {
            Put(dragSource);
            dragButton.itemSlot.Take();
        }
        else
        {
            VS2GenericSource slotOldSource = itemButton.source;
            Put(dragSource);
            dragButton.itemSlot.Put(slotOldSource);
        }
		
		VSAudioPlayer.PlayOneShot(VSAudio.UIUnitUse);
    }
	
	public void OnPointerClick(PointerEventData eventData)
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		VSCruiseFleetUIEvent.ChangeItemType(type);
	}

	public void Take()
	{
        itemButton.ShowEmpty();

		switch (type)
		{
		case GenericType.Unit:
			// An emptied slot is written as an empty unit name or as custom unit id 0.
			VSCruiseFleetUIEvent.dataFleet.LM_SetUnitInUse(string.Empty, slotId);
			break;
		case GenericType.CustomUnit:
			VSCruiseFleetUIEvent.dataFleet.LM_SetCustomUnitInUse(0, slotId);
			break;
        }
    }

    public void Put(VS2GenericSource source)
    {
        itemButton.Show(source);

        switch (type)
		{
		case GenericType.Unit:
			VSCruiseFleetUIEvent.dataFleet.LM_SetUnitInUse(source.name, slotId);
			break;
		case GenericType.CustomUnit:
			VSCruiseFleetUIEvent.dataFleet.LM_SetCustomUnitInUse(source.id, slotId);
		    break;
        }
    }

    public VS2GenericSource Get()
	{
		return itemButton.source;
    }
}
