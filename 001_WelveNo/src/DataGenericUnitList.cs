/*
 * Holds the player's generic units, indexed by name and by id over the same objects, and keeps
 * them in step with the server. FillData builds both indexes from the "genericUnits" array of a
 * response and swaps them in only if every entry parses, while CheckData compares a later response
 * against the units already held. Each AS_ method first checks a local rule, then changes the unit
 * or driver in memory and writes a matching record into the request JSON object it is given.
 * SetGlobal turns installed drivers into global characteristics scaled by slot level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using WelveNo;
using System.Reflection;

public class DataGenericUnitList : ICibaTPCheckable
{
    /// <summary>
    /// Becomes true only after a FillData call has parsed every entry and replaced both indexes.
    /// </summary>
    public bool init = false;
    public const string dataTarget = "genericUnits";
    /// <summary>
    /// _dict and _idDict must hold the same units; FillData and AddInList are the only places that
    /// add to them, and both add to each.
    /// </summary>
    private Dictionary<string, DataGenericUnitEx> _dict = new Dictionary<string, DataGenericUnitEx>();
    private Dictionary<int, DataGenericUnitEx> _idDict = new Dictionary<int, DataGenericUnitEx>();

    public DataGenericUnitList()
    {
    }

    /// <summary>
    /// A live view over the name index, so it reflects the dictionary that FillData swaps in later.
    /// </summary>
    public Dictionary<string, DataGenericUnitEx>.ValueCollection allUnits
    {
        get { return _dict.Values; }
    }

    public void TP_Check()
    {
        foreach (DataGenericUnitEx data in _dict.Values)
        {
            data.TP_Check();
        }
    }

    /// <summary>
    /// Builds the pull task with FillData as the handler for the response.
    /// </summary>
    public CibaRequestTask TaskPull()
    {
        return new CibaRequestTask("genericUnits.pull", () => GameClient.GenReqJson(), FillData);
    }

    /// <summary>
    /// Units are gathered into local dictionaries first, so any failure leaves the previously held
    /// units and init unchanged; a response without the field changes nothing.
    /// </summary>
    public void FillData(JSONObject data) 
    {
        try
        {
            if (!data.HasField(dataTarget)) return;
            var dict = new Dictionary<string, DataGenericUnitEx>();
            var idDict = new Dictionary<int, DataGenericUnitEx>();
            JSONObject allUnits = data[dataTarget];
            for (int i = 0; i < allUnits.Count; ++i)
            {
                // A duplicate name or id makes Dictionary.Add throw, which lands here too; the
                // whole fill is abandoned and the error records the entry's index and text.
                try
                {
                    var unit = new DataGenericUnitEx(allUnits[i]);
                    dict.Add(unit.name, unit);
                    idDict.Add(unit.id, unit);
                }
                catch (System.Exception ex)
                {
                    GameClient.SetRspDataParseError("DataGenericUnitList.FillData(OneData)", data, ex.Message + "&&number=" + i + "&&" + allUnits[i].ToString(), ex.StackTrace);
                    return;
                }
            }
            // Reached only when every entry parsed, so both indexes are replaced together.
            _dict = dict;
            _idDict = idDict;
            init = true;
        }
        catch (System.Exception ex)
        {
            GameClient.SetRspDataParseError("DataGenericUnitList.FillData", data, ex.Message, ex.StackTrace);
        }
    }

    public void FillData(CibaRequest require) 
    {
        FillData(require.dataRsp);
    }

    /// <summary>
    /// Checks each unit in a response against the held unit with the same id. A mismatch or unknown
    /// id is logged and the loop goes on, but a parse exception stops it.
    /// </summary>
    public void CheckData(CibaRequest require)
    {
        try
        {
            if (!require.dataRsp.HasField(dataTarget)) return;
            string errMsg;
            JSONObject allUnits = require.dataRsp[dataTarget];
            for (int i = 0; i < allUnits.Count; ++i)
            {
                try
                {
                    int id = (int)(allUnits[i]["id"].n);
                    DataGenericUnitEx unit;
                    // TP_Check runs on the held unit before its data is compared.
                    if (_idDict.TryGetValue(id, out unit))
                    {
                        unit.TP_Check();
                        if (!unit.CheckData(allUnits[i], out errMsg))
                        {
                            GameClient.SetClientDataLogicError("DataGenericUnitList.CheckData: check fail, id=" + id + "&&number=" + i + "&&msg=" + errMsg);
                        }
                    }
                    else
                    {
                        GameClient.SetClientDataLogicError("DataGenericUnitList.CheckData: check fail, id is not found,id=" + id + "&&number=" + i);
                    }
                }
                catch (System.Exception ex)
                {
                    GameClient.SetRspDataParseError("DataGenericUnitList.CheckData(OneData)", require, ex.Message + "&&number=" + i + "&&" + allUnits[i].ToString(), ex.StackTrace);
                    return;
                }
            }
        }
        catch (System.Exception ex)
        {
            GameClient.SetRspDataParseError("DataGenericUnitList.CheckData", require, ex.Message, ex.StackTrace);
        }
    }

    public void Check(bool saveData)
    {
    }

    /// <summary>
    /// Merges the addition into the request's "blueprintAdds" array, creating the array on first
    /// use. Adding 3 and then 2 for unit id 7 leaves one entry {id:7, amount:5}; the loop does not
    /// break, so every entry with that id is raised.
    /// </summary>
    public void AS_BlueprintAdd(string name, int count, JSONObject data)
    {
        if (count <= 0) return;
        var unit = Get(name);
        unit.blueprint += count;
        
        var reqAdds = data.GetField("blueprintAdds");
        if (reqAdds == null)
        {
            reqAdds = new JSONObject(JSONObject.Type.ARRAY);
            data.AddField("blueprintAdds", reqAdds);
        }

        bool add = false;
        for (int i = 0; i < reqAdds.Count; ++i)
        {
            if ((int)(reqAdds[i].GetField("id").n) == unit.id)
            {
                int c = (int)(reqAdds[i].GetField("amount").n);
                reqAdds[i].SetField("amount", c + count);
                add = true;
            }
        }
        if (!add)
        {
            JSONObject addd = new JSONObject(JSONObject.Type.OBJECT);
            addd.AddField("id", unit.id);
            addd.AddField("amount", count);
            reqAdds.Add(addd);
        }        
    }

    /// <summary>
    /// A zero or negative count succeeds without touching anything; otherwise the unit must already
    /// hold at least count blueprints.
    /// </summary>
    public bool AS_BlueprintCostOne(string name, int count, JSONObject data)
    {
        if (count <= 0) return true;
        var unit = Get(name);
        if (unit.blueprint < count)
        {
            Debug.LogError("DataGenericUnitList.BlueprintCost: Exception to data control");
            return false;
        }
        unit.blueprint -= count;
        JSONObject costData = new JSONObject(JSONObject.Type.OBJECT);
        data.AddField("blueprintCost", costData);
        costData.AddField("id", unit.id);
        costData.AddField("amount", count);
        return true;
    }

    /// <summary>
    /// Rejects the step when the result would pass the configured maximum, e.g. level 8 plus 3
    /// against a maximum of 10; oldLevel is written before the level changes.
    /// </summary>
    public bool AS_LevelUp(string name, int levelAdd, JSONObject reqData)
    {
        var unit = Get(name);
        if (unit.level + levelAdd > (int)ConfigCommon._.GenericUnitMaxLevel)
        {
            Debug.LogError("DataGenericUnitList.LevelUp: Exception to data control");
            return false;
        }
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        reqData.AddField("unitLevelUp", data);
        data.AddField("id", unit.id);
        data.AddField("oldLevel", unit.level);
        data.AddField("levelAdd", levelAdd);
        unit.level += levelAdd;
        return true;
    }

    /// <summary>
    /// A level of 0 means locked, so only a locked unit can be unlocked, and it starts at level 1.
    /// </summary>
    public bool AS_Unlock(string name, JSONObject reqData)
    {
        var unit = Get(name);
        if (unit.level > 0)
        {
            Debug.LogError("DataGenericUnitList.Unlock: Exception to data control");
            return false;
        }
        unit.level = 1;
        reqData.AddField("unitId", unit.id);
        return true;
    }

    /// <summary>
    /// A driver's level may not exceed the player base level; the unit is looked up only for its
    /// id.
    /// </summary>
    public bool AS_DriverLevelUp(string name, DataDriver driver, int levelAdd, JSONObject reqData)
    {
        var unit = Get(name);
        if (driver.level + levelAdd > WorldData.playerBase.level)
        {
            Debug.LogError("DataGenericUnitList.DriverLevelUp: Exception to data control");
            return false;
        }
        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        reqData.AddField("driverLevelUp", data);
        data.AddField("unitId", unit.id);
        data.AddField("id", driver.id);
        data.AddField("oldLevel", driver.level);
        data.AddField("levelAdd", levelAdd);
        driver.level += levelAdd;
        
        return true;
    }

    /// <summary>
    /// A slot level of 0 means the slot is locked; a slotId at or past the number of install slots
    /// is rejected.
    /// </summary>
    public bool AS_DriverSlotUnlock(string name, int slotId, JSONObject reqData)
    {
        var unit = Get(name);
        if (slotId >= unit.driverInstall.Count || (int)unit.slotLevel[slotId] != 0)
        {
            Debug.LogError("DataGenericUnitList.DriverSlotUnlock: Exception to data control");
            return false;
        }
        unit.slotLevel[slotId] = new CibaTPInt(1);

        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        reqData.AddField("driverSlotUnlock", data);
        data.AddField("unitId", unit.id);
        data.AddField("driverSlotId", slotId);

        return true;
    }

    /// <summary>
    /// A negative install entry blocks the slot. oldDriverId is read before the slot is
    /// overwritten, and a driver whose id is 0 or below goes through the unit's AddInList first, so
    /// the id written to the slot and to "driverId" comes after that call.
    /// </summary>
    public bool AS_DriverAddAndInstall(string name, int slotId, DataDriver driver, JSONObject reqData)
    {
        var unit = Get(name);
        if (slotId >= unit.driverInstall.Count || unit.driverInstall[slotId] < 0)
        {
            Debug.LogError("DataGenericUnitList.DriverAddAndInstall: Exception to data control");
            return false;
        }
        VSWorldData.OnDriverCreate(name, 1);

        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        reqData.AddField("driverInstall", data);
        data.AddField("unitId", unit.id);
        data.AddField("driverSlotId", slotId);
        data.AddField("oldDriverId", unit.driverInstall[slotId]);

        if (driver.id <= 0)
        {
            unit.AddInList(driver);
        }
        unit.driverInstall[slotId] = driver.id;

        JSONObject driverAdd = driver.ToJsonObject(unit.id);
        reqData.AddField("driverAdd", driverAdd);
        data.AddField("driverId", driver.id);

        return true;
    }

    /// <summary>
    /// The driver is serialised before it is removed from the unit, and the slot is then set to 0,
    /// which is empty rather than blocked.
    /// </summary>
    public bool AS_DriverUnstallAndRemove(string name, int slotId, DataDriver driver, JSONObject reqData)
    {
        var unit = Get(name);
        if (slotId >= unit.driverInstall.Count || unit.driverInstall[slotId] < 0 || driver.id <= 0)
        {
            Debug.LogError("DataGenericUnitList.DriverUnstallAndRemove: Exception to data control");
            return false;
        }
        JSONObject driverRemove = driver.ToJsonObject(unit.id);
        reqData.AddField("driverRemove", driverRemove);

        JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
        reqData.AddField("driverUninstall", data);
        data.AddField("unitId", unit.id);
        data.AddField("driverSlotId", slotId);
        data.AddField("oldDriverId", unit.driverInstall[slotId]);
        
        unit.Remove(driver);
        unit.driverInstall[slotId] = 0;
        return true;
    }

    /// <summary>
    /// Only a driver that already has a positive id can be recreated.
    /// </summary>
    public bool AS_DriverRecreate(string name, DataDriver driver, JSONObject reqData)
    {
        var unit = Get(name);
        if (driver.id <= 0)
        {
            Debug.LogError("DataGenericUnitList.DriverRecreate: Exception to data control");
            return false;
        }
        VSWorldData.OnDriverCreate(name, 1);
        reqData.AddField("driverRecreate", driver.ToJsonObject(unit.id));
        return true;
    }

    /// <summary>
    /// Logs and returns null for an unknown name; the AS_ methods and Has use the result directly,
    /// so they need a name that exists.
    /// </summary>
    public DataGenericUnitEx Get(string name)
    {
        DataGenericUnitEx unit = null;
        if (_dict.TryGetValue(name, out unit))
        {
            return unit;
        }
        else
        {
            Debug.LogError("DataGenericUnitList: unit is not found: " + name);
            return null;
        }
    }

    /// <summary>
    /// A unit counts as owned once its level is above 0.
    /// </summary>
    public bool Has(string name)
    {
        return Get(name).level > 0;
    }

    public bool HasReady()
    {
        foreach (var unitKVP in _dict)
        {
            if (unitKVP.Value.isReadyForUnlock) return true;
        }
        return false;
    }

    /// <summary>
    /// Like HasReady(), but the unit's research info must match the generic type, and a Fighter
    /// must also have the given defence type, read from the unit's document.
    /// </summary>
    public bool HasReady(GenericType type, DefenceType unitType)
    {
        foreach (var unitKVP in _dict)
        {
            if (unitKVP.Value.isReadyForUnlock)
            {
                var info = InfoGenericUnitResearch.Get(unitKVP.Key);
                if (info.genericType == type)
                {
                    if (type != GenericType.Fighter) return true;
                    else
                    {
                        DefenceType dt = SimpleUnitDefine.GetDefenceType(SimpleUnitDefine.GetUnitDoc(unitKVP.Key));
                        if (dt == unitType) return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Ignores a unit whose name is already present. A unit without a positive id gets the smallest
    /// free positive id: with ids 1, 2 and 4 taken it gets 3.
    /// </summary>
    public void AddInList(DataGenericUnitEx data)
    {
        if (!(_dict.ContainsKey(data.name)))
        {
            if (data.id <= 0)
            {
                int idNew = 1;
                while (_idDict.ContainsKey(idNew)) idNew++;
                data.id = idNew;
            }
            _dict.Add(data.name, data);
            _idDict.Add(data.id, data);
        }
    }

    /// <summary>
    /// Sums valueInt over installed drivers whose characteristic type is CommonLevelAdd; empty
    /// slots are skipped.
    /// </summary>
    public int GetLevelUpAddForBaseSkill(string name)
    {
        var unit = Get(name);
        var add = 0;
        for (int i = 0; i < unit.driverInstall.Count; ++i)
        {
            var driver = unit.GetDriverSlotInstall(i);
            if (driver == null) continue;
            if (driver.info.charType == CharType.CommonLevelAdd)
            {
                add += driver.valueInt;
            }
        }
        return add;
    }

    /// <summary>
    /// Adds one global Characteristic per positive characteristic type of each installed driver, to
    /// the character set for that unit's name.
    /// </summary>
    public void SetGlobal(PlayerGlobalChars chars)
    {
        var data = _dict.GetEnumerator();
        while (data.MoveNext())
        {
            var uData = data.Current.Value;
            for (int i = 0; i < uData.driverInstall.Count; ++i)
            {
                int slotLevel = (int)uData.slotLevel[i];
                // The slot multiplier is 1 at slot level 1 and rises by SlotLevelUpAttrAdd per
                // extra level; with an add of 0.1, slot level 3 gives 1.2.
                float levelUp = 1 + (slotLevel - 1) * (float)(ConfigDriver._.SlotLevelUpAttrAdd);
                var data2 = uData.GetDriverSlotInstall(i);
                if (data2 == null) continue;
                var info = data2.info;
                var chars2 = chars.GetOrCreateUnitNameChars(uData.name);
                if (info.charType > 0)
                {
                    var chr = new Characteristic(DriverCharProvider.inst, info.charType, data2.value * levelUp, CharScope.Global, DriverCharProvider.Remark());
                    chars2.Add(chr);
                }
                if (info.charType2 > 0)
                {
                    var chr = new Characteristic(DriverCharProvider.inst, info.charType2, data2.value2 * levelUp, CharScope.Global, DriverCharProvider.Remark());
                    chars2.Add(chr);
                }
            }
        }
    }
}
