/*
 * Builds a player-designed assembled unit from the DataCustomUnit record stored under its id in
 * player.customUnits. Later edits to slots, nickname and stat points are written back to that
 * record, and each edit is marked with its own DP_Dirty call. The editing methods dereference the
 * record, so they need an Init that found it.
 */
using UnityEngine;

/// <summary>
///     玩家自己设计的机械体: 零件、昵称和药剂点都存在DataCustomUnit里
/// </summary>
public class CustomUnit : AssembleUnit
{
    [HideInInspector]
    public int customUnitId;

    private DataCustomUnit _dataCustomUnit;

    public DataCustomUnit dataCustomUnit
    {
        get { return _dataCustomUnit; }
    }

    public override DataAssembleUnit dataAssembleUnit
    {
        get { return _dataCustomUnit; }
    }

    public string nickName
    {
        get { return _dataCustomUnit == null ? string.Empty : _dataCustomUnit.nickName; }
    }

    public void Init(PlayerData player, int id)
    {
        unitClass = UnitClass.Custom;
        this.player = player;
        customUnitId = id;

        _dataCustomUnit = player.customUnits.Get(id);
        // With no record, partError is set and Init returns before any parts are built or
        // base.Init runs.
        if (_dataCustomUnit == null)
        {
            partError = true;
            return;
        }
        unitName = _dataCustomUnit.GetUnitName(player);
        name = unitName;

        CreateParts(_dataCustomUnit);
        // base.Init runs only when CreateParts left no error.
        if (isError)
        {
            return;
        }

        base.Init();
    }

    /// <summary>
    /// 记下当前的插槽, 之后随单位数据推送
    /// </summary>
    public void SaveSlots()
    {
        rootPart.SaveSlots(_dataCustomUnit);
        _dataCustomUnit.DP_DirtySlot();
    }

    public void SetNickName(string nickName)
    {
        _dataCustomUnit.nickName = nickName;
        _dataCustomUnit.DP_DirtyName();
    }

    public void AddStatPoint(int index, int count)
    {
        // index must lie within spAdds; count is added without a check.
        _dataCustomUnit.spAdds[index].value += count;
        _dataCustomUnit.DP_DirtySpAdd();
    }

    public void ResetStatPoint(IAmountChange cost)
    {
        DataAPI.CustomUnits_ResetSPAdd(_dataCustomUnit, cost);
    }
}
