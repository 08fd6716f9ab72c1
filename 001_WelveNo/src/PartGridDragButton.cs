/*
 * Shows a part in the unit editor and lets it be clicked or dragged. A drag begins only for a
 * present, non-main-frame part, and for an uninstalled part only if the current unit has power
 * left and the player base level allows it. The button then stops blocking raycasts, moves to the
 * top of the editor page root, and follows the pointer inside the root's rect. OnEndDrag or an
 * outside call to Drop puts it back under its former parent and reports the end through
 * VSUnitEditorUIEvent. Init sets the click callback and source slot; Show and Hide switch the
 * displayed part.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class PartGridDragButton : MonoBehaviour, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	public UnityEngine.UI.Image imagePartIcon;
	public UnityEngine.UI.Image imageQuality;
	public UnityEngine.UI.Image imageState;
	public UnityEngine.UI.Text textLevel;
	public UnityEngine.UI.Image imageType;
	public UnityEngine.UI.Image imageDeleteMask;

	public Sprite[] spriteState;

	private Transform _uiRoot;
	private Transform _orignParent;
	private DataPart _partData;
	private IPartSlot _srcSlot;
	private System.Action<PartGridDragButton> _onClick;

	private float _orignQualityAlpha;

	/// <summary>
	/// Clicks also read this flag: while it is true, pointer clicks and ManualClick do nothing.
	/// </summary>
	[HideInInspector]
	public bool inDragging;

	public DataPart partData
	{
		get
		{
			return _partData;
		}
	}

	public IPartSlot srcSlot
	{
		get
		{
			return _srcSlot;
		}
	}

	void Awake()
	{
		_orignQualityAlpha = imageQuality.color.a;
	}

	public void Start()
	{
		// The drag root comes from the editor page instance, so that page must exist before Start
		// runs.
		_uiRoot = VSUnitEditorPage.instance.transform;
	}

	public void Refresh()
	{
		_SetState();
	}

	public void Init(System.Action<PartGridDragButton> onClick, IPartSlot srcSlot)
	{
		_onClick = onClick;
		_srcSlot = srcSlot;
	}

	public void Hide()
	{
		_partData = null;
		gameObject.SetActive(false);
	}

	public void Show(int partId)
	{
		Show(WorldData.parts.Get(partId));
	}

	public void Show(DataPart part)
	{
		gameObject.SetActive(true);
		_partData = part;
		_SetState();
	}

	protected void _SetState()
	{
		if (_partData == null)
		{
			// spriteState needs at least one element; both branches show its first sprite.
			imageState.sprite = spriteState[0];

			imagePartIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "None");
			imageQuality.color = new Color(0, 0, 0, 0);
			if (textLevel != null)
			{
				textLevel.text = string.Empty;
			}
			imageType.enabled = false;
		}
		else
		{
			imageType.enabled = true;
			imageType.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "PartSubType/" + _partData.sub.ToString());

			string iconName = PartDefine.GetIcon(_partData.name);
			imagePartIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/PartIcon", iconName);
			if (imagePartIcon.sprite == null)
			{
				imagePartIcon.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "Unknown");
			}
			imageQuality.color = CibaColor.Alpha(PartQuality.GetColor(_partData.quality), _orignQualityAlpha);
			if (textLevel != null)
			{
				textLevel.text = _partData.level.ToString();
			}
			imageDeleteMask.gameObject.SetActive(false);
			imageState.sprite = spriteState[0];
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (_onClick != null && inDragging == false)
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
			_onClick(this);
		}
	}

	/// <summary>
	/// Same as a pointer click, but without the click sound.
	/// </summary>
	public void ManualClick()
	{
		if (_onClick != null && inDragging == false)
		{
			_onClick(this);
		}
	}

	public void Drop()
	{
		// Drop and OnEndDrag both clear inDragging, so whichever runs first restores the button
		// and the other returns early, and EndDrag is reported once per drag.
		if (!inDragging)
		{
			return;
		}

		inDragging = false;

		transform.SetParent(_orignParent);
		transform.localPosition = Vector3.zero;

		VSUnitEditorUIEvent.EndDrag(_partData);

		GetComponent<CanvasGroup>().blocksRaycasts = true;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (inDragging == false)
		{
			return;
		}

		inDragging = false;

		transform.SetParent(_orignParent);
		transform.localPosition = Vector3.zero;

		VSUnitEditorUIEvent.EndDrag(_partData);

		GetComponent<CanvasGroup>().blocksRaycasts = true;

		// Unlike Drop, ending the drag here plays the cancel sound.
		VSAudioPlayer.PlayOneShot(VSAudio.UICancel);
    }

    public void OnBeginDrag(PointerEventData eventData)
	{
		if (_partData == null)
		{
			eventData.dragging = false;
			return;
		}

		if (_partData.sub == PartSub.MainFrame)
		{
			eventData.dragging = false;
			return;
		}

		if (inDragging == true)
		{
			eventData.dragging = false;
			return;
		}

		inDragging = false;

		if (_partData.installOn == 0)
		{
			int iUnitId = VSUnitEditorUIEvent.curUnitId;
            CustomUnit cUnit = WorldData.player.sourceList.GetCustomUnit(iUnitId);

            // Example: a part costing 5 on a unit using 12 of 15 supply gives 17 > 15, so the drag
            // is refused and a message pops up at the button's position raised by half its height.
            if (PartDefine.GetPowerCost(_partData.name) + cUnit.curPowerUsed > cUnit.powerSupply)
            {
                VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                Vector2 worldPos = (Vector2)(transform.position
                    + new Vector3(0, (transform as RectTransform).rect.height / 2, 0));
                CibaPopupTextWindow.ShowMsgWithKey("NoEnoughPower", worldPos, 3.0f);
                eventData.dragging = false;
                return;
            }

            if (_partData.level > WorldData.playerBase.level)
            {
                VSAudioPlayer.PlayOneShot(VSAudio.UIError);

                Vector2 worldPos = (Vector2)(transform.position
                    + new Vector3(0, (transform as RectTransform).rect.height / 2, 0));
                CibaPopupTextWindow.ShowMsgWithKey("PartPluginLevelLimit", worldPos, 3.0f);
                eventData.dragging = false;
                return;
            }
        }

		// With raycasts off, pointer events pass through the dragged button to whatever lies
		// beneath it.
		GetComponent<CanvasGroup>().blocksRaycasts = false;

		VSUnitEditorUIEvent.BeginDrag(_partData);

		inDragging = true;

		// The former parent is saved before reparenting so the end of the drag can return the
		// button there.
		_orignParent = transform.parent;
		transform.SetParent(_uiRoot);
		transform.SetAsLastSibling();
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (_partData == null || _partData.sub == PartSub.MainFrame)
		{
			eventData.dragging = false;
			return;
		}

		if (inDragging == false)
		{
			return;
		}
		RectTransform selectRT = GetComponent<RectTransform>();

		Vector3 globalMousePos;
		// The pointer's screen position is projected onto the button's plane using the camera that
		// took the press.
		RectTransformUtility.ScreenPointToWorldPointInRectangle(selectRT, eventData.position,
			eventData.pressEventCamera, out globalMousePos);
		selectRT.position = globalMousePos;
		transform.SetAsLastSibling();
		_ClampToWindow();
	}

	void _ClampToWindow()
	{
		RectTransform rt = GetComponent<RectTransform>();
		Vector3 pos = rt.localPosition;

		Vector3 minPosition;
		// These bounds keep the button's rect inside the root's rect. They are in the root's local
		// space, which matches localPosition because the button is parented to the root during a
		// drag. Example: root rect min (-960, -540) and button rect min (-50, -50) give a lowest
		// position of (-910, -490).
		minPosition = _uiRoot.GetComponent<RectTransform>().rect.min - rt.rect.min;

		Vector3 maxPosition;
		maxPosition = _uiRoot.GetComponent<RectTransform>().rect.max - rt.rect.max;

		pos.x = Mathf.Clamp(rt.localPosition.x, minPosition.x, maxPosition.x);
		pos.y = Mathf.Clamp(rt.localPosition.y, minPosition.y, maxPosition.y);

		rt.localPosition = pos;
	}
}
