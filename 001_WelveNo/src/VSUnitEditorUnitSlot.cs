/*
 * One slot frame in the unit editor. It shows the part installed in a Slot, or an icon of the part
 * type the slot accepts, takes dropped part buttons and opens part info on click. Awake creates a
 * child PartGridDragButton that lives as long as the frame; Set binds a Slot and Free unbinds it
 * before pooling. While enabled, the frame listens to the editor's drag events and highlights
 * itself when it can take the dragged part. OnDrop moves or swaps parts between the source frame
 * and this one, then saves and recalculates the unit. On the weapon layer, Update draws a line to
 * the slot while ranges are shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VSUnitEditorUnitSlot : MonoBehaviour, IDropHandler, IPointerClickHandler, IPartSlot
{
    public GameObject prefabPartGridDragButton;
    public LineRenderer lineRenderer;

    public Image imageType;
    public Image imageDropHighlight;

    /// <summary>
    /// Restored at the start of each drag, since the looping fade pulls the alpha down toward 0.1.
    /// </summary>
    private float _oldHighlightAlpha; // DropHighlight原初的透明度

    private Slot _slot;
    private PartGridDragButton _partButton;
    public PartGridDragButton partButton { get { return _partButton; } }

    private SlotShowPosition _showPosition;

    /// <summary>
    /// Two level-up entries, built with the arguments 10 and 1, are passed to the part info popup;
    /// each runs OperButton_OnClickLevelUp_Post afterwards.
    /// </summary>
    private OperButtonInfo[] _buttonInfos;

    /// <summary>
    /// Remembers whether range and line are shown, so _SetLine acts only when the toggle's state
    /// changes.
    /// </summary>
    private bool _showRangeAndLine;

    private void Awake()
    {
        // The drag button is instantiated rather than pooled and starts hidden until Set finds an
        // installed part.
        GameObject obj = Instantiate(prefabPartGridDragButton);
        obj.name = prefabPartGridDragButton.name;
        obj.transform.SetParent(transform);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(false);
        _partButton = obj.GetComponent<PartGridDragButton>();
        _partButton.Init(PartButton_OnClick, this);

        _buttonInfos = new OperButtonInfo[]
        {
            new PartInfoOperButtonInfoLevel (10, OperButton_OnClickLevelUp_Post),
            new PartInfoOperButtonInfoLevel(1, OperButton_OnClickLevelUp_Post),
        };
        imageDropHighlight.enabled = false;
        _oldHighlightAlpha = imageDropHighlight.color.a;
        lineRenderer.enabled = false;
    }

    public void OnBeginDrag(int unit, DataPart partData)
    {
        // A frame lights up only when its accepted type equals the dragged part's sub type and it
        // is not already showing that part; the frame whose part is being dragged dims to half
        // alpha. The unscaled yoyo fade loops until OnEndDrag kills it.
        if (partData.sub == _slot.slotEnable && partData != _partButton.partData)
        {
            transform.DOScale(1.15f, 0.25f);
            imageDropHighlight.enabled = true;
            imageType.enabled = true;
            imageDropHighlight.color = CibaColor.Alpha(imageDropHighlight.color, _oldHighlightAlpha);
            imageDropHighlight.DOFade(0.1f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
            GetComponent<CanvasGroup>().alpha = 1;
        }
        else
        {
            imageType.enabled = false;
            imageDropHighlight.enabled = false;
            GetComponent<CanvasGroup>().alpha = 0.5f;
        }
    }

    public void OnEndDrag(int unit, DataPart partData)
    {
        transform.DOScale(1f, 0.25f);
        imageDropHighlight.DOKill();
        imageDropHighlight.enabled = false;
        GetComponent<CanvasGroup>().alpha = 1f;
    }

    private void OnEnable()
    {
        // Because subscription follows OnEnable and OnDisable, inactive pooled frames get no drag
        // events.
        VSUnitEditorUIEvent.onPartBeginDrag += OnBeginDrag;
        VSUnitEditorUIEvent.onPartEndDrag += OnEndDrag;
        lineRenderer.enabled = false;
    }

    private void OnDisable()
    {
        VSUnitEditorUIEvent.onPartBeginDrag -= OnBeginDrag;
        VSUnitEditorUIEvent.onPartEndDrag -= OnEndDrag;
    }

    public void Refresh()
    {
        _partButton.Refresh();
    }

    public void Set(Slot slot, SlotShowPosition showPosition)
    {
        _slot = slot;
        _showPosition = showPosition;

        // With a part installed, the button shows it by id and the type icon hides; an empty slot
        // shows the icon loaded for slot.slotEnable.
        if (_slot.partPlugin != null)
        {
            _partButton.gameObject.SetActive(true);
            _partButton.Show(_slot.partPlugin.id);
            imageType.enabled = false;
        }
        else
        {
            _partButton.gameObject.SetActive(false);
            imageType.enabled = true;
            imageType.sprite = CibaResourceManager.instance.LoadAsset<Sprite>("GUI/CommonIcon", "PartSubType/" + slot.slotEnable);
        }
    }

    private void Update()
    {
        _SetLine();
    }

    /// <summary>
    /// Works on a frame that was never Set: the null checks skip the button and the range call.
    /// </summary>
    public void Free()
    {
        if (_partButton != null)
            _partButton.gameObject.SetActive(false);
        _showRangeAndLine = false;
        if (_slot != null)
        {
            _slot.HideRange(false);
        }
        _HideLine();
        _slot = null;
    }

    private void _ShowLine()
    {
        lineRenderer.enabled = true;
        RectTransform rect = transform as RectTransform;
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corners 0 and 2
        // give the left/bottom and right/top edges.
        Vector3[] corners = new Vector3[4];
        rect.GetWorldCorners(corners);
        float l = corners[0].x;
        float r = corners[2].x;
        float b = corners[0].y;
        float t = corners[2].y;
        // The line starts at the frame edge facing the slot: the middle of the right edge for
        // Inside, of the left edge for Right, of the top for Bottom and of the bottom for TopLeft
        // and TopRight; other positions set no points.
        if (_showPosition == SlotShowPosition.Inside)
        {
            Vector3 linePoint = new Vector3(r, (b + t) / 2);
            //由于之前的ui根transform.position依靠计算出来，所以新的没有z值了，很多坐标必须根据之前的计算规则算，就会只有x和y值，无法准确得到世界坐标，必须采用相机算法转换
            //采用相机算法计算世界坐标
			Vector3 screenPoint = RectTransformUtility.WorldToScreenPoint(null, linePoint);
            Camera cam = Camera.main;
            // With the near-plane depth, ScreenToWorldPoint returns a point just in front of the
            // main camera; z is then zeroed to match the flattened UI positions.
            screenPoint.z = cam.nearClipPlane;
			Vector3 worldPosition = cam.ScreenToWorldPoint(screenPoint);
            worldPosition.z = 0;
            lineRenderer.SetPosition(0, worldPosition);
            // Both points are set only when the line is shown, so later moves of the frame or slot
            // are not followed until the toggle goes off and on again.
            lineRenderer.SetPosition(1, _slot.transform.position);
        }
        else if (_showPosition == SlotShowPosition.Right)
        {
            Vector3 linePoint = new Vector3(l, (b + t) / 2);
            Vector3 screenPoint = RectTransformUtility.WorldToScreenPoint(null, linePoint);
            Camera cam = Camera.main;
            screenPoint.z = cam.nearClipPlane;
			Vector3 worldPosition = cam.ScreenToWorldPoint(screenPoint);
            worldPosition.z = 0;
			lineRenderer.SetPosition(0, worldPosition);
			lineRenderer.SetPosition(1, _slot.transform.position);
        }
        else if (_showPosition == SlotShowPosition.Bottom)
        {
            Vector3 linePoint = new Vector3((l + r) / 2, t);
			Vector3 screenPoint = RectTransformUtility.WorldToScreenPoint(null, linePoint);
            Camera cam = Camera.main;
            screenPoint.z = cam.nearClipPlane;
			Vector3 worldPosition = cam.ScreenToWorldPoint(screenPoint);
            worldPosition.z = 0;
			lineRenderer.SetPosition(0, worldPosition);
			lineRenderer.SetPosition(1, _slot.transform.position);
        }
        else if (_showPosition == SlotShowPosition.TopLeft || _showPosition == SlotShowPosition.TopRight)
        {
            Vector3 linePoint = new Vector3((l + r) / 2, b);
			Vector3 screenPoint = RectTransformUtility.WorldToScreenPoint(null, linePoint);
            Camera cam = Camera.main;
            screenPoint.z = cam.nearClipPlane;
			Vector3 worldPosition = cam.ScreenToWorldPoint(screenPoint);
            worldPosition.z = 0;
			lineRenderer.SetPosition(0, worldPosition);
			lineRenderer.SetPosition(1, _slot.transform.position);
        }
    }

    private void _HideLine()
    {
        lineRenderer.enabled = false;
    }

    private void _SetLine()
    {
        // Only slots shown on the Weapon layer react; the toggle is read every frame from the
        // editor page's range button.
        if (!_slot.ShowInLayer(SlotLayer.Weapon))
        {
            return;
        }
        // Example: when the toggle turns on, the first Update shows the range and line once; later
        // Updates do nothing until it turns off, which calls HideRange(true) and hides the line.
        if (VSUnitEditorPage.instance.buttonSlotRangeShow.showRange)
        {
            if (!_showRangeAndLine)
            {
                _showRangeAndLine = true;
                _slot.ShowRange();
                _ShowLine();
            }
        }
        else
        {
            if (_showRangeAndLine)
            {
                _showRangeAndLine = false;
                _slot.HideRange(true);
                _HideLine();
            }
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        // The drop is ignored unless it comes from another PartGridDragButton that is still
        // dragging and whose part type matches this slot.
        PartGridDragButton button = eventData.pointerDrag.GetComponent<PartGridDragButton>();
        if (button == null)
        {
            return;
        }
        if (button == _partButton)
        {
            return;
        }
        if (_slot.slotEnable != button.partData.sub)
        {
            return;
        }
        if (!button.inDragging)
        {
            return;
        }
        button.Drop();
        DataPart part = button.srcSlot.Get();
        Part partEquip = null;
        Unit composit = null;
        // Three cases follow. If the slot is occupied and the dragged part is installed, both
        // parts are unplugged and swapped, and each frame shows the other's data. If the slot is
        // occupied and the part is not installed, a new Part is created and plugged in here, and
        // the displaced part's object is destroyed, its installOn reset to 0 and its data sent to
        // the source frame. If the slot is empty, the part is moved or created, plugged in, and
        // the source frame is emptied with Take.
        if (_slot.partPlugin != null)
        {
            if (part.installOn > 0)
            {
                Part partDrag = WorldData.player.sourceList.GetPart(part);
                DataPart partDataDrag = part;
                Slot slotDrag = partDrag.slotPlug;
                partDrag.PlugOut();
                Part partSlot = _slot.partPlugin;
                DataPart partDataSlot = WorldData.parts.Get(partSlot.id);
                Slot slotSlot = _slot;
                partSlot.PlugOut();
                partDrag.PlugIn(slotSlot);
                // Both parts are unplugged before either is plugged in, so neither target slot is
                // still occupied when PlugIn runs.
                partSlot.PlugIn(slotDrag);
                partEquip = partDrag;
                composit = partEquip.unit;
                Put(partDataDrag);
                button.srcSlot.Put(partDataSlot);
            }
            else
            {
                Part partDrag = Part.CreateSinglePartForShow(part);
                DataPart partDataDrag = part;
                Part partSlot = _slot.partPlugin;
                DataPart partDataSlot = WorldData.parts.Get(partSlot.id);
                Slot slotSlot = _slot;
                partSlot.PlugOut();
                partDrag.PlugIn(slotSlot);
                partEquip = partDrag;
                composit = partEquip.unit;
                partDataDrag.installOn = (composit as CustomUnit).customUnitId;
                GameObject.Destroy(partSlot.gameObject);
                partDataSlot.installOn = 0;
                Put(partDataDrag);
                button.srcSlot.Put(partDataSlot);
            }
        }
        else
        {
            if (part.installOn > 0)
            {
                partEquip = WorldData.player.sourceList.GetPart(part);
                partEquip.PlugOut();
            }
            else
            {
                partEquip = Part.CreateSinglePartForShow(part);
            }
            partEquip.PlugIn(_slot);
            composit = partEquip.unit;
            part.installOn = (composit as CustomUnit).customUnitId;
            button.srcSlot.Take();
            Put(part);
        }
        (composit as CustomUnit).SaveSlots();
        composit.Recalc();
        VSUnitEditorUIEvent.UnitRecalc();
        VSAudioPlayer.PlayOneShot(VSAudio.UIPartInstall);
    }

    /// <summary>
    /// Clicking the frame, clicking its part button or starting a drag all make this slot current
    /// through SlotChange.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        VSUnitEditorUIEvent.SlotChange(_slot);
    }

    public void PartButton_OnBeginDrag(PartGridDragButton button)
    {
        VSUnitEditorUIEvent.SlotChange(_slot);
    }

    public void PartButton_OnClick(PartGridDragButton button)
    {
        // The popup is anchored half the button's rect height below the button's position.
        PartInfoPopupWindow.Show((button.transform.position - new Vector3(0, (button.transform as RectTransform).rect.height / 2)))
            .Show(button.partData, _slot, _buttonInfos, PartInfoShowFlag.LevelUpPrice);
        VSUnitEditorUIEvent.SlotChange(_slot);
    }

    public void OperButton_OnClickLevelUp_Post(AlviTec.CibaButton button)
    {
        // After a level-up, both the frame's button and the popup panel refresh before UnitRecalc
        // informs the other views.
        _partButton.Refresh();

        (button as PartInfoOperButton).panelPartInfo.Refresh();
        VSUnitEditorUIEvent.UnitRecalc();
    }

    public void OperButton_OnClickClose(PartInfoOperButton button)
    {
        PartInfoPopupWindow.Hide();
    }

    /// <summary>
    /// Take, Put and Get are the exchange OnDrop uses on the source frame: Take hides the button,
    /// Put shows the given data and Get returns what the button holds.
    /// </summary>
    public void Take()
    {
        _partButton.Hide();
    }

    public void Put(DataPart partData)
    {
        _partButton.Show(partData);
    }

    public DataPart Get()
    {
        return _partButton.partData;
    }
}
