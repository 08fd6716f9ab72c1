/*
 * Keeps the unit info panel in sync with the assembly screen. Once SceneInit subscribes it, a unit
 * change, layer change or recalculation looks up the player's custom unit by id and redraws the
 * AssembleUnitInfo_MainPanel on the same object, which RequireComponent guarantees exists.
 */
using UnityEngine;

[RequireComponent(typeof(AssembleUnitInfo_MainPanel))]
public class VSUnitViewUnitInfoPanel : MonoBehaviour, ICibaSceneInit
{

	#region implemented abstract members of ICibaSceneInit

	public void SceneInit ()
	{
		VSUnitViewUIEvent.onUnitChange += OnUnitChange;
		VSUnitViewUIEvent.onUnitRecalc += OnUnitRecalc;
		VSUnitViewUIEvent.onSlotLayerChange += OnSlotLayerChange;
	}

	#endregion

	void Awake ()
	{
	}

	void OnSlotLayerChange (int unitId, SlotLayer slotLayer)
	{
		var unit = VSUnitViewUIEvent.player.sourceList.GetCustomUnit (unitId);
		GetComponent<AssembleUnitInfo_MainPanel> ().Show (unit);
	}

	void OnUnitChange (int unitId)
	{
		var unit = VSUnitViewUIEvent.player.sourceList.GetCustomUnit (unitId);
		GetComponent<AssembleUnitInfo_MainPanel> ().Show (unit);
	}

	void OnUnitRecalc (int unitId)
	{
		var unit = VSUnitViewUIEvent.player.sourceList.GetCustomUnit (unitId);
		GetComponent<AssembleUnitInfo_MainPanel> ().Show (unit);
	}
}
