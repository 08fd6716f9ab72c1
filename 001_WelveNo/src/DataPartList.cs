/*
 * Keeps the player's parts in a dictionary keyed by id and in a list whose index equals the id,
 * with slot 0 always null so real ids start at 1; adds and removes update both. FillData rebuilds
 * both from a server response, and CheckData compares a later response against them.
 * CalcMemoryData recomputes derived part data and installOn from the custom units, pruning slots
 * and roots that point at missing or unfit parts. The AS_ methods change local state and append
 * matching JSON to a request. The Get*Data queries return filtered parts sorted by quality, sub
 * and baseValue, using one shared list.
 */
using System;
using System.Collections.Generic;
using WelveNo;
using UnityEngine;

public class DataPartList : ICibaTPCheckable
{
    public bool init = false;

    /// <summary>
    /// Index equals part id; slot 0 holds null so id 0 never names a part. Removed ids leave null
    /// gaps, which AddInList reuses.
    /// </summary>
    private List<DataPart> _list = new List<DataPart>(new DataPart[1] {null}); //加个默认null

    private Dictionary<int, DataPart> _dict = new Dictionary<int, DataPart>();

    public const string dataTarget = "parts";

    public int capacity
    {
        get { return WorldData.totalPartCapacity; }
    }

    public bool isFull
    {
        get { return count >= capacity; }
    }

    /// <summary>
    /// isFull is true once capacity is reached, while IsFull(add) reports only an overflow: with
    /// capacity 100 and 98 stored, IsFull(2) is false and IsFull(3) is true.
    /// </summary>
    public bool IsFull(int add)
    {
        return count + add > capacity;
    }

    /// <summary>
    /// 仓库中的数量
    /// </summary>
    public int count
    {
        // Counts only parts whose installOn is 0, so mounted parts do not use warehouse capacity.
        get
        {
            int storedCount = 0;
            foreach (var kv in _dict)
            {
                if (kv.Value.installOn == 0)
                {
                    storedCount++;
                }
            }

            return storedCount;
        }
    }

    public CibaRequestTask TaskPull()
    {
        return new CibaRequestTask("parts.pull", () => { return GameClient.GenReqJson(); }, FillData);
    }

    public void FillData(JSONObject data)
    {
        try
        {
            // A response without the "parts" field leaves the current contents and init as they
            // are.
            if (data.HasField(dataTarget))
            {
                _dict.Clear();
                _list.Clear();
                // Puts the null placeholder back at index 0 after clearing.
                _list.Add(null);
                JSONObject jo_units = data[dataTarget];
                for (int i = 0; i < jo_units.Count; i++)
                {
                    try
                    {
                        DataPart part = new DataPart(jo_units[i]);
                        _dict.Add(part.id, part);
                        // Pads with nulls so each part sits at the index equal to its id; ids 1
                        // and 5 give a list of length 6 with nulls at 0, 2, 3 and 4.
                        while (_list.Count <= part.id)
                        {
                            _list.Add(null);
                        }

                        _list[part.id] = part;
                    }
                    catch (Exception e)
                    {
                        GameClient.SetRspDataParseError("DataPartList.FillData", data,
                            e.Message + "&&number=" + i + "&&" + jo_units[i].ToString(), e.StackTrace);
                        // A bad entry, including a duplicate id that makes Dictionary.Add throw,
                        // ends the fill after reporting the error; entries read so far stay and
                        // init is not set.
                        return;
                    }
                }

                init = true;
            }
        }
        catch (Exception ex)
        {
            GameClient.SetRspDataParseError("DataPartList.FillData", data, ex.Message, ex.StackTrace);
        }
    }

    public void FillData(CibaRequest require)
    {
        FillData(require.dataRsp);
    }

    /// <summary>
    /// Checks only ids present in the response; local parts the response leaves out are not
    /// reported.
    /// </summary>
    public void CheckData(CibaRequest require)
    {
        JSONObject recvData = require.dataRsp;
        try
        {
            if (recvData.HasField(dataTarget))
            {
                JSONObject jo_units = recvData[dataTarget];
                for (int i = 0; i < jo_units.Count; i++)
                {
                    try
                    {
                        int id = (int) jo_units[i]["id"].n;
                        DataPart part;
                        if (_dict.TryGetValue(id, out part))
                        {
                            // TP_Check runs on the local part before its values are read for
                            // comparison.
                            part.TP_Check();
                            string msg;
                            if (!part.CheckData(jo_units[i], out msg)) //server return
                            {
                                GameClient.SetClientDataLogicError("DataPartList.CheckData: check fail, id=" + id +
                                                                   "&&number=" + i + "&&msg=" + msg);
                            }
                        }
                        else
                        {
                            GameClient.SetClientDataLogicError("DataPartList.CheckData: check fail, id is not found,id=" +
                                                               id + "&&number=" + i);
                        }
                    }
                    catch (Exception e)
                    {
                        GameClient.SetRspDataParseError("DataPartList.CheckData(OneData)", require,
                            e.Message + "&&number=" + i + "&&" + jo_units[i].ToString(), e.StackTrace);
                        // A parse failure on one entry skips the checks of every later entry.
                        return;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            GameClient.SetRspDataParseError("DataPartList.CheckDataFromRsp", require, ex.Message, ex.StackTrace);
        }
    }

    public void TP_Check()
    {
        _list.ForEach(i =>
        {
            if (i != null)
            {
                i.TP_Check();
            }
        });
    }

    public void Check(DataCustomUnitList dataCustomUnits, bool saveData)
    {
        // Parts are collected first and removed afterwards, because the dictionary cannot change
        // while it is being enumerated. Both the list slot and the dictionary entry are cleared so
        // the id becomes free, and installation is then rebuilt with calcSubAndType true.
        List<DataPart> toRemove = new List<DataPart>();
        foreach (var part in _dict.Values)
        {
            if (!PartDefine.Exists(part.name))
            {
                toRemove.Add(part);
            }
        }

        for (int i = 0; i < toRemove.Count; i++)
        {
            Debug.Log("partDefine is missing, the part will removed from warehouse: " + toRemove[i].id + "-" +
                      toRemove[i].name);
            _list[toRemove[i].id] = null;
            _dict.Remove(toRemove[i].id);
        }

        CalcMemoryData(dataCustomUnits, true, saveData);
    }

    //重新计算memoryData
    public void CalcMemoryData(DataCustomUnitList dataCustomUnits, bool calcSubAndType, bool sendServer)
    {
        // installOn is reset to 0 only here. With calcSubAndType false, marks from earlier runs
        // stay and are only overwritten.
        if (calcSubAndType)
        {
            foreach (var part in _dict.Values)
            {
                part.installOn = 0;
                part.CalcMemoryData();
            }
        }

        {
            List<DataCustomUnit> removeUnits = new List<DataCustomUnit>();
            for (int i = 0; i < dataCustomUnits.unitIdList.Count; i++)
            {
                bool removeUnit = false;
                bool removeRootPart = false;
                int unitId = dataCustomUnits.unitIdList[i];
                DataCustomUnit unit = dataCustomUnits.Get(unitId);
                List<DataAssembleUnit.SSlot> slots = unit.slots;
                // Walks slots from the end so RemoveAt does not shift a slot that has not been
                // visited yet.
                for (int x = unit.slots.Count - 1; x >= 0; x--)
                {
                    DataAssembleUnit.SSlot slot = unit.slots[x];
                    if (slot.id > 0)
                    {
                        // Get logs an error for a missing id, so each pruned slot also produces
                        // that log.
                        DataPart p = Get(unit.slots[x].id);
                        if (p == null)
                        {
                            Debug.Log("part in slot is missing, the part will be removed from unit: "
                                + unit.slots[x].id);
                            unit.slots.RemoveAt(x);
                            removeUnit = true;
                        }
                        else
                        {
                            p.installOn = unitId;
                        }
                    }
                }

                // A root must exist and be of type MainFrame. Otherwise rootId is cleared and the
                // unit is queued for removal instead of being marked as installed.
                if (unit.rootId > 0)
                {
                    DataPart p = Get(unit.rootId);
                    if (p == null)
                    {
                        Debug.Log("rootPart is missing, the customUnit will be removed from unit: " + unit.rootId);
                        unit.rootId = 0;
                        removeUnits.Add(unit);
                        removeRootPart = true;
                    }
                    else if (p.type != PartType.MainFrame)
                    {
                        Debug.Log("rootPart'sub is not MainFrame. the customUnit will be removed from unit: " +
                                  unit.rootId);
                        unit.rootId = 0;
                        removeUnits.Add(unit);
                        removeRootPart = true;
                    }
                    else
                    {
                        p.installOn = unitId;
                    }
                }

                //保存到server
                if (removeUnit)
                {
                    // Units that lost slots are marked dirty only when results are sent and the
                    // unit kept its root; units whose root was cleared are removed below instead.
                    if (sendServer)
                    {
                        if (!removeRootPart)
                        {
                            unit.DP_DirtySlot();
                        }
                    }
                }
            }

            if (sendServer)
            {
                //保存到server
                dataCustomUnits.LazyPush();
                // LazyPush runs whenever sendServer is set; removal of queued units is requested
                // only when there are any.
                if (removeUnits.Count > 0)
                {
                    DataAPI.CustomUnits_Remove(removeUnits);
                }
            }
        }
    }

    /// <summary>
    /// Gives the part the highest-numbered empty slot above 0, or appends a new slot when none is
    /// empty; with nulls at 2 and 4 it takes 4. Derived data is computed before the part is stored.
    /// </summary>
    public void AddInList(DataPart partData)
    {
        int unitId = -1;
        for (int i = 1; i < _list.Count; i++)
        {
            if (_list[i] == null)
            {
                unitId = i;
            }
        }

        if (unitId <= 0)
        {
            unitId = _list.Count;
            _list.Add(null);
        }

        partData.id = unitId;
        partData.CalcMemoryData();
        _dict.Add(partData.id, partData);
        _list[partData.id] = partData;
    }

    /// <summary>
    /// A part that already has an id is not added again, only serialized. Its JSON goes into the
    /// request's "parts" array, which is created on first use, so several AS_ calls on one request
    /// share that array.
    /// </summary>
    public void AS_Add(DataPart partData, JSONObject data)
    {
        partData.TP_Check();
        if (partData.id <= 0)
        {
            AddInList(partData);
        }

        JSONObject jo_units = data.GetField(dataTarget);
        if (jo_units == null)
        {
            jo_units = JSONObject.arr;
            data.AddField(dataTarget, jo_units);
        }

        jo_units.Add(partData.ToJsonObject());
    }

    /// <summary>
    /// Assigns ids to all unlisted parts first, then checks and serializes every part in the list.
    /// </summary>
    public void AS_Add(List<DataPart> partDataList, JSONObject data)
    {
        for (int i = 0; i < partDataList.Count; i++)
        {
            if (partDataList[i].id <= 0)
            {
                AddInList(partDataList[i]);
            }
        }

        JSONObject jo_units = data.GetField(dataTarget);
        if (jo_units == null)
        {
            jo_units = JSONObject.arr;
            data.AddField(dataTarget, jo_units);
        }

        for (int i = 0; i < partDataList.Count; i++)
        {
            partDataList[i].TP_Check();
            jo_units.Add(partDataList[i].ToJsonObject());
        }
    }

    public bool AS_LevelUp(DataPart part, int levelAdd, JSONObject reqData)
    {
        // Fails without touching the request for an unlisted part or one that would pass
        // PartMaxLevel; with a maximum of 50, level 48 allows a levelAdd of 2 but not 3.
        if (part.id <= 0 || part.level + levelAdd > ConfigCommon._.PartMaxLevel)
        {
            Debug.LogError("DataPartList.LevelUp: Exception to data control");
            return false;
        }

        JSONObject jo = JSONObject.obj;
        reqData.AddField("partLevelUp", jo);
        {
            // The old level is recorded before the local level changes.
            jo.AddField("id", part.id);
            jo.AddField("oldLevel", part.level);
            jo.AddField("levelAdd", levelAdd);

            part.level += levelAdd;
        }

        return true;
    }

    public bool AS_Remove(DataPart part, JSONObject reqData)
    {
        part.TP_Check();
        if (part.id <= 0)
        {
            Debug.LogError("DataPartList.LevelUp: Exception to data control");
            return false;
        }

        // The part leaves both stores but is serialized with its old id; that id is cleared only
        // afterwards.
        _dict.Remove(part.id);
        _list[part.id] = null;
        JSONObject jo_units = reqData.GetField(dataTarget);
        if (jo_units == null)
        {
            jo_units = JSONObject.arr;
            reqData.AddField(dataTarget, jo_units);
        }

        jo_units.Add(part.ToJsonObject());
        part.id = 0;
        part.installOn = 0;
        return true;
    }

    public bool AS_Remove(List<DataPart> parts, JSONObject reqData)
    {
        JSONObject jo_units = reqData.GetField(dataTarget);
        if (jo_units == null)
        {
            jo_units = JSONObject.arr;
            reqData.AddField(dataTarget, jo_units);
        }

        for (int i = 0; i < parts.Count; i++)
        {
            // Stops at the first unlisted part and returns false; parts before it are already
            // removed and serialized.
            if (parts[i].id <= 0)
            {
                Debug.LogError("DataPartList.LevelUp: Exception to data control");
                return false;
            }

            parts[i].TP_Check();
            _dict.Remove(parts[i].id);
            _list[parts[i].id] = null;
            jo_units.Add(parts[i].ToJsonObject());
            parts[i].id = 0;
            parts[i].installOn = 0;
        }

        return true;
    }

    /// <summary>
    /// Returns null and logs an error for an unknown id, including 0.
    /// </summary>
    public DataPart Get(int id)
    {
        DataPart part;
        if (_dict.TryGetValue(id, out part))
        {
            return part;
        }

        Debug.LogError("part id no found : " + id);
        return null;
    }

    /// <summary>
    /// Sorts higher quality first, then lower sub value, then higher baseValue.
    /// </summary>
    private int _SortOp(DataPart a, DataPart b)
    {
        if (a.quality < b.quality)
        {
            return 1;
        }
        else if (a.quality > b.quality)
        {
            return -1;
        }

        if (a.sub > b.sub)
        {
            return 1;
        }
        else if (a.sub < b.sub)
        {
            return -1;
        }

        return -a.baseValue.CompareTo(b.baseValue);
    }

    /// <summary>
    /// Shared result buffer: each query clears it, refills it and returns this same instance, so a
    /// caller that needs two results at once must copy the first.
    /// </summary>
    private List<DataPart> __tmpPartGetSort = new List<DataPart>();

    public List<DataPart> GetAllPartData(bool noInstalledOnly)
    {
        __tmpPartGetSort.Clear();
        foreach (var kv in _dict)
        {
            // With noInstalledOnly set, only parts whose installOn is 0 are kept; otherwise every
            // part qualifies.
            if (!noInstalledOnly || (noInstalledOnly && kv.Value.installOn == 0))
            {
                __tmpPartGetSort.Add(kv.Value);
            }
        }

        __tmpPartGetSort.Sort(_SortOp);
        return __tmpPartGetSort;
    }

    public List<DataPart> GetSubData(PartSub sub, bool noInstalledOnly)
    {
        __tmpPartGetSort.Clear();
        foreach (var kv in _dict)
        {
            if (kv.Value.sub != sub)
            {
                continue;
            }

            if (!noInstalledOnly || (noInstalledOnly && kv.Value.installOn == 0))
            {
                __tmpPartGetSort.Add(kv.Value);
            }
        }

        __tmpPartGetSort.Sort(_SortOp);
        return __tmpPartGetSort;
    }

    public List<DataPart> GetSubData(PartSub[] sub, bool noInstalledOnly)
    {
        __tmpPartGetSort.Clear();
        foreach (var kv in _dict)
        {
            // Keeps parts whose sub matches any entry of the array.
            if (Array.FindIndex(sub, s => { return s == kv.Value.sub; }) < 0)
            {
                continue;
            }

            if (!noInstalledOnly || (noInstalledOnly && kv.Value.installOn == 0))
            {
                __tmpPartGetSort.Add(kv.Value);
            }
        }

        __tmpPartGetSort.Sort(_SortOp);
        return __tmpPartGetSort;
    }

    public List<DataPart> GetFragmentTypeData(PartRType ft, bool noInstalledOnly)
    {
        __tmpPartGetSort.Clear();
        foreach (var kv in _dict)
        {
            // Matches on the fragment type mapped from each part's sub.
            if (PartRTypeHelper.SubToFragmentType(kv.Value.sub) != ft)
            {
                continue;
            }

            if (!noInstalledOnly || (noInstalledOnly && kv.Value.installOn == 0))
            {
                __tmpPartGetSort.Add(kv.Value);
            }
        }

        __tmpPartGetSort.Sort(_SortOp);
        return __tmpPartGetSort;
    }
}
