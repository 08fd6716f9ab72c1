
/// <summary>
/// Static facade that forwards each read to the matching VSWorldData member, covering account,
/// units, player base, fleets in use, parts, custom units, player info, top-up, shop records,
/// items, daily quests, states, talent tech, cruise fleets, the player, and total part capacity. It
/// keeps no state of its own and defines no setters. Each getter returns whatever VSWorldData holds
/// at the moment of the call.
/// </summary>
public class WorldData
{
    public static DataAccount account {
        get{
            return VSWorldData.account;
        }
    }

    public static DataGenericUnitList units
    {
        get{
            return VSWorldData.units;
        }
    }

    public static DataPlayerBase playerBase
    {
        get
        {
            return VSWorldData.playerBase;
        }
    }

    public static DataFleetInUse fleetInUse
    {
        get{
            return VSWorldData.fleetInUse;
        }
    }

    public static DataPartList parts
    {
        get
        {
            return VSWorldData.parts;
        }
    }

    public static DataCustomUnitList customUnits
    {
        get
        {
            return VSWorldData.customUnits;
        }
    }

    public static DataPlayerInfo playerInfo
    {
        get
        {
            return VSWorldData.playerInfo;
        }
    }

    public static DataTopUp topUp
    {
        get
        {
            return VSWorldData.topUp;
        }
    }

    public static DataShopRecordList shopRecords
    {
        get
        {
            return VSWorldData.shopRecords;
        }
    }

    public static DataPlayerItemList items
    {
        get
        {
            return VSWorldData.items;
        }
    }

    public static DataDailyQuestList dailyQuests
    {
        get
        {
            return VSWorldData.dailyQuests;
        }
    }

    public static DataPlayerStateList states
    {
        get
        {
            return VSWorldData.states;
        }
    }

    public static DataTalentTechList talentTech
    {
        get
        {
            return VSWorldData.talentTech;
        }
    }

    public static DataCruiseFleetList cruiseFleets
    {
        get
        {
            return VSWorldData.cruiseFleets;
        }
    }

    public static PlayerData player
    {
        get
        {
            return VSWorldData.player;
        }
    }


    public static int totalPartCapacity
    {
        get
        {
            return VSWorldData.totalPartCapacity;
        }
    }

}
