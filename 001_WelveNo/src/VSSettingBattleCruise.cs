/// <summary>
/// Holds one opponent's cruise data; ApplyToSettingBattleCruise copies it, with the player's chosen
/// fleet, into the static VSSettingBattleCruise fields and VSSetting values that the cruise battle
/// scene reads when it loads.
/// </summary>
public class VSCruiseEnemyInfo
{
    public VSCruiseMode mode;
    public string userId = string.Empty;
    public PlayerData player;
    public int fleetId;
    public string nameKey;
    public int MFLevel;

    /// <summary>
    /// Try to apply data to VSSettingBattleCruise.
    /// </summary>
    /// <param name="player0FleetId"></param>
    /// <param name="pvpRecordId"></param>
    public void ApplyToSettingBattleCruise(int player0FleetId, string pvpRecordId)
    {
        VSSettingBattleCruise.pvpRecordId = pvpRecordId;
        VSSettingBattleCruise.enemyInfo = this;
        VSSettingBattleCruise.player0FleetId = player0FleetId;
        VSSettingBattleCruise.player1FleetId = fleetId;
        VSSettingBattleCruise.player1UserId = userId;
        // missionId takes the chosen fleet's winPoint and difficulty the mode's integer value; the
        // lookup needs player0FleetId among the player's cruise fleets.
        VSSetting.missionId.value = WorldData.player.cruiseFleets.Get(player0FleetId).winPoint;
        VSSetting.gameMode.value = VSGameMode.Cruise;
        VSSetting.diffcult.value = (int)mode;
    }
}

public class VSSettingBattleCruise
{
    public static int player0FleetId;
    public static int player1FleetId;
    public static VSCruiseEnemyInfo enemyInfo;
    public static string pvpRecordId;
    public static string player1UserId;
}
