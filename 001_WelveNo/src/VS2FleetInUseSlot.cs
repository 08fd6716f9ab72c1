/*
 * Represents one in-use fleet slot of a single item type: it spawns its own drag button, fills it
 * from the player's source list, and writes changes to the player's in-use fleet. During a drag,
 * global begin and end events let every slot either highlight itself as a valid target or dim
 * itself. A drop moves or swaps items between the dragged-from slot and this one through the
 * IVS2FleetItemSlot Put, Take and Get methods. Clicking selects this slot's type, and every
 * subscriber to the type-change event then handles it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class VS2FleetInUseSlot : MonoBehaviour, IDropHandler, IPointerClickHandler, IVS2FleetItemSlot
{
	public GenericType type;
	public int slotId;
	
	public GameObject prefabItemDragButton;
	[HideInInspector]
	public VS2FleetItemDragButton itemButton;
	
	public Image imageType;
	
	public Image imageDropHighlight;
	/// <summary>
	/// Highlight alpha taken from the prefab, restored at the start of each drag because the
	/// looping fade leaves it lowered when killed.
	/// </summary>
	float _oldHighlightAlpha;
	
	
	void Awake()
	{
		GameObject buttonObj = Instantiate(prefabItemDragButton) as GameObject;
		buttonObj.transform.SetParent(this.transform);
		buttonObj.transform.localScale = Vector3.one;
		buttonObj.transform.localPosition = Vector3.zero;
		itemButton = buttonObj.GetComponent<VS2FleetItemDragButton>();
		itemButton.Init(this);
		
		imageDropHighlight.enabled = false;
		_oldHighlightAlpha = imageDropHighlight.color.a;
		
		// Type changes are subscribed here and released in OnDestroy, so a disabled slot still
		// refreshes; drag events follow OnEnable and OnDisable instead.
		VS2FleetUIEvent.onItemTypeChange += OnItemTypeChange;
	}
	
	public void OnItemTypeChange(GenericType type)
	{
		if (itemButton == null || itemButton.source == null) return;
		// Re-running Start reloads the icon and re-reads the item for this type and slot id from
		// the player's data.
		Start();
		if (itemButton.source != null)
		{
			itemButton.Refresh();
		}
	}

	void Start()
	{
		imageType.sprite = Resources.Load<Sprite>("GUI/CommonIconUnitType/" + type.ToString());
		
		switch (type)
		{
		case GenericType.Base:
			itemButton.Show(WorldData.player.sourceMainPlayerList.GetBase());
			break;
		case GenericType.BaseSkill:
			itemButton.Show(WorldData.player.sourceMainPlayerList.GetSkillInUse());
			break;
		case GenericType.Turret:
			itemButton.Show(WorldData.player.sourceMainPlayerList.GetTurretInUse());
			break;
		case GenericType.Unit:
			itemButton.Show(WorldData.player.sourceMainPlayerList.GetUnitInUse(slotId));
			break;
		case GenericType.CustomUnit:
			itemButton.Show(WorldData.player.sourceMainPlayerList.GetCustomInUse(slotId));
			break;
		}
	}
	

	public void OnBeginDrag(VS2GenericSource source)
	{
		// A slot is a target only for a dragged source of the same type that it is not already
		// holding.
		if (source.type == type && source != itemButton.source)
		{
			imageDropHighlight.enabled = true;
			
			transform.DOScale(1.15f, 0.25f);
			
			imageDropHighlight.color = CibaColor.Alpha(imageDropHighlight.color , _oldHighlightAlpha);
			imageDropHighlight.DOFade(0.1f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo).SetDelay(0.2f);
			
			 GetComponent<CanvasGroup>().alpha = 1;

			if (itemButton.isEmpty)
			{
				// An empty slot hides its button so only the pulsing highlight shows.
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
		// Stops the endless yoyo fade started in OnBeginDrag without jumping it to its end value.
		imageDropHighlight.DOKill(false);
		imageDropHighlight.enabled = false;
		
		GetComponent<CanvasGroup>().alpha = 1;
	}
	
	void OnEnable()
	{
		VS2FleetUIEvent.onBeginDrag += OnBeginDrag;
		VS2FleetUIEvent.onEndDrag += OnEndDrag;
	}
	
	void OnDisable()
	{
		VS2FleetUIEvent.onBeginDrag -= OnBeginDrag;
		VS2FleetUIEvent.onEndDrag -= OnEndDrag;
	}
	
	void OnDestroy()
	{
		VS2FleetUIEvent.onItemTypeChange -= OnItemTypeChange;
	}
	
	public void Refresh()
	{
		itemButton.Refresh();
	}
	
	
	public void OnDrop(PointerEventData eventData)
	{
		VS2FleetItemDragButton button = eventData.pointerDrag.GetComponent<VS2FleetItemDragButton>();
		
		// Drop from invalid part
		if (button == null) return;
		
		// Drop from non-dragging part
		if (!button.inDragging) return;
		
		// Drop to self
		if (button == itemButton) return;
		
		// Drop different type unit
		if (button.source.type != type) return;
		
		button.Drop();
		VS2GenericSource sourceParam = button.itemSlot.Get();
		
		// Moving into an empty slot clears the source slot; otherwise the two slots swap, and the
		// old source is captured before Put so it can be handed back to the dragged-from slot.
		if (itemButton.source.isEmpty)
		{
			Put(sourceParam);
			button.itemSlot.Take();
		}
		else
		{
			VS2GenericSource oldSource = itemButton.source;
			Put(sourceParam);
			button.itemSlot.Put(oldSource);
		}

		VSAudioPlayer.PlayOneShot(VSAudio.UIUnitUse);
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		VS2FleetUIEvent.ChangeItemType(type);
	}


	public void Take()
	{
		itemButton.ShowEmpty();
		
		// Base has no case here or in Put, so only the button display changes for it; custom units
		// are stored by numeric id, with 0 written when the slot is emptied.
		switch (type)
		{
		case GenericType.BaseSkill:
			WorldData.player.fleetInUse.SetSkillInUse(string.Empty);
			break;
		case GenericType.Turret:
			WorldData.player.fleetInUse.SetTurretInUse(string.Empty);
			break;
		case GenericType.Unit:
			WorldData.player.fleetInUse.SetUnitInUse(string.Empty, slotId);
			break;
		case GenericType.CustomUnit:
			WorldData.player.fleetInUse.SetCustomUnitInUse(0, slotId);
			break;
		}
	}
	
	public void Put(VS2GenericSource source)
	{
		itemButton.Show(source);
		
		switch (type)
		{
		case GenericType.BaseSkill:
			WorldData.player.fleetInUse.SetSkillInUse(source.name);
			break;
		case GenericType.Turret:
			WorldData.player.fleetInUse.SetTurretInUse(source.name);
			break;
		case GenericType.Unit:
			WorldData.player.fleetInUse.SetUnitInUse(source.name, slotId);
			break;
		case GenericType.CustomUnit:
			WorldData.player.fleetInUse.SetCustomUnitInUse(source.id, slotId);
			break;
		}
	}
	
	public VS2GenericSource Get()
	{
		return itemButton.source;
	}
}
