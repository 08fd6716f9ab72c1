/*
 * Drop target in the part warehouse that takes a part dragged off the unit and uninstalls it. Drag
 * begin and end events from the hub show a tips panel and a pulsing highlight. A drop unplugs and
 * destroys the installed part object, clears its install link, saves and recalculates the unit,
 * then reloads the warehouse list.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class VSUnitEditorPartWarehouseDrop : CibaMonoBehaviour, ICibaSceneInit, IDropHandler
{
	public VSUnitEditorPartWarehouseView view;
	public Image imageDropHighlight;
	public GameObject panelDropTips;

	/// <summary>
	/// The highlight's alpha as first set, restored at each drag start because the fade tween
	/// leaves the color changed.
	/// </summary>
	private float _oldAlpha;

    public void SceneInit()
    {
		VSUnitEditorUIEvent.onPartBeginDrag += OnBeginDrag;
		VSUnitEditorUIEvent.onPartEndDrag += OnEndDrag;
    }

    void Awake()
    {
		imageDropHighlight.enabled = false;
		_oldAlpha = imageDropHighlight.color.a;
    }

	void 	Start()
	{
		panelDropTips.SetActive(false);
	}

	public 	void 	OnBeginDrag(int unit, DataPart partData)
	{
		panelDropTips.SetActive(true);

		imageDropHighlight.enabled = true;
		imageDropHighlight.color = imageDropHighlight.color.Alpha(_oldAlpha);
		// Fades to alpha 0.1 over 0.7 s and back, looping without end. SetUpdate(true) keeps it
		// running when timeScale is 0; OnEndDrag kills it.
		imageDropHighlight.DOFade(0.1f, 0.7f).SetUpdate(true).SetLoops(-1, LoopType.Yoyo);
	}

	public 	void	OnEndDrag(int unit, DataPart partData)
	{
		panelDropTips.SetActive(false);

		imageDropHighlight.DOKill();
		imageDropHighlight.enabled = false;
	}

	public 	void 	OnDrop(PointerEventData eventData)
	{
		// Drops from anything that is not a part grid button are ignored.
		var grid = eventData.pointerDrag.GetComponent<PartGridDragButton>();
		if(grid == null)
		{
			return;
		}
		if(grid.inDragging == false) // 普通点击放下
		{
			return;
		}

		grid.Drop();
		DataPart partData = grid.srcSlot.Get();
		Unit unit;
		// A positive installOn marks a part fitted to a unit. A part already in the warehouse
		// cannot be dropped here, so only the cancel sound plays.
		if(partData.installOn > 0) // 从unit卸到仓库
		{
			var part = WorldData.player.sourceList.GetPart(partData);
			unit = part.unit;

			part.PlugOut();

			Destroy(part.gameObject);
			// Cleared after the part object is destroyed, so the data now counts as stored in the
			// warehouse.
			partData.installOn = 0;
		}
		else // 根本就没有卸载的可能
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UICancel);
			return;
		}

		
		(unit as CustomUnit).SaveSlots();
		unit.Recalc();

		VSUnitEditorUIEvent.UnitRecalc();

		grid.srcSlot.Take();
		view.Reload();

		VSAudioPlayer.PlayOneShot(VSAudio.UIPartInstall);
	}
}
