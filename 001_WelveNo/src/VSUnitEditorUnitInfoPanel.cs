/*
 * Keeps the AssembleUnitInfo_MainPanel on this object showing the current unit. It redraws on
 * every layer change and on every recalculation from the hub.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(AssembleUnitInfo_MainPanel))]
public class VSUnitEditorUnitInfoPanel : MonoBehaviour, ICibaSceneInit
{
	CanvasGroup canvasGroup;

	public void SceneInit()
	{
		VSUnitEditorUIEvent.onUnitChange += OnUnitChange;
		VSUnitEditorUIEvent.onUnitRecalc += OnUnitRecalc;
		VSUnitEditorUIEvent.onSlotLayerChange += OnSlotLayerChange;
	}

    void Awake()
    {
		canvasGroup = GetComponent<CanvasGroup>();
    }

	/// <summary>
	/// UnitChange always fires the layer events after the unit event, so this redraw also covers a
	/// switch to another unit.
	/// </summary>
	void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
	{
		var unit = WorldData.player.sourceList.GetCustomUnit(unitId);
		GetComponent<AssembleUnitInfo_MainPanel>().Show(unit);
	}

    void	OnUnitChange(int unitId)
    {
    }

	void	OnUnitRecalc(int unitId)
	{
		var unit = WorldData.player.sourceList.GetCustomUnit(unitId);
		GetComponent<AssembleUnitInfo_MainPanel>().Show(unit);
	}
}
