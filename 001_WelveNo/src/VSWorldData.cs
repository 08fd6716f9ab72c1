/*
 * Static hub that holds the player data objects and drives their life cycle. Init creates the
 * objects, and OnDataPulling registers their fill methods on the pull request. OnDataLoaded runs
 * after the pull: it binds the save slot, loads locally saved data and runs each object's checks.
 * TimeRefresh and TimeRefresh20 forward periodic ticks, LazyPush forwards to four lists, and the
 * On… methods pass game events to normal quests and then daily quests.
 */
using System.Collections.Generic;
using WelveNo;
using UnityEngine;


public class VSWorldData
{
    /// <summary>
    /// With 50-unit sectors and a 100 × 80 sector grid, the world spans 5000 by 4000 units.
    /// </summary>
    public const float sectorSize = 50f; // 格子边长
    public const int worldSizeXBySector = 100; // 世界的格子多少
    public const int worldSizeYBySector = 80;
    public static DataAccount account;
    public static DataGenericUnitList units;
    public static DataPlayerBase playerBase;
    public static DataFleetInUse fleetInUse;
    public static DataPartList parts;
    public static DataCustomUnitList customUnits;
    public static DataTopUp topUp;
    public static DataMissionPass missionPass;
    public static DataShopRecordList shopRecords;
    public static DataPlayerItemList items;
    public static DataPlayerStateList states;
    public static DataTalentTechList talentTech;
    public static DataPlayerInfo playerInfo;
    public static DataDailyQuestList dailyQuests;
    public static DataRandomQuestList randomQuests;
    public static DataSaveSlotList saveSlots;
    public static DataCruiseFleetList cruiseFleets;
    public static DataCruiseEnemyList cruiseEnemies;
    public static DataHeartUpdate heart;
    public static DataMailList mails;
    public static DataNormalQuestList normalQuests;

    //Endless Mode
    public static VSEndlessData endless;

    //Dialog Play
    public static VSDialogPlayData dialogPlay;

    public static VSSettlementData settlement;

    public VSWorldData()
    {
    }
    public static int totalPartCapacity
    {
        // Base capacity plus each owned contract's bonus. For example, a base of 100 with only
        // contract1 adding 20 gives 120.
        get { return playerInfo.partCapacity + (topUp.contract1 ? ConfigMisc._.PartCapacityContract1Add.value : 0) + (topUp.contract2 ? ConfigMisc._.PartCapacityContract2Add.value : 0); }
    }
    public static void OnHeart(CibaRequest require)
    {
        // heart must exist, so Init has to run before heartbeats arrive.
        heart.OnHeart(require);
    }
    public static PlayerData player;
    //优先初始化内存数据
    public static void Init()
    {
        // Creates fresh data objects and replaces any earlier ones. The settlement, endless and
        // dialog data are created later, in OnDataLoaded.
        account = new DataAccount();
        units = new DataGenericUnitList();
		playerBase = new DataPlayerBase();
		fleetInUse = new DataFleetInUse();
        parts = new DataPartList();
        customUnits = new DataCustomUnitList();
        topUp = new DataTopUp();
		missionPass = new DataMissionPass();
        shopRecords = new DataShopRecordList();
        items = new DataPlayerItemList();
        states = new DataPlayerStateList();
        talentTech = new DataTalentTechList();
        playerInfo = new DataPlayerInfo();
        dailyQuests = new DataDailyQuestList();
        randomQuests = new DataRandomQuestList();
        saveSlots = new DataSaveSlotList();
        cruiseFleets = new DataCruiseFleetList();
        cruiseEnemies = new DataCruiseEnemyList();
        heart = new DataHeartUpdate();
        mails = new DataMailList();
		normalQuests = new DataNormalQuestList();

        player = new PlayerData();
        player.InitMain();
    }
    public static void OnDataPulling(CibaRequest taskPull)
    {
        // Each method group binds the instance that is current at this moment. Init must therefore
        // run before this call, or the callbacks fill objects that are later replaced.
        taskPull.AddRspSucc(account.FillDataFromRsp);
        taskPull.AddRspSucc(units.FillData);
		taskPull.AddRspSucc(playerBase.FillData);
		taskPull.AddRspSucc(fleetInUse.FillDataFromRsp);
        taskPull.AddRspSucc(parts.FillData);
        taskPull.AddRspSucc(customUnits.FillData);
        taskPull.AddRspSucc(playerInfo.FillDataFromRsp);
        taskPull.AddRspSucc(topUp.FillDataFromRsp);
		taskPull.AddRspSucc(missionPass.FillDataFromRsp);
        taskPull.AddRspSucc(shopRecords.FillDataFromRsp);
        taskPull.AddRspSucc(items.FillDataFromRsp);
        taskPull.AddRspSucc(dailyQuests.FillDataFromRsp);
        taskPull.AddRspSucc(randomQuests.FillDataFromRsp);
        taskPull.AddRspSucc(states.FillDataFromRsp);
        taskPull.AddRspSucc(talentTech.FillData);
        taskPull.AddRspSucc(saveSlots.FillDataFromRsp);
        taskPull.AddRspSucc(cruiseFleets.FillData);
        taskPull.AddRspSucc(cruiseFleets.FillData_Score);
        taskPull.AddRspSucc(cruiseEnemies.FillData);
    }
    public static bool OnDataLoaded(string userId)
    {
        // Selects the save slot for this user before any local file is read below.
        CibaSavingFile.SetSaveSlot(userId);

        CibaNetworkTime.Check();
        // Without a valid network time, nothing local is loaded and the caller gets false.
        if(!CibaNetworkTime.isStateOK)
        {
            return false;
        }

		settlement = VSSettlementData.Load();

        endless = VSEndlessData.Load();

        shopRecords.LoadLocal();

		// On first run this creates and saves a fresh dialog record; later runs load it.
		if(!CibaXmlSavingFile.Exists("VSDialogPlay"))
		{
			dialogPlay = new VSDialogPlayData();
			dialogPlay.Save();
		}
		else
		{
			dialogPlay = CibaXmlSavingFile.LoadData<VSDialogPlayData>("VSDialogPlay");
		}

		VSProgressSetting.Load();
        units.Check(true);
        fleetInUse.Check(units, true);
        parts.Check(customUnits, true);
        customUnits.Check(true);
		talentTech.Check(playerBase);
        missionPass.Check();

        // Settlement's Check reads missionPass, so it follows missionPass.Check.
        settlement.Check();

		playerInfo.Check();

        // A failed quest load returns false and skips the remaining steps.
        if(!dailyQuests.OnDataLoaded()) return false;
        if(!normalQuests.OnDataLoaded()) return false;

        return true;
    }
    public static void TimeRefresh()
    {
        CibaNetworkTime.Check();
        // Refreshes run only when the freshly checked network time is valid.
        if (CibaNetworkTime.isStateOK)
		{
			playerInfo.Refresh();
			topUp.Refresh();
			settlement.Refresh();
			playerBase.CheckLevelUp();
			dailyQuests.Refresh();
			normalQuests.Refresh();
            cruiseFleets.DTRL_Refresh();
        }
    }
    public static void TimeRefresh20(int counter)
    {
        // Does not re-check network time; it relies on the state left by the last Check.
        if (CibaNetworkTime.isStateOK)
        {
            cruiseFleets.DTRL_Refresh20(counter);
        }
    }
    public static void LazyPush()
    {
        customUnits.LazyPush();
        fleetInUse.LazyPush();
        talentTech.LazyPush();
        cruiseFleets.LazyPush();
    }

    public static CibaRequest MailGet()
    {
        // Requests mail in the current language and fills the mail list on success. The request is
        // returned so that callers can add their own handlers.
        return DataAPI.Mail_Get(CibaLocalization.langName).AddRspSucc(mails.FillDataFromRsp);
    }

    //任务通知
    public static void OnGameWin(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots)
    {
        // Each event forwarder notifies normal quests first, then daily quests, with the same
        // arguments.
        normalQuests.OnGameWin(gameMode, diffcult, missionId, star, winCount, loots);
        dailyQuests.OnGameWin(gameMode, diffcult, missionId, star, winCount, loots);
    }
    public static void OnShopPurchase(string name, int count = 1)
    {
        // An empty item name is ignored and reaches neither quest list.
        if(name == string.Empty)
        {
            return;
        }
        normalQuests.OnShopPurchase(name, count);
        dailyQuests.OnShopPurchase(name, count);
    }
    public static void OnAccountUse(string name, int count)
    {
        normalQuests.OnAccountUse(name, count);
        dailyQuests.OnAccountUse(name, count);
    }
    public static void OnFuelUse(int count)
    {
        normalQuests.OnFuelUse(count);
        dailyQuests.OnFuelUse(count);
    }
    public static void OnPlayerItemGet(string name, int count)
    {
        normalQuests.OnItemGet(name, count);
        dailyQuests.OnItemGet(name, count);
    }
    public static void OnPlayerItemUse(string name, int count)
    {
        normalQuests.OnItemUse(name, count);
        dailyQuests.OnItemUse(name, count);
    }
    public static void OnDriverCreate(string name, int count)
    {
        normalQuests.OnDriverCreate(name, count);
        dailyQuests.OnDriverCreate(name, count);
    }
    //检测是否有 已完成的任务
    public static bool HasQuestComplete()
    {
        // The null checks let this run before the quest lists are created, in which case it
        // returns false.
        if(normalQuests != null && normalQuests.HasQuestComplete())
        {
            return true;
        }
        if(dailyQuests != null && dailyQuests.HasQuestComplete())
        {
            return true;
        }
        return false;
    }

    public static bool HasNewMail()
    {
        // Reflects the count from the latest heartbeat response.
        return heart.newMailCount > 0;
    }
}
