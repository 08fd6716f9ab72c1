/*
 * One PVP record row: the opponent is rebuilt into its own PlayerData and shown beside the
 * player's fleet, with a win or lose background.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using WelveNo;

public class VSCruisePVPRecordItemPanel : MonoBehaviour
{
	public VSCruiseFleetInfoPanel panelFleetInfo;
	public VSCruiseFleetOppInfoPanel panelOppFleetInfo;
	public GameObject goWinBackground;
	public GameObject goLoseBackground;

	public Button buttonDelete;

	protected DataCruisePVPRecord _pvpRecord;
	protected PlayerData _player;
	protected int _fleetId;

	protected void Awake()
	{
		buttonDelete.onClick.AddListener(OnClickDelete);
	}

	public void Init(DataCruisePVPRecord pvpRecord)
	{
		_pvpRecord = pvpRecord;

		_player = new PlayerData();
		_player.LoadCruiseFleetPVP(pvpRecord.oppPVPFleetData);
		_player.LoadSourceList();
		_player.CalcGlobal();

		_fleetId = _player.cruiseFleets.Get().id;

		panelFleetInfo.Init(pvpRecord.myFleetId, WorldData.player);
		panelOppFleetInfo.Init(_fleetId, _player);
		goWinBackground.SetActive(pvpRecord.isWin);
		goLoseBackground.SetActive(!pvpRecord.isWin);
	}

	private void OnClickDelete()
	{
		// Deletion is requested against the shared list in VSCruisePVPRecordMainPanel, and the row
		// is destroyed at once without waiting for the response.
		DataAPI.CruisePVPRecord_Delete(VSCruisePVPRecordMainPanel.pvpRecordList, _pvpRecord);
		Destroy(gameObject);
	}
}
