/*
 * Shows one defence notice: both fleets, a win or lose background, and a reward panel that is
 * visible only for wins.
 */
using UnityEngine;


public class VSCruisePVPNoticeItemPanel : MonoBehaviour
{
	public VSCruiseFleetInfoPanel panelFleetInfo;
	public VSCruiseFleetOppInfoPanel panelOppFleetInfo;
	public RewardGridListPanel panelRewardGridList;
	public GameObject goWinBackground;
	public GameObject goLoseBackground;

	public GameObject goRewardPanel;

	protected DataCruisePVPRecord _pvpRecord;
	protected PlayerData _player;
	protected int _fleetId;

	protected void Awake()
	{
	}

	public void Init(DataCruisePVPRecord pvpRecord, IReward reward)
	{
		_pvpRecord = pvpRecord;

		// The opponent is rebuilt as a temporary PlayerData from the record's fleet data, and its
		// fleet id comes from cruiseFleets.Get(). The own side uses the live WorldData.player.
		_player = new PlayerData();
		_player.LoadCruiseFleetPVP(pvpRecord.oppPVPFleetData);
		_player.LoadSourceList();
		_player.CalcGlobal();

		_fleetId = _player.cruiseFleets.Get().id;

		panelFleetInfo.Init(pvpRecord.myFleetId, WorldData.player);
		panelOppFleetInfo.Init(_fleetId, _player);
		goWinBackground.SetActive(pvpRecord.isWin);
		goLoseBackground.SetActive(!pvpRecord.isWin);

		goRewardPanel.SetActive(pvpRecord.isWin);
		// The grid is cleared first so a reused row never keeps an old reward; a null reward
		// leaves it empty.
		panelRewardGridList.Clear();
		if (reward != null)
		{
			panelRewardGridList.Add(reward);
		}
	}
}
