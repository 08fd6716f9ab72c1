/*
 * Opponent-side fleet info panel that rebuilds its five unit slots for any player and shows a
 * fleet description popup. Awake checks the slot layout, then wires the fleet-type icon and the
 * fleet name's Button to the same popup handler. Init records the fleet and player, replaces all
 * grid buttons with fresh ones picked by player type, and lets the base _SetUnits fill them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSCruiseFleetOppInfoPanel : VSCruiseFleetInfoPanel
{
	public GameObject	prefabUnitComputerGridButton;

	protected override void Awake()
	{
		// With any other slot count, Awake returns before wiring either listener.
		if (slotsNode.childCount != 5)
		{
			Debug.LogError("VSCruiseFleetGridPanel: slotsNode.childCount != VSConst.battleCruiseUnitArraySlotCount");
			return;
		}

		if (buttonFleetTypeIcon != null)
		{
			buttonFleetTypeIcon.onClick.AddListener(OnClickFleetType);
		}

		if (textFleetName != null)
		{
			var btn = textFleetName.GetComponent<Button>();
			if (btn != null)
			{
				btn.onClick.AddListener(OnClickFleetType);
			}
		}
	}

	public override void Init(int fleetId, PlayerData player)
	{
		_fleetId = fleetId;
		_player = player;

		// Old buttons are destroyed first so repeated Init calls on a reused panel do not stack
		// slots.
		for (int i = 0; i < _gridButtons.Count; i++)
		{
			Destroy(_gridButtons[i].gameObject);
		}
		_gridButtons.Clear();
		for (int i = 0; i < VSConst.battleCruiseUnitArraySlotCount; i++)
		{
			// Computer players get their own grid-button prefab; every other player type uses the
			// base prefab.
			GameObject go = Instantiate<GameObject>(player.playerType != PlayerType.Computer ? prefabUnitGridButton : prefabUnitComputerGridButton);
			go.transform.SetParent(slotsNode.GetChild(i));
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			(go.transform as RectTransform).offsetMax = Vector2.zero;
			(go.transform as RectTransform).offsetMin = Vector2.zero;
			_gridButtons.Add(go.GetComponent<GenericUnitGridButton>());
		}
		var fleet = _player.cruiseFleets.Get(fleetId);
		_SetUnits();
	}

	protected override void OnClickFleetType()
	{
		DataCruiseFleet fleet = _player.cruiseFleets.Get(_fleetId);
		string msg = string.Empty;
		// Computer fleets are described with the fleet's own name. Others use CruiseFleetTypeDesc
		// with "i" plus the id (for example "i2"), and real or simulated players also get the
		// fleet name as a first line.
		if (_player.playerType == PlayerType.Computer)
		{
			msg = CibaLocalization.Get("CruiseFleetPVETypeDesc", fleet.name);
		}
		else
		{
			msg = CibaLocalization.Get("CruiseFleetTypeDesc", "i" + _fleetId);
		}
		if (_player.playerType == PlayerType.RealPlayer || _player.playerType == PlayerType.SimPlayer)
		{
			msg = VSUtils.GetCruiseFleetName2l(fleet, _player) + "\n" + msg;
		}
		// The popup is placed from the fleet-type icon's rect even when the name was clicked.
		Vector2 pos = CibaPopupWindowHelper.GetPopupWorldPoint(buttonFleetTypeIcon.transform as RectTransform, new Vector2(0f, 1f));
		CibaPopupTextWindow.ShowMsg(msg, pos, 3f);
	}
}
