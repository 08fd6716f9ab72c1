/*
 * PlayerData holds one player's data lists and is set up by one of several loaders, depending on
 * whether the player is the main user, a default computer, an empty slot, a PvE cruise opponent
 * built from unit items, or a PvP opponent read from JSON. Each loader sets playerType, faction
 * and playerId and decides which lists exist and which stay null. CalcGlobal and the source-list
 * methods then work on whatever lists the loader left, skipping null ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData
{
    public PlayerType playerType;
    public int playerId;
    public int faction;
    public DataTalentTechList talentTech;
    public DataGenericUnitList units;
    public DataPlayerBase playerBase;
    public DataPartList parts;
    public DataCustomUnitList customUnits;
    public DataCruiseFleetList cruiseFleets;
    public DataPrefabUnitList prefabUnits;
    public DataFleetInUse fleetInUse;

    public PlayerGlobalChars globalChars = new PlayerGlobalChars();
    public VS2GenericSourceList sourceList;
    public VS2GenericSourceMainPlayerList sourceMainPlayerList
    {
        // Yields null unless sourceList is a VS2GenericSourceMainPlayerList, which only InitMain
        // assigns here.
        get { return sourceList as VS2GenericSourceMainPlayerList; }
    }
	
    public void CalcGlobal()
    {
        // Starts from an empty globalChars so the result reflects only the current talents and
        // units. A null list is skipped; after LoadDefaultComputer, for example, only talentTech
        // contributes.
        globalChars.Clear();
        if (talentTech != null)
        {
            talentTech.SetGlobal(globalChars);
        }
        if (units != null)
        {
            units.SetGlobal(globalChars);
        }
    }
    public void CalcSourceList()
    {
        if (sourceList != null)
        {
            sourceList.Recalc();
        }
    }
    public void ClearSourceList()
    {
        if (sourceList != null)
        {
            sourceList.Clear();
        }
    }
    public void LoadSourceList()
    {
        // Creates a plain VS2GenericSourceList when none exists, so any player kind can load
        // sources. A list set earlier, such as the main-player one from InitMain, is reused.
        if (sourceList == null)
        {
            sourceList = new VS2GenericSourceList();
        }
        sourceList.Load(this);
    }
    public void InitMain()
    {
        playerType = PlayerType.MainUser;
        playerId = 0;
        faction = 1;

        // The main user takes its lists from VSWorldData instead of creating new ones. prefabUnits
        // is the only list left null.
        talentTech = VSWorldData.talentTech;
        units = VSWorldData.units;
        playerBase = VSWorldData.playerBase;
        parts = VSWorldData.parts;
		customUnits = VSWorldData.customUnits;
        prefabUnits = null;
        fleetInUse = VSWorldData.fleetInUse;
        cruiseFleets = VSWorldData.cruiseFleets;
        sourceList = new VS2GenericSourceMainPlayerList();
    }
    public void LoadDefaultComputer(int playerId, int faction)
    {
        playerType = PlayerType.Computer;
        this.faction = faction;
        this.playerId = playerId;

        playerBase = null;
        talentTech = new DataTalentTechList();
        units = null;
        customUnits = null;
        prefabUnits = new DataPrefabUnitList();
        parts = new DataPartList();
        fleetInUse = null;
        cruiseFleets = null;
    }
    public void LoadNone()
    {
        playerType = PlayerType.Computer;
        this.faction = 0;
        // A playerId of -1, faction 0 and all data lists null mark an empty slot.
        this.playerId = -1;

        playerBase = null;
        talentTech = null;
        units = null;
        customUnits = null;
        prefabUnits = null;
        parts = null;
        fleetInUse = null;
        cruiseFleets = null;
    }
    public void LoadCruiseFleetPVE(VSCruiseFleetPVEInfo pveInfo, VSCruiseMode mode)
    {
        playerType = PlayerType.Computer;
        this.faction = pveInfo.faction;
        this.playerId = 1;

        playerBase = new DataPlayerBase();
        talentTech = new DataTalentTechList();

		units = new DataGenericUnitList();
        customUnits = null;     
        prefabUnits = new DataPrefabUnitList();
        parts = new DataPartList();
        fleetInUse = null;
        cruiseFleets = new DataCruiseFleetList();

        // These three lists stay index-aligned with unitItems. Every item adds to them, even one
        // that creates nothing, so the fleet's entry i always matches item i.
        List<string> units2 = new List<string>();
        List<string> units1 = new List<string>();
        List<int> counts = new List<int>();
        for (int i = 0; i < pveInfo.unitItems.Count; i++)
        {
            counts.Add(pveInfo.unitItems[i].count);
            units2.Add(pveInfo.unitItems[i].unit);
            units1.Add(pveInfo.unitItems[i].prefabUnit);
            // prefabUnit wins when both names are set. Only the prefab unit is created, but both
            // names are still recorded in units1 and units2.
            if (pveInfo.unitItems[i].prefabUnit != string.Empty)
            {
              prefabUnits.GetOrCreate(this, pveInfo.unitItems[i].prefabUnit, pveInfo.unitItems[i].level, pveInfo.unitItems[i].star);
            }
            else if (pveInfo.unitItems[i].unit != string.Empty)
            {
                DataGenericUnitEx du = new DataGenericUnitEx();
                du.name = pveInfo.unitItems[i].unit;
                du.level = pveInfo.unitItems[i].level;
                du.star = pveInfo.unitItems[i].star;
                units.AddInList(du);
            }
            else
            {
                // An item with neither name only logs an error. Its empty names and count still go
                // into the fleet lists.
                CibaLog.Error("VSCruiseFleetPVEInfo.FillPlayerData: unitItems[i].prefabUnit and unitItems[i].unit is empty");
            }
        }

        // The fleet is built from the aligned lists and is the only one added to cruiseFleets.
        DataCruiseFleet fleet = new DataCruiseFleet(1, mode, pveInfo.nameKey, units2, units1, counts);
        cruiseFleets.AddInList(fleet);
    }
    public void LoadCruiseFleetPVP(JSONObject pvp)
    {
        // On null input the error is reported and the method returns before any field changes, so
        // earlier player data stays in place.
        if (pvp == null)
        {
			GameClient.SetClientDataLogicError("pvp == null when create player");
            return;
        }
        playerType = PlayerType.RealPlayer;
        faction = 3;
        playerId = 1;

        playerBase = new DataPlayerBase();
        talentTech = new DataTalentTechList();
        units = new DataGenericUnitList();
        customUnits = new DataCustomUnitList();
        prefabUnits = null;
        parts = new DataPartList();
        fleetInUse = null;
        cruiseFleets = new DataCruiseFleetList();

        // Every list is filled before any check runs, because parts.Check reads customUnits and
        // talentTech.Check reads playerBase.
        units.FillData(pvp);
        playerBase.FillData(pvp);
        parts.FillData(pvp);
        customUnits.FillData(pvp);
        talentTech.FillData(pvp);
        cruiseFleets.FillData(pvp);

        units.Check(false);
        customUnits.Check(false);
        parts.Check(customUnits, false);
        talentTech.Check(playerBase);
    }
    /// <summary>
    /// Like the three methods below it, this returns 0 whatever the input.
    /// </summary>
    public int GetCruiseCLevelAdd(DataCruiseFleet fleet)
    {
        return 0;
    }

    public int GetCruiseMFLevelAdd(DataCruiseFleet fleet)
    {
        return 0;
    }

    public int GetCLevelAdd()
    {
        return 0;
    }
    public int GetMFLevelAdd()
    {
        return 0;
    }

}
