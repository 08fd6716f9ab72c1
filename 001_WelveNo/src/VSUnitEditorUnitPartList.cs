/*
 * Builds the slot frames for the unit being edited each time the slot layer changes. SceneInit
 * subscribes to the layer-change event. Each change records the unit id and layer, frees and pools
 * every existing frame, then refills. A list set to Inside fills only for a layer other than None
 * and puts each frame over its slot on screen. Any other position fills only for None and leaves
 * placement to the parent layout.
 */
using UnityEngine;

public class VSUnitEditorUnitPartList : MonoBehaviour, ICibaSceneInit
{
    public SlotShowPosition showPosition;
    public GameObject prefabPartSlotFrame;

    private SlotLayer curSlotLayer;
    /// <summary>
    /// Stays -1 until the first layer-change event arrives.
    /// </summary>
    private int curUnitId = -1;
    public int maxSlotFrameCount = 5;

    public void SceneInit()
    {
        VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;
    }

    private void Awake()
    {
        // Removes children placed in the editor, so every child _Set later walks is a pooled frame
        // with a VSUnitEditorUnitSlot; walking backwards keeps indices valid while children are
        // destroyed immediately.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    private void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
    {
        curSlotLayer = slotLayer;
        curUnitId = unitId;

        _Set();
    }

    private void _Set() // 填充格子
    {
        // Walks backwards so the indices stay valid if returning a frame to the pool removes it
        // from this transform.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            VSUnitEditorUnitSlot slot = transform.GetChild(i).GetComponent<VSUnitEditorUnitSlot>();
            slot.Free();
            CibaGameObjectPool.Free(transform.GetChild(i).gameObject);
        }
        // Example: an Inside list on the Weapon layer calls _FillSlotFrameInside and the same list
        // on None stays empty, while a Right list shows frames only on None.
        if (showPosition == SlotShowPosition.Inside)
        {
            if (curSlotLayer != SlotLayer.None)
            {
                _FillSlotFrameInside();
            }
        }
        else
        {
            if (curSlotLayer == SlotLayer.None)
            {
                _FillSlotFrameHull();
            }
        }
    }

    private void _FillSlotFrameInside()
    {
        CustomUnit unit = WorldData.player.sourceList.GetCustomUnit(curUnitId);
        // Collects the active Slot components under the root part, including the slots of nested
        // parts; the layer check below decides which get a frame.
        Slot[] slots = unit.rootPart.GetComponentsInChildren<Slot>();
        for (int i = 0; i < slots.Length; i++)
        {
            if (!slots[i].ShowInLayer(curSlotLayer))
            {
                continue;
            }
            GameObject obj = CibaGameObjectPool.Get(prefabPartSlotFrame);
            obj.name = prefabPartSlotFrame.name;        
            obj.transform.SetParent(transform);
            obj.transform.localScale = Vector3.one; 

            // 在canvas下，如果用三维的坐标去换算，会出现各种莫名奇妙的位置偏差，所以这里先将含z的点转换为屏幕上的二维点，再转换回世界二维点吧
            Camera camera = Camera.main;
            Vector3 screenPoint = camera.WorldToScreenPoint(slots[i].transform.position);
            // A null camera makes the rectangle conversion use the overlay mapping, so the screen
            // point lands in this list's canvas space before z is flattened.
            RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, screenPoint, null, out Vector3 worldPosition);
            worldPosition.z = 0;

			obj.transform.position = worldPosition;

            obj.GetComponent<VSUnitEditorUnitSlot>().Set(slots[i], showPosition);
        }
        // The Defence layer adds one more frame for the unit's rootSlot, placed at the root part's
        // child named "Center", or at the unit's own transform when that child is missing.
        if (curSlotLayer == SlotLayer.Defence)
        {
            GameObject obj = CibaGameObjectPool.Get(prefabPartSlotFrame);
            obj.name = prefabPartSlotFrame.name;       
            obj.transform.SetParent(transform);
            obj.transform.localScale = Vector3.one;      

            // 在canvas下，如果用三维的坐标去换算，会出现各种莫名奇妙的位置偏差，所以这里先将含z的点转换为屏幕上的二维点，再转换回世界二维点吧
            Camera camera = Camera.main;
            Transform posTransform = unit.rootPart.transform.Find("Center");
            if (posTransform == null)
            {
                posTransform = unit.transform;
            }
            Vector3 screenPoint = camera.WorldToScreenPoint(posTransform.position);
            RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, screenPoint, null, out Vector3 worldPosition);
            worldPosition.z = 0;

			obj.transform.position = worldPosition;

            obj.GetComponent<VSUnitEditorUnitSlot>().Set(unit.rootSlot, showPosition);
        }
    }

    private void _FillSlotFrameHull()
    {
        CustomUnit unit = WorldData.player.sourceList.GetCustomUnit(curUnitId);
        Slot[] slots = unit.rootPart.GetComponentsInChildren<Slot>();
        for (int i = 0; i < slots.Length; i++)
        {
            // A slot gets a frame only if it shows in the current layer and declares this list's
            // show position; no position is set here, so the layout places the frames.
            if (slots[i].ShowInLayer(curSlotLayer) && slots[i].showPosition == showPosition)
            {
                GameObject obj = CibaGameObjectPool.Get(prefabPartSlotFrame);
                obj.name = prefabPartSlotFrame.name;      
                obj.transform.SetParent(transform);
                obj.transform.localScale = Vector3.one;     
                obj.GetComponent<VSUnitEditorUnitSlot>().Set(slots[i], showPosition);
            }
        }
    }
}
