/*
 * Keeps the player's fuel and timer fields, using a sentinel date to mark timestamps never set.
 * TimeCheck fills unset timestamps from network time, and RefreshFuelAdd lowers the fuel price
 * surcharge once per elapsed ten minutes. Both return without changes until CibaNetworkTime
 * reports a usable state.
 */
using UnityEngine;
using System.Xml.Serialization;


[XmlRoot("VSPlayerInfo")]
public class VSPlayerInfoData
{
    public const string filename = "VSPlayerInfo";

    [XmlElement("Fuel")]
    public long fuel;

    [XmlElement("MaxFuel")]
    public long maxFuel;

    [XmlElement("FuelPriceAdd")]
    public int fuelPriceAdd;

    [XmlElement("FuelIncTime")]
    public System.DateTime fuelIncTime = NO_INIT_DATETIME;

    [XmlElement("FuelPriceReduceTime")]
    public System.DateTime fuelPriceReduceTime = NO_INIT_DATETIME;

    /// <summary>
    /// Sentinel for unset timestamps; the checks compare only its Year, so any stored date in that
    /// year counts as unset. Static initializers run before instance construction, so the fields
    /// above receive this value even though it is declared later.
    /// </summary>
    [XmlIgnore]
    private static System.DateTime NO_INIT_DATETIME = new System.DateTime(1888, 8, 8);

    /// <summary>
    /// XmlIgnore keeps this count out of the saved file.
    /// </summary>
    [XmlIgnore]
    public int videoViewCount = 0;//观看视频的次数

    [XmlElement("PirateFastBattleCount")]
    public int pirateFastBattleCount;

    [XmlElement("PirateFastBattleCountTime")]
    public System.DateTime pirateFastBattleCountTime = NO_INIT_DATETIME;

    [XmlElement("IsVip")]
    public bool isVip = false;

    [XmlElement("Chest_VedioCount")]
    public int Chest_VedioCount;

    [XmlElement("BuyBillsCount")]
    public int BuyBillsCount;



    public void Save()
    {
    }

    public void AddMoney(int n)
    {
    }

    public bool CostMoney(int cost)
    {
        return false;
    }

    public string GetFuelAddLeftTime()
    {
        return "--:--";
    }

    public float GetFuelAddLeftRate()
    {
        return 0;
    }

    public void RefreshFuelAdd()
    {
        if (CibaNetworkTime.isStateOK == false)
            return;

        // The first call only records the anchor time and reduces nothing.
        if (fuelPriceReduceTime.Year == NO_INIT_DATETIME.Year)
        {
            fuelPriceReduceTime = CibaNetworkTime.time;
            Save();
            return;
        }

        System.DateTime now = CibaNetworkTime.time;
        // Only whole ten-minute periods count. With 25 minutes elapsed this gives 2, and the
        // anchor moves forward 20 minutes, so the 5-minute remainder carries to the next call. A
        // surcharge of 3 then drops to 1.
        int periodCount = Mathf.FloorToInt((float)(now - fuelPriceReduceTime).TotalMinutes / 10);
        if (periodCount > 0)
        {
            fuelPriceReduceTime = fuelPriceReduceTime.AddMinutes(periodCount * 10);
            fuelPriceAdd -= periodCount;
            if (fuelPriceAdd <= 0)
                fuelPriceAdd = 0;

            Save();
        }
    }

    public void BuyFuel()
    {
        // Each bought unit raises the surcharge by one; at maxFuel nothing changes.
        if (fuel < maxFuel)
        {
            fuelPriceAdd++;
            fuel++;
        }
    }

    public void Refresh()
    {
    }

    public void FirstCreate()
    {
    }

    public void TimeCheck()
    {
        if (CibaNetworkTime.isStateOK == false)
            return;

        // Records whether any timestamp was initialised, so Save runs at most once.
        bool saveFlag = false;

        if (fuelIncTime.Year == NO_INIT_DATETIME.Year)
        {
            saveFlag = true;
            fuelIncTime = CibaNetworkTime.time;
        }

        if (fuelPriceReduceTime.Year == NO_INIT_DATETIME.Year)
        {
            fuelPriceReduceTime = CibaNetworkTime.time;
            saveFlag = true;
        }

        if (pirateFastBattleCountTime.Year == NO_INIT_DATETIME.Year)
        {
            pirateFastBattleCountTime = CibaNetworkTime.time;
            saveFlag = true;
        }

        if (saveFlag)
            Save();
    }

    public void Check()
    {
    }

}
