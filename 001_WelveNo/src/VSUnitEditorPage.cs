/*
 * Runs the custom-unit editor lobby page: it wires the shared editor event hub, picks which unit
 * to edit, and shows that unit's model at a spot fixed by a UI anchor. SceneInit must run first,
 * because it clears all hub delegates before this page and its children subscribe. Show then fires
 * UnitChange, which drives every subscriber through unit, layer and slot events in order. Changing
 * the slot layer swaps between the unit-info panels and the part-warehouse panels and rescales the
 * model.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;
using DG.Tweening;

public class VSUnitEditorPage : LobbyPagePanel
{
	public static VSUnitEditorPage instance;
	public GameObject panelUnitInfo;
	public GameObject panelPartWarehouse;
	public GameObject panelUnitCharPower;
	public GameObject panelUnitCharAll;
	public GameObject panelUnitName;
	public VSUnitEditorSlotRangeShowButton buttonSlotRangeShow;
	public RectTransform panelUnitModelPosInUI;
	public Transform nodeUnitModelShow;
	public Camera gameCamera;
	
	/// <summary>
	/// Keeps its value between Show calls, so a later Show with null data reselects the unit chosen
	/// last time.
	/// </summary>
	private int unitSelect = -1;

	public override void Show(string subLabel, object data, bool newOpenOrGoBack)
	{
		inPageInitShow = true;
			
		subWindow = subLabel;
		this.data = data;
		
		ClearSubWindowBackupStack();
		_ShowPageGO();

		mainLabelButtonInfo.Clear();
		mainLabelButtonInfo.Add(new SPageLabelButtonInfo("PartWarehouse", OnClickPartWarehouse));
		MainLabelAddGoBack();
	
		// Opening straight on the warehouse label shows that sub-window instead of the default
		// page UI.
		if(subLabel == "PartWarehouse")
		{
			PartWarehouseMsgBox.ShowSubWindow();
		}
		else
		{
			_ShowDefaultPageUI();
		}
		if(data != null)
		{
			unitSelect = (int)data;
		}

		// Only positive ids count as a selection; otherwise the first id in the player's custom
		// unit list is used, so that list must not be empty.
		if(unitSelect > 0)
		{
			VSUnitEditorUIEvent.UnitChange(unitSelect, SlotLayer.None);
		}
		else
		{
			VSUnitEditorUIEvent.UnitChange(WorldData.player.customUnits.unitIdList[0], SlotLayer.None);
		}


		WorldData.player.sourceList.CustomUnitCreate();

		// A null camera treats the anchor as a screen-space overlay element. Its screen point is
		// pushed to the near clip plane and turned back into world space with Z0 applied, so the
		// model sits behind the UI anchor.
		Vector3 sp = RectTransformUtility.WorldToScreenPoint(null, panelUnitModelPosInUI.position);
		sp.z = gameCamera.nearClipPlane;
		nodeUnitModelShow.position = gameCamera.ScreenToWorldPoint(sp).Z0();

		Time.timeScale = 1;

        inPageInitShow = false;
    }

    public override void Hide()
    {
		// The push is queued before the page closes, and ShowCustomUnit is then called with id 0
		// on the model node.
		WorldData.customUnits.LazyPush();

        base.Hide();
		WorldData.player.sourceList.ShowCustomUnit(0, nodeUnitModelShow);
    }

    public override void SceneInit()
    {
		// Init wipes every hub delegate, so it has to come before these subscriptions and the
		// child SceneInit calls, or their handlers would be lost.
		VSUnitEditorUIEvent.Init();
		VSUnitEditorUIEvent.onUnitChange += OnUnitChange;
		VSUnitEditorUIEvent.onSlotLayerChangePre += OnSlotLayerChangePre;
		// Passing true includes inactive children, so hidden panels still subscribe.
		foreach(ICibaSceneInit si in GetComponentsInChildren<ICibaSceneInit>(true))
		{
			si.SceneInit();
		}
    }

	void Awake()
	{
		instance = this;
	}

	public  void	ShowUnitInfo()
	{
		panelPartWarehouse.SetActive(false);
		panelUnitInfo.SetActive(true);
		panelUnitCharPower.SetActive(false);
		panelUnitCharAll.SetActive(true);
		panelUnitName.SetActive(true);
	}
	
	public  void	ShowPartWarehouse()
	{
		panelPartWarehouse.SetActive(true);
		panelUnitInfo.SetActive(false);
		panelUnitCharPower.SetActive(true);
		panelUnitCharAll.SetActive(false);
		panelUnitName.SetActive(false);
	}

	public 	void 	OnUnitChange	(int unitId)
	{
		WorldData.player.sourceList.ShowCustomUnit(unitId, nodeUnitModelShow);
	}

	/// <summary>
	/// Runs before onSlotLayerChange subscribers. None brings back the info panels at scale 2;
	/// Offence uses the warehouse at 1.75; any other layer uses 2.5. Z stays 1 in every case.
	/// </summary>
	public 	void 	OnSlotLayerChangePre	(int unitId, SlotLayer slotLayer)
	{
		var customUnit = WorldData.player.sourceList.GetCustomUnit(unitId);

		customUnit.rootPart.ShowLayer(slotLayer);
		
		if(slotLayer == SlotLayer.None)
		{
			ShowUnitInfo();
			customUnit.transform.localScale = new Vector3(2, 2, 1);
		}
		else
		{
			ShowPartWarehouse();
			switch(slotLayer)
			{
				case SlotLayer.Offence:
					customUnit.transform.localScale = new Vector3(1.75f, 1.75f, 1);
					break;
				default:
					customUnit.transform.localScale = new Vector3(2.5f, 2.5f, 1);
					break;
			}
		}
	}

	void OnClickPartWarehouse()
	{
		PartWarehouseMsgBox.ShowSubWindow();
	}
}
