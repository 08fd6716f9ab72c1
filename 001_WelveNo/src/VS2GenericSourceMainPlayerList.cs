/*
 * Builds and holds the local player's generic sources. Load clears everything, stores the player
 * data, then creates one source per research entry: units go into the light, middle or heavy list
 * and also into allUnits, and skills and turrets get their own lists. It then adds the player's
 * base and one source per custom unit id. The lookups match the fleet in use against these lists
 * by name or id, so Load must run before any of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CibaLua;
using LuaInterface;

/// <summary>
/// 主玩家可使用列表
/// </summary>
public class VS2GenericSourceMainPlayerList : VS2GenericSourceList
{
    private Transform _nodeInvisible;

    public List<VS2GenericSource> lightUnits = new List<VS2GenericSource>();
    public List<VS2GenericSource> middleUnits = new List<VS2GenericSource>();
    public List<VS2GenericSource> heavyUnits = new List<VS2GenericSource>();
    public List<VS2GenericSource> baseSkills = new List<VS2GenericSource>();
    public List<VS2GenericSource> turrets = new List<VS2GenericSource>();
    public List<VS2GenericSource> baseUnits = new List<VS2GenericSource>();

    public override void Clear()
    {
        // Each light, middle and heavy unit is also in allUnits, so clearing allUnits' sources
        // covers them; the class lists are only emptied afterwards.
        allUnits.ForEach(i => i.Clear());
        baseSkills.ForEach(i => i.Clear());
        turrets.ForEach(i => i.Clear());
        baseUnits.ForEach(i => i.Clear());
        customUnits.ForEach(i => i.Clear());
        prefabUnits.ForEach(i => i.Clear());

        allUnits.Clear();
        lightUnits.Clear();
        middleUnits.Clear();
        heavyUnits.Clear();
        baseSkills.Clear();
        turrets.Clear();
        baseUnits.Clear();
        customUnits.Clear();
        prefabUnits.Clear();
    }

    public override void Recalc()
    {
        allUnits.ForEach(i => i.Recalc());
        baseSkills.ForEach(i => i.Recalc());
        turrets.ForEach(i => i.Recalc());
        baseUnits.ForEach(i => i.Recalc());
        customUnits.ForEach(i => i.Recalc());
        prefabUnits.ForEach(i => i.Recalc());
    }

    public override void Load(PlayerData data)
    {
        // Clearing first keeps a reload from duplicating sources.
        Clear();

        _playerData = data;

        // 加载所有通用单位
        foreach (var i in InfoGenericUnitResearch.researchDict.Values)
        {
            if (i.genericType == GenericType.Unit)
            {
                var du = SimpleUnitDefine.GetUnitDoc(i.name);
                var defenseType = SimpleUnitDefine.GetDefenceType(du);

                // A unit whose defence type is none of these three is skipped and never reaches
                // allUnits.
                if (defenseType == DefenceType.Light)
                {
                    // Every source is created under the invisible exhibit node.
                    var g = new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, GenericType.Unit, i.name);
                    lightUnits.Add(g);
                    allUnits.Add(g);
                }
                else if (defenseType == DefenceType.Middle)
                {
                    var g = new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, GenericType.Unit, i.name);
                    middleUnits.Add(g);
                    allUnits.Add(g);
                }
                else if (defenseType == DefenceType.Heavy)
                {
                    var g = new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, GenericType.Unit, i.name);
                    heavyUnits.Add(g);
                    allUnits.Add(g);
                }
            }
            else if (i.genericType == GenericType.BaseSkill)
            {
                // Skills and turrets are not added to allUnits, so GetUnitInUse never returns
                // them.
                baseSkills.Add(new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, i.genericType, i.name));
            }
            else if (i.genericType == GenericType.Turret)
            {
                turrets.Add(new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, i.genericType, i.name));
            }
        }

        // 加载基地
        baseUnits.Add(new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, GenericType.Base, data.playerBase.name));

        // 加载所有自定义单位
        for (int i = 0; i < data.customUnits.unitIdList.Count; ++i)
        {
            // Custom units are built from their id rather than a research name, in the order of
            // unitIdList.
            customUnits.Add(new VS2GenericSource(ModelExhibitNode.nodeInvisible.transform, data, data.customUnits.unitIdList[i]));
        }
    }

    public VS2GenericSource GetUnitInUse(int slotId)
    {
        // slotId indexes the fleet's unit names; a name with no loaded source makes Find return
        // null.
        string unitName = _playerData.fleetInUse.units[slotId];
        return allUnits.Find(i => i.name == unitName);
    }

    public VS2GenericSource GetSkillInUse()
    {
        string unitName = _playerData.fleetInUse.skill;
        return baseSkills.Find(i => i.name == unitName);
    }

    public VS2GenericSource GetTurretInUse()
    {
        string unitName = _playerData.fleetInUse.turret;
        return turrets.Find(i => i.name == unitName);
    }

    public VS2GenericSource GetBase()
    {
        // Throws until Load has added the base source.
        return baseUnits[0];
    }

    public VS2GenericSource GetCustomInUse(int slotId)
    {
        // Custom slots store ids, so the match is by id rather than by name.
        int unitId = _playerData.fleetInUse.customUnits[slotId];
        return customUnits.Find(i => i.id == unitId);
    }
}
