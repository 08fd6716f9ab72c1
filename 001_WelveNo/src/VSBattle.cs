/*
 * Holds the shared state of one battle in static fields: the per-player, per-channel base units
 * and turrets, the unit list of each channel, loot and statistics, and a set of wrapped mode and
 * timer values. InitBattleVS or InitBattleCruise fills this state for the chosen layout. Gameplay
 * code then reports creations and deaths and asks for bases and item drops. Clear resets
 * everything before the next battle. The item drop methods also need monoInstance set by the
 * caller, because neither Init method assigns it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public delegate void VSUnitCreatedDelegate(Unit unit, int channel);

public static class VSBattle
{
    /// <summary>
    /// Indexed [playerId][channel]. The outer size is fixed at two players, and the Init methods
    /// create the inner arrays.
    /// </summary>
    static Unit[][] baseUnits = new Unit[2][];
    /// <summary>
    /// Channel returned by the GetBase and GetBasePart overloads that take no channel: 1 in VS
    /// battles and 0 in cruise battles.
    /// </summary>
    static int midUnitIdx = 0;
    /// <summary>
    /// Uses the same [playerId][channel] layout as baseUnits. Cruise battles store null turrets
    /// here.
    /// </summary>
    static SimpleUnitTurret[][] baseTurrets = new SimpleUnitTurret[2][];
    public static VSUnitCreatedDelegate onUnitCreatedPlayer0 = null;
    public static VSUnitCreatedDelegate onUnitCreatedEnemy1 = null;
    public static PlayerData player0;
    public static PlayerData player1;
    public static PlayerData[] players;
    public static PlayerData playerNone;
    public static MonoBehaviour monoInstance;
    public static EmptyUnit envUnit;
    public static Part envPart;
    public static Transform miscNode;
    /// <summary>
    /// For each player and channel, the AI units from front to back, kept in that order by
    /// AddUnitInList.
    /// </summary>
    public static CibaLinkedList<VSUnitAI>[][] chlUnits;
    public static VSBattleLoot loot;
    public static VSBattleStatistics statistics;
    static CibaTPInt _missionId;
    public static int missionId
    {
        get { return _missionId.value; }
        set { _missionId.value = value; }
    }
    static CibaTPInt _diffcult;
    public static int diffcult
    {
        get { return _diffcult.value; }
        set { _diffcult.value = value; }
    }
    static CibaTPEnum<VSGameMode> _gameMode;
    public static VSGameMode gameMode
    {
        get { return _gameMode.value; }
        set { _gameMode.value = value; }
    }
    static CibaTPInt _gameTime;
    public static int gameTime
    {
        get { return _gameTime.value; }
        set { _gameTime.value = value; }
    }
    static CibaTPFloat _gameTimer;
    public static float gameTimer
    {
        get { return _gameTimer.value; }
        set { _gameTimer.value = value; }
    }
    static CibaTPInt _winner;
    public static int winner
    {
        get { return _winner.value; }
        set { _winner.value = value; }
    }
    public static bool multiChannel { get; private set; }
    public static bool hasTurret { get; private set; }
    public static bool isGameStop { get; private set; }
    public static bool isBattleVS { get; private set; }
    /// <summary>
    /// Runs TP_Check on each of the six wrapped values behind the properties above.
    /// </summary>
    public static void TP_Check()
    {
        _missionId.TP_Check();
        _diffcult.TP_Check();
        _gameMode.TP_Check();
        _gameTime.TP_Check();
        _gameTimer.TP_Check();
        _winner.TP_Check();
    }
    /// <summary>
    /// Horizontal centre of a channel. Outside VS battles there is a single channel at x 0, so the
    /// lookup table is not read and any channel value returns 0.
    /// </summary>
    public static float GetChannelPosX(int channel)
    {
        if (VSBattle.isBattleVS)
            return VSConst.battleVSmoveChannelPosX[channel];
        return 0;
    }
    /// <summary>
    /// Channels reach 300 to each side of their centre in VS battles and have zero width otherwise.
    /// </summary>
    public static float GetChannelHalfWidth()
    {
        if (VSBattle.isBattleVS)
            return 300;
        return 0;
    }
    /// <summary>
    /// Resets every static to its starting value, including the four event hooks. winner goes back
    /// to -1, which matches neither player id 0 nor 1.
    /// </summary>
    public static void Clear()
    {
        monoInstance = null;
        envUnit = null;
        envPart = null;

        baseUnits = null;
        // New two-slot outer arrays are needed because the Init methods write straight into
        // baseUnits[i] and baseTurrets[i].
        baseUnits = new Unit[2][];
        baseTurrets = new SimpleUnitTurret[2][];
        chlUnits = null;
        
        _missionId = new CibaTPInt(0, string.Empty);
        _diffcult = new CibaTPInt(0, string.Empty);
        _gameMode = new CibaTPEnum<VSGameMode>(VSGameMode._None, string.Empty);
        loot = null;
        statistics = null;
        _gameTime = new CibaTPInt(0, string.Empty);
        _gameTimer = new CibaTPFloat(0, string.Empty);
        _winner = new CibaTPInt(-1, string.Empty);
        multiChannel = false;
        hasTurret = false;
        isGameStop = false;
        isBattleVS = false;

        onEnemy1BossCreate = null;
        onEnemy1BossDead = null;
        onUnitCreatedPlayer0 = null;
        onUnitCreatedEnemy1 = null;
    }
    public static void StopGame()
    {
        isGameStop = true;
    }

    /// <summary>
    /// Sets up a multi-channel battle: for each of the two players, it takes one base per channel
    /// from baseHulls[i].GetBase(j) and records that base's turret. Every base must be a
    /// SimpleUnitBase, or the as-cast yields null and reading turret throws.
    /// </summary>
    public static void InitBattleVS(BaseHull[] baseHulls, CibaLinkedList<VSUnitAI>[][] chlUnits)
    {
        VSBattle.multiChannel = true;
        VSBattle.hasTurret = true;
        VSBattle.isBattleVS = true;
        VSBattle.chlUnits = chlUnits;
        VSBattle.loot = new VSBattleLoot();
        VSBattle.statistics = new VSBattleStatistics();

        for (int i = 0; i < 2; ++i)
        {
            baseUnits[i] = new Unit[VSConst.battleVSMoveChannelCount];
            baseTurrets[i] = new SimpleUnitTurret[VSConst.battleVSMoveChannelCount];
            for (int j = 0; j < baseUnits[i].Length; ++j)
            {
                baseUnits[i][j] = baseHulls[i].GetBase(j);
                baseTurrets[i][j] = (baseUnits[i][j] as SimpleUnitBase).turret;
            }
        }
        // In this mode the one-argument base getters return channel 1.
        VSBattle.midUnitIdx = 1;
        VSBattle.playerNone = new PlayerData();
        VSBattle.playerNone.LoadNone();
        // The Env unit is placed at battleFaraway on both axes and is owned by playerNone rather
        // than by either side.
        var go = new GameObject();
        go.transform.position = new Vector3(VSConst.battleFaraway, VSConst.battleFaraway);
        envUnit = go.AddComponent<EmptyUnit>();
        envUnit.Init(playerNone, "Env");
        envPart = envUnit.GetComponent<Part>();
        // _CreateItemDrop and _CreateItemDropDouble parent their drop boxes under this node.
        GameObject miscGo = new GameObject("Misc");
        VSBattle.miscNode = miscGo.transform;
    }
    /// <summary>
    /// Sets up a single-channel battle. baseUnits_ must hold at least two entries, where entry i is
    /// the base of player i. No turrets are recorded, so GetBaseTurret returns null in this mode.
    /// </summary>
    public static void InitBattleCruise(Unit[] baseUnits_, CibaLinkedList<VSUnitAI>[][] chlUnits)
    {
        VSBattle.multiChannel = false;
        VSBattle.hasTurret = false;
        VSBattle.isBattleVS = false;
        VSBattle.chlUnits = chlUnits;
        VSBattle.loot = new VSBattleLoot();
        VSBattle.statistics = new VSBattleStatistics();

        for (int i = 0; i < 2; ++i)
        {
            baseUnits[i] = new Unit[1];
            baseTurrets[i] = new SimpleUnitTurret[1];
            baseUnits[i][0] = baseUnits_[i];
            baseTurrets[i][0] = null;
        }
        // With only one channel, both GetBase overloads resolve to index 0.
        VSBattle.midUnitIdx = 0;
        VSBattle.playerNone = new PlayerData();
        VSBattle.playerNone.LoadNone();
        var go = new GameObject();
        go.transform.position = new Vector3(VSConst.battleFaraway, VSConst.battleFaraway);
        envUnit = go.AddComponent<EmptyUnit>();
        envUnit.Init(playerNone, "Env");
        envPart = envUnit.GetComponent<Part>();
        GameObject miscGo = new GameObject("Misc");
        miscNode = miscGo.transform;
    }
    public static System.Action<int> onEnemy1BossCreate;
    /// <summary>
    /// The callback receives the running total of bosses created, not the number alive: the third
    /// boss created passes 3.
    /// </summary>
    public static void Enemy1BossCreate()
    {
        VSBattle.statistics.enemy1BossCreated += 1;
        VSBattle.statistics.enemy1BossAlive += 1;
        if (onEnemy1BossCreate != null)
            onEnemy1BossCreate(VSBattle.statistics.enemy1BossCreated);
    }
    public static System.Action<int> onEnemy1BossDead;
    /// <summary>
    /// Moves one boss from alive to dead in the statistics.
    /// </summary>
    public static void Enemy1BossDead()
    {
        VSBattle.statistics.enemy1BossAlive -= 1;
        VSBattle.statistics.enemy1BossDead += 1;
    }
    /// <summary>
    /// Raises the creation hook for the owning side, then counts the unit. Any playerId other than
    /// 0 is counted as enemy1. statistics must exist, which means an Init method has run.
    /// </summary>
    public static void UnitCreate(Unit unit, int playerId, int channel)
    {
        if (onUnitCreatedPlayer0 != null && playerId == 0)
            onUnitCreatedPlayer0(unit, channel);
        else if (onUnitCreatedEnemy1 != null && playerId == 1)
            onUnitCreatedEnemy1(unit, channel);
        if (playerId == 0)
        {
            VSBattle.statistics.player0Created += 1;
            VSBattle.statistics.player0Alive += 1;
        }
        else
        {
            VSBattle.statistics.enemy1Created += 1;
            VSBattle.statistics.enemy1Alive += 1;
        }
    }
    /// <summary>
    /// Counts the same way as UnitCreate: any playerId other than 0 is booked to enemy1.
    /// </summary>
    public static void UnitDead(int playerId)
    {
        if (playerId == 0)
        {
            VSBattle.statistics.player0Dead += 1;
            VSBattle.statistics.player0Alive -= 1;
        }
        else
        {
            VSBattle.statistics.enemy1Dead += 1;
            VSBattle.statistics.enemy1Alive -= 1;
        }
    }
    public static Unit GetBase(int playerId, int channel)
    {
        return VSBattle.baseUnits[playerId][channel];
    }
    public static Unit GetBase(int playerId)
    {
        return VSBattle.baseUnits[playerId][VSBattle.midUnitIdx];
    }
    public static Part GetBasePart(int playerId, int channel)
    {
        return VSBattle.baseUnits[playerId][channel].GetComponent<Part>();
    }
    public static Part GetBasePart(int playerId)
    {
        return VSBattle.baseUnits[playerId][VSBattle.midUnitIdx].GetComponent<Part>();
    }
    public static SimpleUnitTurret GetBaseTurret(int playerId, int channel)
    {
        return VSBattle.baseTurrets[playerId][channel];
    }
    /// <summary>
    /// Inserts unitAi into its channel list so the order follows the comments below: player 0 by y
    /// descending, player 1 by y ascending. It stops at the first node that the new unit is
    /// strictly ahead of, so units at equal y keep their arrival order. Example for player 0 with
    /// ys 500, 300, 100 and a new unit at 200: it passes 500 and 300 and goes before 100. An empty
    /// list, or a unit behind every node, is appended at the end.
    /// </summary>
    public static void AddUnitInList(int playerId, int channel, VSUnitAI unitAi)
    {
        var node = (VSBattle.chlUnits[playerId][channel]).First;
        while (node != null)
        {

            if (playerId == 0)
            {
                var thisPos = unitAi.unit.transform.position;
                //bigger y in front of smaller y
                if (thisPos.y > node.Value.unit.transform.position.y)
                {
                    VSBattle.chlUnits[playerId][channel].AddBefore(node, unitAi);
                    return;
                }
            }
            else
            {
                var thisPos = unitAi.unit.transform.position;
                //smaller y in front of bigger y
                if (thisPos.y < node.Value.unit.transform.position.y)
                {
                    VSBattle.chlUnits[playerId][channel].AddBefore(node, unitAi);
                    return;
                }
            }
            node = node.Next;
        }
        VSBattle.chlUnits[playerId][channel].AddLast(unitAi);
    }
    /// <summary>
    /// Does nothing once the game is stopped. Otherwise the box appears after a one second delay,
    /// run as a coroutine on monoInstance.
    /// </summary>
    public static void CreateItemDrop(Vector3 pos, VSItemType itemType, int value)
    {
        if (isGameStop)
            return;
        VSBattle.monoInstance.StartCoroutine(_CreateItemDrop(pos, itemType, value));
    }
    public static void CreateItemDropDouble(Vector3 pos)
    {
        if (isGameStop)
            return;
        VSBattle.monoInstance.StartCoroutine(_CreateItemDropDouble(pos));
    }
    static IEnumerator _CreateItemDrop(Vector3 pos, VSItemType itemType, int value)
    {
        yield return new WaitForSeconds(1f);
        // Checked again after the wait, so a stop during the delay cancels the drop.
        if (isGameStop)
            yield break;
        // Loads the drop box prefab, sets its type and value, and places it under miscNode at pos.
        var itemPrefab = CibaResourceLoad.LoadAsset<GameObject>("Prefab/BattleVS/ItemDropBox");
        var go = MonoBehaviour.Instantiate(itemPrefab);
        var item = go.GetComponent<VSItem>();
        item.Init(itemType, value);
        go.transform.SetParent(VSBattle.miscNode);
        go.transform.position = pos;
    }
    static IEnumerator _CreateItemDropDouble(Vector3 pos)
    {
        yield return new WaitForSeconds(1f);
        if (isGameStop)
            yield break;
        var itemPrefab = CibaResourceLoad.LoadAsset<GameObject>("Prefab/BattleVS/ItemDropBox");
        var go = MonoBehaviour.Instantiate(itemPrefab);
        var item = go.GetComponent<VSItem>();
        // The double-reward box always carries value 0.
        item.Init(VSItemType.DoubleReward, 0);
        go.transform.SetParent(VSBattle.miscNode);
        go.transform.position = pos;
    }
}
