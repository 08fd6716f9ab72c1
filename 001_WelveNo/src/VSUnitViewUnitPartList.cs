/*
 * Builds one slot frame per visible part slot of the current unit whenever the slot layer changes.
 * Each instance is set to one SlotShowPosition. The Inside instance handles every layer except
 * Hull and places frames over the slots' projected screen positions. The other instances handle
 * only the Hull layer; they add the slots whose own showPosition matches theirs and leave
 * placement to the parent. Frames come from CibaGameObjectPool and return to it, so _Set releases
 * every child before refilling.
 */
using UnityEngine;

public class VSUnitViewUnitPartList : MonoBehaviour, ICibaSceneInit
{
	public int maxSlotFrameCount = 5;

	public SlotShowPosition showPosition;

	public GameObject prefabPartSlotFrame;

	private int curUnitId = -1;

	private SlotLayer curSlotLayer;

	#region implemented abstract members of ICibaSceneInit

	public void SceneInit ()
	{
		VSUnitViewUIEvent.onSlotLayerChange += OnSlotLayerChange;
	}

	#endregion

	// Use this for initialization
	void Awake ()
	{
		//清空子物体
		for (int i = transform.childCount - 1; i >= 0; i--) {
			// Immediate destruction leaves no children for _Set, which expects every child to
			// carry a VSUnitViewUnitSlot.
			DestroyImmediate (transform.GetChild (i).gameObject);
		}
	}

	void OnSlotLayerChange (int unitId, SlotLayer slotLayer)
	{
		curSlotLayer = slotLayer;
		curUnitId = unitId;
		_Set ();
	}

	void _Set ()
	{
		//清空子物体
		for (int i = transform.childCount - 1; i >= 0; i--) {
			// Free runs before pooling, so the frame hides its range and line and drops its slot
			// reference.
			transform.GetChild (i).GetComponent<VSUnitViewUnitSlot> ().Free ();
			CibaGameObjectPool.Free (transform.GetChild (i).gameObject);
		}

		if (showPosition == SlotShowPosition.Inside) {
			if (curSlotLayer != SlotLayer.Hull) {
				_FillSlotFrameInside ();
			}
		} else {
			if (curSlotLayer == SlotLayer.Hull) {
				_FillSlotFrameHull ();
			}
		}
	}

	void _FillSlotFrameInside ()
	{
		var unit = VSUnitViewUIEvent.player.sourceList.GetCustomUnit (curUnitId);
		var slots = unit.rootPart.GetComponentsInChildren<Slot> ();

		for (int i = 0; i < slots.Length; i++) {
			if (slots [i].ShowInLayer (curSlotLayer)) {
				var go = CibaGameObjectPool.Get (prefabPartSlotFrame);
				go.name = prefabPartSlotFrame.name;
				go.transform.SetParent (transform);
				go.transform.localScale = Vector3.one;

				//计算插槽投影到UI界面上的位置
				var mainCamera = Camera.main;
				var posScreen = mainCamera.WorldToScreenPoint (slots [i].transform.position);
				Vector3 posWorld;
				// A null camera treats the canvas as screen-space overlay; z is then zeroed to
				// keep the frame on the canvas plane.
				RectTransformUtility.ScreenPointToWorldPointInRectangle ((RectTransform)transform, posScreen, null, out posWorld);
				posWorld.z = 0;
				go.transform.position = posWorld;

                go.GetComponent<VSUnitViewUnitSlot> ().Set (slots [i], showPosition);
			}
		}

		// The Defence layer also gets one extra frame for the unit's root slot. It is placed at
		// the root part's child named Center or, when there is none, at the unit's own position.
		if (curSlotLayer == SlotLayer.Defence) {
			var go = CibaGameObjectPool.Get (prefabPartSlotFrame);
			go.name = prefabPartSlotFrame.name;
			go.transform.SetParent (transform);
			go.transform.localScale = Vector3.one;

			//计算插槽投影到UI界面上的位置
			var mainCamera = Camera.main;
			var center = unit.rootPart.transform.Find ("Center");
			if (center == null) {
				center = unit.transform;
			}
			var posScreen = mainCamera.WorldToScreenPoint (center.position);
			Vector3 posWorld;
			RectTransformUtility.ScreenPointToWorldPointInRectangle ((RectTransform)transform, posScreen, null, out posWorld);
			posWorld.z = 0;
			go.transform.position = posWorld;

			go.GetComponent<VSUnitViewUnitSlot> ().Set (unit.rootSlot, showPosition);
		}
	}

	void _FillSlotFrameHull ()
	{
		var unit = VSUnitViewUIEvent.player.sourceList.GetCustomUnit (curUnitId);
		var slots = unit.rootPart.GetComponentsInChildren<Slot> ();

		for (int i = 0; i < slots.Length; i++) {
			if (slots [i].ShowInLayer (curSlotLayer)) {
				if (slots[i].showPosition == showPosition) {
					var go = CibaGameObjectPool.Get (prefabPartSlotFrame);
					go.name = prefabPartSlotFrame.name;
					go.transform.SetParent (transform);
					go.transform.localScale = Vector3.one;
					go.GetComponent<VSUnitViewUnitSlot> ().Set (slots [i], showPosition);
				}
			}
		}
	}
}
