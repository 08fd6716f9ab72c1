/*
 * Builds a machine unit from a named preset. Init fetches or creates the preset's data through the
 * player's prefab-unit store, creates the parts from it, changes the level when one is asked for,
 * and then runs the base Init.
 */
using UnityEngine;

/// <summary>
///     按预设(Data/Define/PrefabUnit)组装的机械体, 零件由预设生成
/// </summary>
public class PrefabUnit : AssembleUnit
{
    private DataPrefabUnit _dataPrefabUnit;

    public override DataAssembleUnit dataAssembleUnit
    {
        get { return _dataPrefabUnit; }
    }

    // level, star小于0时使用预设数据的等级
    public void Init(PlayerData player, string prefabUnitName, int level, int star)
    {
        unitClass = UnitClass.Prefab;
        this.player = player;
        name = prefabUnitName;

        _dataPrefabUnit = player.prefabUnits.GetOrCreate(player, prefabUnitName, level, star);
        // When no data comes back, partError is set and Init returns early, so neither the parts
        // nor the base Init are created.
        if (_dataPrefabUnit == null)
        {
            partError = true;
            return;
        }
        unitName = _dataPrefabUnit.GetUnitName(player);

        CreateParts(_dataPrefabUnit);
        if (isError)
        {
            return;
        }
        // Only a non-negative level leads to SetLevel, and the star is compared only after that.
        // Level 5 with star 2, on a root part at level 5 with star 1, still calls SetLevel(5, 2,
        // true).
        if (level >= 0 && (rootPart.levelBase != level || rootPart.star != star))
        {
            SetLevel(level, star, true);
        }

        base.Init();
    }
}
