/*
 * A draggable UI button that stands for one fleet item in a slot: it shows a VS2GenericSource,
 * opens an info popup on click and can be dragged across the fleet page. Show, ShowEmpty and
 * Refresh push the current source to child components through the MC_Show broadcast. A drag starts
 * in OnBeginDrag, which moves the button under the page root and reports it through
 * VS2FleetUIEvent.BeginDrag. It ends in Drop, called by a drop target, or in OnEndDrag; both put
 * the button back under its saved parent and call EndDrag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using AlviTec;

public class VS2FleetItemDragButton : MonoBehaviour,
	IPointerClickHandler,
	IDragHandler, IBeginDragHandler, IEndDragHandler 
{
	/// <summary>
	/// Page transform the button is moved under while dragged; _ClampToWindow also keeps the button
	/// inside its rectangle.
	/// </summary>
	protected Transform _uiRoot;
	/// <summary>
	/// Parent saved at drag start, so Drop or OnEndDrag can put the button back in its slot.
	/// </summary>
	protected Transform _orignParent;
	/// <summary>
	/// Set only between an accepted OnBeginDrag and the next Drop or OnEndDrag; clicks are ignored
	/// while it is set.
	/// </summary>
	[HideInInspector]
	public bool inDragging;

	public VS2GenericSource source;
	/// <summary>
	/// Slot that owns this button, set through Init; drop targets use it to read and take the item.
	/// </summary>
	public IVS2FleetItemSlot itemSlot;

	/// <summary>
	/// Popup buttons used for units, turrets and skills whose source is in the fleet.
	/// </summary>
	public OperButtonInfo[] buttonInfoUnit;
	/// <summary>
	/// Used instead of buttonInfoUnit when the source is not in the fleet.
	/// </summary>
	public OperButtonInfo[] buttonInfoUnitLocked;
	public OperButtonInfo[] buttonInfoCustomUnit;	

	public void Awake()
	{
		// The sets are built here rather than as field initializers because they refer to instance
		// methods. The two level-up entries differ only in their first argument (10 and 1), and
		// both refresh this button afterwards.
		buttonInfoUnit = new OperButtonInfo[] {
			new VS2GenericOperButtonInfoLevelUp(10, OperButton_OnClickLevelUp_Post),
			new VS2GenericOperButtonInfoLevelUp(1, OperButton_OnClickLevelUp_Post),
			new OperButtonInfo {
				name = "DriverUp",
				onCheck = (b)=>{ return true; },
				onClick = OperButton_OnClickDriverUp,
			},
		};

		buttonInfoUnitLocked = new OperButtonInfo[] {
			new VS2GenericOperButtonInfoUnlock(OperButton_OnClickLock_Post),
		};
		buttonInfoCustomUnit = new OperButtonInfo[] {
			new OperButtonInfo {
				name = "CustomUnitEdit",
				onClick = OperButton_OnClickCustomUnitEdit,
			}
		};
	}

	public void Start()
	{
		// Needs VS2FleetPage.Awake to have run already, because that is where instance is set.
		_uiRoot = VS2FleetPage.instance.transform;
	}

	public void Refresh()
	{
		_SetState();
	}

	public void Init(IVS2FleetItemSlot srcSlot)
	{
		itemSlot = srcSlot;
	}

	public void Hide()
	{
		source = null;
		gameObject.SetActive(false);
	}

	public void ShowEmpty()
	{
		gameObject.SetActive(true);
		source = VS2GenericSource.EMPTY;
		_SetState();

		// Empty placeholders do not block raycasts, so they get no clicks or drags.
		GetComponent<CanvasGroup>().blocksRaycasts = false;
	}

	public bool isEmpty { get { return source == VS2GenericSource.EMPTY; } }

	public void Show(VS2GenericSource source)
	{
		// A null source is shown as the EMPTY placeholder instead of hiding the button.
		if (source == null)
		{
			ShowEmpty();
			return;
		}

		gameObject.SetActive(true);
		this.source = source;
		_SetState();

		GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	protected void _SetState()
	{
		// Each active component on this object or its children that has an MC_Show method gets the
		// source, EMPTY included; DontRequireReceiver avoids an error when none does.
		BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
	}

	private void Update()
	{
	}

	/// <summary>
	/// Order of steps: ignore the click during a drag, play the click sound, switch the list to the
	/// item's type if the item is in use, then open one info popup. Units and turrets share the
	/// unit window, skills use the skill window, and custom units use their own window and button
	/// set.
	/// </summary>
	public virtual void OnPointerClick(PointerEventData eventData)
	{
		if (inDragging)
			return;
		
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

		if (source == null)
			return;
		if (source != null && source.isUse)
			VS2FleetUIEvent.ChangeItemType(source.type);

		bool isUse = source.isUse;
		Vector2 p = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform,
			isUse ? new Vector2(0, -1) : new Vector2(0, 1), 20);
		
		// Only one info popup at a time: if any of the three is open, the click stops here, after
		// the sound and the type change have already happened.
		if (CibaModalDialogManager.IsWindowInShown("PopupUnitInfoWindow"))
			return;
		if (CibaModalDialogManager.IsWindowInShown("PopupCustomUnitInfoWindow"))
			return;
		if (CibaModalDialogManager.IsWindowInShown("PopupSkillInfoWindow"))
			return;
		
		if (source.type == GenericType.Unit || source.type == GenericType.Turret)
		{
			// SetId(this) registers this button as the window's id, the same object later passed
			// to ExitWindow.
			CibaModalDialogManager.ShowWindow("PopupUnitInfoWindow")
				.SetId(this)
				.Get<CibaModalDialogPopup>()
				.Show(p, isUse)
				.GetComponent<VS2GenericInfoMainPanel>()
				.Show(source, source.isInFleet ? buttonInfoUnit : buttonInfoUnitLocked);
		}
		else if (source.type == GenericType.BaseSkill)
		{
			CibaModalDialogManager.ShowWindow("PopupSkillInfoWindow")
				.SetId(this)
				.Get<CibaModalDialogPopup>()
				.Show(p, isUse)
				.GetComponent<VS2GenericInfoMainPanel>()
				.Show(source, source.isInFleet ? buttonInfoUnit : buttonInfoUnitLocked);
		}
		else if (source.type == GenericType.CustomUnit)
		{
			CibaModalDialogManager.ShowWindow("PopupCustomUnitInfoWindow")
				.SetId(this)
				.Get<CibaModalDialogPopup>()
				.Show(p, isUse)
				.GetComponent<VS2GenericInfoMainPanel>()
				.Show(source, buttonInfoCustomUnit);
		}
	}

	protected virtual void OperButton_OnClickClose(CibaButton button)
	{
		CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.Cancel);
	}

	protected virtual void OperButton_OnClickCustomUnitEdit(CibaButton button)
	{
		CibaModalDialogManager.ExitAllWindow();
		VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
		VSLobbyMain.instance.ui.pageManager.Show("UnitEditor", string.Empty, source.id);
	}

	/// <summary>
	/// Closes the popup with SwitchWindow and opens the driver list for this source. The main panel
	/// is hidden while that list is open; on close it is shown again and the current item type is
	/// sent again so the lists rebuild.
	/// </summary>
	protected virtual void OperButton_OnClickDriverUp(CibaButton button)
	{
		if (VS2FleetUIEvent.inDragging)
			return;
		CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.SwitchWindow);
		VS2DriverListPanel.ShowSubWindowSwitchMask(source,
			(win)=>
			{
				VS2FleetPage.instance.panelMain.SetActive(false);
			}
			,()=>
			{
				VS2FleetPage.instance.panelMain.SetActive(true);
				VS2FleetUIEvent.ChangeItemType(VS2FleetUIEvent.curItemType);
			}
			);
	}

	protected virtual void OperButton_OnClickLevelUp_Post(CibaButton button)
	{
		Refresh();
	}

	/// <summary>
	/// After unlocking, closes the popup and sends the item's type again so listeners rebuild.
	/// </summary>
	protected virtual void OperButton_OnClickLock_Post(CibaButton button)
	{
		CibaModalDialogManager.ExitWindow(this, ModalDialogExitCode.Cancel);
		VS2FleetUIEvent.ChangeItemType(source.type);
	}

	/// <summary>
	/// Called by a drop target. Because it clears inDragging, the OnEndDrag that Unity's input
	/// module sends after the drop returns at once and plays no cancel sound.
	/// </summary>
	public virtual void Drop()
	{
		if (!inDragging)
			return;
		
		inDragging = false;
		transform.SetParent(_orignParent);
		transform.localPosition = Vector3.zero;

		VS2FleetUIEvent.EndDrag(source);

		GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	#region IEndDragHandler implementation
	/// <summary>
	/// Runs when a drag is released with no Drop: it returns the button to its slot, ends the drag
	/// and plays the cancel sound.
	/// </summary>
	public virtual void OnEndDrag(PointerEventData eventData)
	{
		if(!inDragging)
			return ;

		inDragging = false;
		transform.SetParent(_orignParent);
		transform.localPosition = Vector3.zero;
		
		VS2FleetUIEvent.EndDrag(source);

		GetComponent<CanvasGroup>().blocksRaycasts = true;
		
		VSAudioPlayer.PlayOneShot(VSAudio.UICancel);
	}
	#endregion

	#region IBeginDragHandler implementation
	/// <summary>
	/// Refuses null, Base and out-of-fleet items, and in-use skills, turrets and units; the last
	/// three also show a message. Refusing sets eventData.dragging to false. Example: an in-use
	/// CustomUnit passes every check and can be dragged, while an in-use Turret shows
	/// TurretRemoveForbid.
	/// </summary>
	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		inDragging = false;

		if (source == null || source.type == GenericType.Base || !source.isInFleet)
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIError);
			eventData.dragging = false;
		}
		else if (source.type == GenericType.BaseSkill && source.isUse)
		{
			//播放禁止移除优质技能的提示框
			Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, new Vector2(0, -1.25f), 0);
			CibaPopupTextWindow.ShowMsgWithKey("BaseSkillRemoveForbid", point, 3);
			VSAudioPlayer.PlayOneShot(VSAudio.UIError);
			eventData.dragging = false;
		}
		else if (source.type == GenericType.Turret && source.isUse)
		{
			Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, new Vector2(0, -1.25f), 0);
			CibaPopupTextWindow.ShowMsgWithKey("TurretRemoveForbid", point, 3);
			VSAudioPlayer.PlayOneShot(VSAudio.UIError);
			eventData.dragging = false;
		}
		else if (source.type == GenericType.Unit && source.isUse)
		{
			Vector2 point = CibaPopupWindowHelper.GetPopupWorldPoint(transform as RectTransform, new Vector2(0, -1.25f), 0);
			CibaPopupTextWindow.ShowMsgWithKey("UnitRemoveForbid", point, 3);
			VSAudioPlayer.PlayOneShot(VSAudio.UIError);
			eventData.dragging = false;
		}
		else
		{
			if (inDragging)
			{
				eventData.dragging = false;
				return;
			}
			
			// In-use items that reach this point, which are not skills, turrets or units, switch
			// the list to their type first.
			if( source != null && source.isUse )
				VS2FleetUIEvent.ChangeItemType(source.type);
			
			// The dragged button stops blocking raycasts so the drop target under the pointer can
			// receive OnDrop.
			GetComponent<CanvasGroup>().blocksRaycasts = false;
			VS2FleetUIEvent.BeginDrag(source);
			
			inDragging = true;
			_orignParent = transform.parent;
			// Under the page root and as the last sibling, the button is drawn above the rest of
			// the page while it follows the pointer.
			transform.SetParent(_uiRoot);
			transform.SetAsLastSibling();
		}
	}
	#endregion

	#region IDragHandler implementation
	public virtual void OnDrag(PointerEventData eventData)
	{
		if( source.type == GenericType.Base )
		{
			eventData.dragging = false;
			return ;
		}

		if (!inDragging)
			return;
		
		RectTransform r = GetComponent<RectTransform>();
		Vector3 worldPoint;
		
		// Turns the pointer's screen position into a world point on the button's plane, using the
		// press camera, and moves the button there.
		RectTransformUtility.ScreenPointToWorldPointInRectangle(r,
			eventData.position, eventData.pressEventCamera, out worldPoint);
		r.position = worldPoint;
		transform.SetAsLastSibling();

		_ClampToWindow();
	}
	#endregion

	/// <summary>
	/// Keeps the whole button inside the page root. During a drag localPosition is relative to
	/// _uiRoot, so the allowed range runs from root min minus button min to root max minus button
	/// max. Example: root (-480,-270)..(480,270) and button (-50,-50)..(50,50) give x in [-430,430]
	/// and y in [-220,220].
	/// </summary>
	void _ClampToWindow()
	{
		RectTransform r = GetComponent<RectTransform>();
		Vector3 pos = r.localPosition;
		Vector3 minPosition = _uiRoot.GetComponent<RectTransform>().rect.min - r.rect.min;
		Vector3 maxPosition = _uiRoot.GetComponent<RectTransform>().rect.max - r.rect.max;

		pos.x = Mathf.Clamp(r.localPosition.x, minPosition.x, maxPosition.x);
		pos.y = Mathf.Clamp(r.localPosition.y, minPosition.y, maxPosition.y);
		r.localPosition = pos;
	}
}
