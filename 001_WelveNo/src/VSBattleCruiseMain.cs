/*
 * Runs one cruise battle scene from setup to result screen. Awake checks login, configures the
 * game client, resets the VSBattle globals and starts ads and analytics. Start passes _InitBattle
 * to a data check; the coroutine it starts builds both bases, loot limits, players and fleets,
 * then sets initBattleOK. Update does nothing until that flag is set; after it, each frame prunes
 * and orders each side's AI list, advances the timer and counts live units to decide the winner.
 * GameWin and GameLose act once, halt every AI, and run a coroutine that gathers drops, caps or
 * scales loot and shows the result panel with time frozen.
 */
using CibaLua;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using WelveNo;
using System.Collections;

public class VSBattleCruiseMain : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only after the login check passes and cleared in OnDestroy, so it stays null
    /// when Awake sends the player back to the loading scene.
    /// </summary>
    public static VSBattleCruiseMain instance;

    public const int channel = 0;
    /// <summary>
    /// Every unit is spawned into channel 0, and chlUnits holds chlCount lists per side; Update's
    /// loops and its [side][0] lookups rely on this sizing.
    /// </summary>
    public const int chlCount = 1;

    public VSBattleCruisePlayUI uiPlay;
    public VSBattleCruiseWinUI uiWin;
    public VSBattleCruiseLoseUI uiLose;
    public GameObject uiTutorial;

    public NetProblemGameStop netProblemGameStop;
    public Image imagePlayMask;

    [HideInInspector]
    public Unit[] baseUnits = new Unit[2];
    [HideInInspector]
    private List<MissionEvent> missionEvents = new List<MissionEvent>();

    /// <summary>
    /// Per-side, per-channel AI lists built in _InitBattleAsync and shared with VSBattle; Update
    /// removes dead entries from them and re-sorts them every frame.
    /// </summary>
    private CibaLinkedList<VSUnitAI>[][] chlUnits;

    public bool initBattleOK { get; private set; }

    /// <summary>
    /// These read straight through to the VSBattle statics, so they show whatever Awake or later
    /// code has stored there at the moment of access.
    /// </summary>
    private int missionId { get { return VSBattle.missionId; } }
    private int diffcult { get { return VSBattle.diffcult; } }
    private VSGameMode gameMode { get { return VSBattle.gameMode; } }
    private VSBattleLoot loot { get { return VSBattle.loot; } }

    /// <summary>
    /// Name and id reported to analytics at level start, finish and fail; a cruise mode not matched
    /// in Awake keeps this empty name.
    /// </summary>
    private string _levelName = string.Empty;
    private int _levelId;
    private float __debugTimer;

    /// <summary>
    /// The battle leaves timeScale at 0 under the result panel or at 1.5 during the late-game
    /// speed-up, so it is restored to 1 for the next scene.
    /// </summary>
    private void OnDestroy()
    {
        instance = null;
        Time.timeScale = 1f;
    }

    private void Awake()
    {
        // Frees memory and unused assets left by the previous scene, including the Lua side when
        // its manager exists, before the battle loads.
        GC.Collect();
        Resources.UnloadUnusedAssets();
        if (CibaLuaManager.instance != null)
        {
            CibaLuaManager.instance.LuaGC();
        }

        // Without a finished login the scene hands control back to the loading scene and none of
        // the battle setup below runs.
        if (!VSFirstLoading.gameInitAndLoginOK)
        {
            SceneManager.LoadScene("VSFirstLoading");
            return;
        }

        // Time stays frozen until Start sets it back to 1.
        Time.timeScale = 0;
        instance = this;

        Common.InitScene(GameState.BattleCurise, "VSBattle");
        GameClient.Init(VSWorldData.OnDataPulling, Common.OnDataLoaded, null, VSWorldData.OnHeart, null);
        GameClient.autoReloginAllowRspCode = new int[] { -5, -3 };
        GameClient.autoReloginTime = 0.5f;
        CibaErrorCatch.logSendAPI = HelperAPI.Bug;

        BattleTextPopManager.Init();
        GetComponent<FullScreenBlockController>().showGameClientState = false;

        // Clear runs first so the mode, mission and difficulty written next are not wiped;
        // difficulty is the cruise mode's integer value.
        VSBattle.Clear();
        VSBattle.gameMode = VSGameMode.Cruise;
        VSBattle.missionId = VSSetting.missionId;
        VSBattle.diffcult = (int)VSSettingBattleCruise.enemyInfo.mode;
        VSBattle.monoInstance = this;

        // The battle lasts 180 seconds; Update ends it at that point and speeds time up after two
        // thirds (120 s). A winner of -1 means undecided, and GameWin and GameLose only act while
        // it is negative.
        VSBattle.gameTime = 180;
        VSBattle.winner = -1;
        VSBattle.monoInstance = this;

        uiWin.Init(VSBattle.gameMode, VSBattle.missionId, VSBattle.diffcult);
        uiLose.Init(VSBattle.gameMode, VSBattle.missionId, VSBattle.diffcult);

        // Ads are prepared only while contract1 is false; a failure is logged so the rest of setup
        // still runs.
        try
        {
            if (!VSWorldData.topUp.contract1)
            {
                CibaAppTool.AutoAdsInit();
                CibaAppTool.AutoAdsPrepareRewardedVideo();
                CibaAppTool.AutoAdsPrepareInterstitial();
            }
        }
        catch (Exception ex)
        {
            CibaLog.Error("AutoAds init fail:" + ex.Message);
        }

        try
        {
            // Only the analytics name depends on the mode; all four modes use level id 0.
            switch (VSSettingBattleCruise.enemyInfo.mode)
            {
                case VSCruiseMode.PVP:
                    _levelName = "CruisePVP"; _levelId = 0;
                    break;
                case VSCruiseMode.Guerrilla:
                    _levelName = "CruiseGuerrilla"; _levelId = 0;
                    break;
                case VSCruiseMode.Normal:
                    _levelName = "CruiseNormal"; _levelId = 0;
                    break;
                case VSCruiseMode.Boss:
                    _levelName = "CruiseBoss"; _levelId = 0;
                    break;
            }
            if (_levelName == null)
            {
                _levelName = "Unknown";
            }

            CibaAppTool.AnalyticsInit();
            CibaAppTool.AnalyticsLevelStart(_levelName, _levelId);
        }
        catch (Exception ex)
        {
            CibaLog.Error("Analytics init fail:" + ex.Message);
        }
    }

    private void Start()
    {

        // The play UI stays hidden behind an opaque black mask until _InitBattleAsync finishes and
        // fades the mask out.
        uiPlay.gameObject.SetActive(false);
        imagePlayMask.gameObject.SetActive(true);
        imagePlayMask.color = new Color(0f, 0f, 0f, 1);
        Time.timeScale = 1f;
        VSAudioPlayer.StopBGM();
        // _InitBattle is passed as a callback, so battle building starts from the checker rather
        // than directly here.
        VSBattleDataChecker.CheckBattleCruise(_InitBattle);
        // Boss battles use BGM track 2 and all other modes track 1, both looping.
        if (VSSettingBattleCruise.enemyInfo.mode == VSCruiseMode.Boss)
        {
            VSAudioPlayer.PlayBGM(2, loop: true);
        }
        else
        {
            VSAudioPlayer.PlayBGM(1, loop: true);
        }
    }

    private void _InitBattle()
    {
        // Runs as a coroutine because each fleet's unit creation yields.
        StartCoroutine(_InitBattleAsync());
    }

    private IEnumerator _InitBattleAsync()
    {
        // init channel
        chlUnits = new CibaLinkedList<VSUnitAI>[2][];
        // Two sides, each with chlCount channel lists.
        chlUnits[0] = new CibaLinkedList<VSUnitAI>[chlCount];
        chlUnits[1] = new CibaLinkedList<VSUnitAI>[chlCount];

        for (int i = 0; i < chlCount; i++)
        {
            chlUnits[0][i] = new CibaLinkedList<VSUnitAI>();
            chlUnits[1][i] = new CibaLinkedList<VSUnitAI>();
        }

        //init base
        {
            // Each base is an empty unit on the y axis: player 0's below the origin at
            // -battleCruiseBasePosY, player 1's above it; units aim at the opposing one.
            var emptyBase0 = new GameObject("EmptyBase");
            baseUnits[0] = emptyBase0.AddComponent<EmptyUnit>();
            baseUnits[0].Init();
            emptyBase0.transform.position = new Vector3(0f, -VSConst.battleCruiseBasePosY, 0f);
        }

        {
            var emptyBase1 = new GameObject("EmptyBase");
            baseUnits[1] = emptyBase1.AddComponent<EmptyUnit>();
            baseUnits[1].Init();
            emptyBase1.transform.position = new Vector3(0f, VSConst.battleCruiseBasePosY, 0f);
        }

        // VSBattle receives the bases and lists before loot is set and before any unit is created.
        VSBattle.InitBattleCruise(baseUnits, chlUnits);

        loot.playerBaseExpReward = (int)ConfigCruiseDrop._.BaseExpReward;
        loot.moneyRewardBase = ConfigCruiseDrop.GetMoneyRewardBase(VSSettingBattleCruise.enemyInfo.mode);
        // Boss money is the base reward times a factor, truncated; for example 1000 × 0.25 gives
        // 250.
        loot.bossDropMoneyBase = (int)(loot.moneyRewardBase * (float)ConfigCruiseDrop._.BossDropMoneyRewardBaseFactor);
        loot.dropBlueprintTypeMaxCount = (int)ConfigCruiseDrop._.DropBlueprintTypeMaxCount;
        loot.pointForDrop = ConfigCruiseDrop._.PointForDrop;
        loot.dropLootRandom = ConfigCruiseDrop._.DropLootRandom;
        // Boss, PVP and Normal modes get the boss loot table; Guerrilla and any other mode get
        // null.
        if ((VSSettingBattleCruise.enemyInfo.mode == VSCruiseMode.Boss) || (VSSettingBattleCruise.enemyInfo.mode == VSCruiseMode.PVP)
            || (VSSettingBattleCruise.enemyInfo.mode == VSCruiseMode.Normal))
        {
            loot.bossDropLootRandom = ConfigCruiseDrop._.BossDropLootRandom;
        }
        else
        {
            loot.bossDropLootRandom = null;
        }

        var fleet = WorldData.player.cruiseFleets.Get(VSSettingBattleCruise.player0FleetId);
        // CLevel comes from the fleet's winPoint and the mode, MFLevel from the enemy info; each
        // then gains the player's fleet bonus and is clamped to 0..200, so 195 + 10 becomes 200.
        loot.CLevel = ConfigCLevel.Get_CuirseCLevel(fleet.winPoint, (int)VSSettingBattleCruise.enemyInfo.mode);
        loot.MFLevel = VSSettingBattleCruise.enemyInfo.MFLevel;

        loot.CLevel += WorldData.player.GetCruiseCLevelAdd(fleet);
        loot.MFLevel += WorldData.player.GetCruiseMFLevelAdd(fleet);

        loot.MFLevel = Mathf.Clamp(loot.MFLevel, 0, 200);
        loot.CLevel = Mathf.Clamp(loot.CLevel, 0, 200);

        // Dropper and item systems are initialised before units exist, because enemy units receive
        // a VSItemDropper as they spawn.
        VSItemDropper.Init();
        VSItem.Init();

        //init players
        VSBattle.players = new PlayerData[2];
        // Each player's CalcGlobal runs before its fleet building is created.
        VSBattle.player0 = VSBattle.players[0] = WorldData.player; VSBattle.player0.CalcGlobal();
        VSBattle.player1 = VSBattle.players[1] = VSSettingBattleCruise.enemyInfo.player; VSBattle.player1.CalcGlobal();

        //player 0 building
        var building0 = VSCruisePlayerBuilding.CreateBuildling(VSBattle.player0, VSBattle.player0.cruiseFleets.Get(VSSettingBattleCruise.player0FleetId));
        // Player 0's units are created fully before player 1's start.
        yield return StartCoroutine(building0.CreateUnits());

        //player 1 building
        var building1 = VSCruisePlayerBuilding.CreateBuildling(VSBattle.player1, VSBattle.player1.cruiseFleets.Get(VSSettingBattleCruise.player1FleetId));
        yield return StartCoroutine(building1.CreateUnits());

        // The enemy building's boss count becomes the total shown in battle statistics.
        VSBattle.statistics.enemy1BossTotalCount = building1.bossCount;

        uiPlay.gameObject.SetActive(true);
        uiPlay.Init();

        // The mask fades over 0.15 s and is deactivated when the tween ends; initBattleOK is set
        // in the same frame, so Update starts while the fade is still running.
        imagePlayMask.DOFade(0, 0.15f).OnComplete(() =>
        {
            imagePlayMask.gameObject.SetActive(false);
        });

        initBattleOK = true;
    }

    /// <summary>
    /// Assigned as onDie to every unit spawned here; it reports the loss to VSBattle under the
    /// unit's owner.
    /// </summary>
    private void _OnDie(Unit unit)
    {
        VSBattle.UnitDead(unit.playerId);
    }

    /// <summary>
    /// Spawns a custom unit pushed back along y by battleCruiseEnterOffset: player 0 below pos
    /// facing 0°, player 1 above it rotated 180°. With pos (0,500,0) and an offset of 300, player
    /// 0's unit starts at (0,200,0). It always gets the "VSUnitAI_Super" behaviour.
    /// </summary>
    public CustomUnit CreateCustomUnit(int playerId, int faction, int customUnitId, Vector3 pos)
    {
        var customUnit = UnitManager.CreateCustomUnit(VSBattle.players[playerId], customUnitId);
        customUnit.channel = channel;
        if (playerId == 0)
        {
            customUnit.ResetPosition(pos - new Vector3(0, VSConst.battleCruiseEnterOffset, 0), 0);
        }
        else
        {
            customUnit.ResetPosition(pos + new Vector3(0, VSConst.battleCruiseEnterOffset, 0), 180f);
        }
        var unitAI = VSUnitAI.Create(customUnit, "VSUnitAI_Super");
        unitAI.Init(baseUnits[1 - playerId], playerId, channel);
        // Update ends a leading 52 the first frame it sees it. isEntered false keeps Update from
        // pruning this AI while its unit is not yet valid.
        unitAI.PushCmd(52);
        unitAI.PushCmd(51);
        unitAI.PushCmd(0);
        unitAI.isEntered = false;
        VSBattle.AddUnitInList(playerId, channel, unitAI);
        if (playerId == 1)
        {
            // Only enemy units get a VSItemDropper, added when the unit lacks one.
            if (customUnit.GetComponent<VSItemDropper>() == null)
            {
                customUnit.gameObject.AddComponent<VSItemDropper>();
            }
        }
        VSBattle.UnitCreate(customUnit, playerId, channel);
        customUnit.onDie = _OnDie;
        return customUnit;
    }

    /// <summary>
    /// Same placement, commands and registration as CreateCustomUnit, for a unit built from a
    /// prefab by name, level and star.
    /// </summary>
    public Unit CreatePrefabUnit(int playerId, int faction, DataGenericUnit info, Vector3 pos)
    {
        string unitName = info.name;

        var unit = UnitManager.CreatePrefabUnit(VSBattle.players[playerId], info.name, info.level, info.star);
        unit.channel = channel;
        if (playerId == 0)
        {
            unit.ResetPosition(pos - new Vector3(0, VSConst.battleCruiseEnterOffset, 0), 0);
        }
        else
        {
            unit.ResetPosition(pos + new Vector3(0, VSConst.battleCruiseEnterOffset, 0), 180f);
        }

        string unitBehaviour = "VSUnitAI_Super";

        var unitAI = VSUnitAI.Create(unit, unitBehaviour);
        unitAI.Init(baseUnits[1 - playerId], playerId, channel);
        unitAI.PushCmd(52);
        unitAI.PushCmd(51);
        unitAI.PushCmd(0);
        unitAI.isEntered = false;
        if (playerId == 1)
        {
            if (unit.GetComponent<VSItemDropper>() == null)
            {
                unit.gameObject.AddComponent<VSItemDropper>();
            }
        }
        VSBattle.AddUnitInList(playerId, channel, unitAI);
        VSBattle.UnitCreate(unit, playerId, channel);
        unit.onDie = _OnDie;
        return unit;
    }

    //Unit Create
    public Unit CreateUnit(int playerId, int faction, DataGenericUnit info, Vector3 pos)
    {
        string unitName = info.name;

        var unit = UnitManager.CreateSimpleUnit(VSBattle.players[playerId], unitName, info.level, info.star);
        unit.channel = channel;
        if (playerId == 0)
        {
            unit.ResetPosition(pos - new Vector3(0, VSConst.battleCruiseEnterOffset, 0), 0);
        }
        else
        {
            unit.ResetPosition(pos + new Vector3(0, VSConst.battleCruiseEnterOffset, 0), 180f);
        }

        VSUnitConfig unitcfg = VSUnitConfigDefine.Get(unit.unitName);
        string unitBehaviour = "VSUnitAI";
        if (unitcfg != null)
        {
            unitBehaviour = unitcfg.ai;
        }

        var unitAI = VSUnitAI.Create(unit, unitBehaviour);
        unitAI.Init(baseUnits[1 - playerId], playerId, channel);
        unitAI.PushCmd(52);
        unitAI.PushCmd(51);
        unitAI.PushCmd(0);
        unitAI.isEntered = false;
        if (playerId == 1)
        {
            if (unit.GetComponent<VSItemDropper>() == null)
            {
                unit.gameObject.AddComponent<VSItemDropper>();
            }
        }
        VSBattle.AddUnitInList(playerId, channel, unitAI);
        VSBattle.UnitCreate(unit, playerId, channel);
        unit.onDie = _OnDie;
        return unit;
    }

    //Quit
    public void Quit()
    {
        _GameStop();
        CibaAppTool.AnalyticsLevelFail(_levelName, _levelId);
        VSAudioPlayer.ResetBGM();

        bool isPageExist;
        string pageScene;
        string pageLabel;
        object pageData;
        VSLobbyMain.Utils_GetBattlePage(gameMode, 0, 0, false, false, out isPageExist, out pageScene, out pageLabel, out pageData);
        VSLobbyMain.enterPage = pageScene;
        VSLobbyMain.enterSubLabel = pageLabel;
        VSLobbyMain.enterData = pageData;
        if (isPageExist)
        {
            ScreenLoading.Load("VSLobby", pageScene);
            VSLobbyMain.preloadPageScene = pageScene;
        }
        else
        {
            ScreenLoading.Load("VSLobby");
            VSLobbyMain.preloadPageScene = string.Empty;
        }
    }

    /// <summary>
    /// The click sound plays even when the game is already stopped. Otherwise, an interstitial is
    /// shown when contract1 is false, then the quit dialog opens.
    /// </summary>
    public void OnClickPause()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (VSBattle.isGameStop)
        {
            return;
        }

        if (!VSWorldData.topUp.contract1)
        {
            CibaAppTool.AutoAdsShowInterstitial();
        }

        CibaModalDialogManager.ShowWindow("MessageBoxCruiseQuitBattle").Get<VSMsgBoxBattleCruisePause>().Init();
    }

    /// <summary>
    /// Nothing runs before init finishes, while Common.pause is set, or after the game is stopped.
    /// </summary>
    private void Update()
    {
        if (!initBattleOK)
        {
            return;
        }
        if (Common.pause)
        {
            return;
        }
        if (VSBattle.isGameStop)
        {
            return;
        }

        // exit battle
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Home))
        {
            OnClickPause();
            return;
        }

        UnitManager.Update();
        // The timer uses scaled time, so it also runs faster during the 1.5× speed-up.
        VSBattle.gameTimer += Time.deltaTime;

        // remove unit
        for (int ci = 0; ci < 2; ci++)
        {
            for (int i = 0; i < chlCount; i++)
            {
                var currAIs = chlUnits[ci][i];
                LinkedListNode<VSUnitAI> next;
                for (var node = currAIs.First; node != null; node = next)
                {
                    next = node.Next;
                    if (node.Value == null
                        || (node.Value.isEntered && !node.Value.unit.isValid))
                    {

                        currAIs.Remove(node);
                        continue;
                    }
                    // Otherwise, once IsStartCruiseModeFreeAttack holds, the AI's queue is
                    // replaced by the single command 4.
                    if (node.Value.PeekCmd() == 52) // cruise mode in
                    {
                        node.Value.EndCmd();
                    }
                    else if (node.Value.IsStartCruiseModeFreeAttack())
                    {
                        node.Value.ClearCmd();
                        node.Value.PushCmd(4);
                    }
                }
                // Side 1 is sorted by ascending y and side 0 by descending y, so each list begins
                // with the unit nearest the opposing base's end of the field.
                if (ci == 1)
                {
                    currAIs.Sort((a, b) => (a.unit.position.y > b.unit.position.y) ? 1 : -1);
                }
                else
                {
                    currAIs.Sort((a, b) => (a.unit.position.y < b.unit.position.y) ? 1 : -1);
                }
            }
        }

        //每帧
        missionEvents.ForEach(e => e.OnUpdate());

        // game time long
        if (VSBattle.gameTimer > VSBattle.gameTime && VSBattle.winner < 0)
        {
            VSBattle.winner = 1;

            _GameStop();
            StartCoroutine(_ShowLose(0f));
        }


        // game time end to player0
        if (VSBattle.gameTimer > VSBattle.gameTime * 0.666f)
        {
            Time.timeScale = 1.5f;
        }

        // Win/Lose    
        int player0UnitCount = 0;
        if (chlUnits[0][0].Count <= 0 || UnitManager.playerUnits[0].Count <= 0)
        {
            player0UnitCount = 0;
        }
        else
        {
            foreach (Unit unit in UnitManager.playerUnits[0])
            {
                if (unit == null || unit.isFree) continue;

                if (Math.Abs(unit.transform.position.x) > 1800 || Math.Abs(unit.transform.position.y) > 3200)
                    CibaLog.Warning("unit position warning: " + UnitManager.DebugMsg(unit));
                if (unit.state == UnitState.Dying && Time.time - unit.dieTime > 1)
                    CibaLog.Warning("die time warning: " + UnitManager.DebugMsg(unit));

                if (Mathf.Abs(unit.transform.position.x) > VSConst.battleFaraway - 100)
                    continue;
                if (Mathf.Abs(unit.transform.position.y) > VSConst.battleFaraway - 100)
                    continue;
                if ((UnitDefenceType)unit.defenceType == UnitDefenceType.Stealth)
                    continue;

                player0UnitCount++;
            }
        }

        int player1UnitCount = 0;
        if (chlUnits[1][0].Count <= 0 || UnitManager.playerUnits[1].Count <= 0)
        {
            player1UnitCount = 0;
        }
        else
        {

            foreach (Unit unit in UnitManager.playerUnits[1])
            {
                if (unit == null || unit.isFree) continue;
                if (Math.Abs(unit.transform.position.x) > 1800 || Math.Abs(unit.transform.position.y) > 2500)
                    CibaLog.Warning("unit position warning: " + UnitManager.DebugMsg(unit));
                if (unit.state == UnitState.Dying && Time.time - unit.dieTime > 1)
                    CibaLog.Warning("die time warning: " + UnitManager.DebugMsg(unit));

                if (Mathf.Abs(unit.transform.position.x) > VSConst.battleFaraway - 100)
                    continue;
                if (Mathf.Abs(unit.transform.position.y) > VSConst.battleFaraway - 100)
                    continue;
                if ((UnitDefenceType)unit.defenceType == UnitDefenceType.Stealth)
                    continue;

                player1UnitCount++;
            }
        }
        uiPlay.SetFleetInfo(player0UnitCount, player1UnitCount);

        // When both sides reach zero in the same frame, GameLose sets the winner first, so GameWin
        // does nothing and the result is a loss.
        if (VSBattle.winner < 0)
        {
            if (player0UnitCount <= 0)
            {
                GameLose(2.5f);
            }
            if (player1UnitCount <= 0)
            {
                GameWin(2.5f);
            }
        }

        // TP_Check runs on every 30th frame.
        if (Time.frameCount % 30 == 0)
            VSBattle.TP_Check();
    }

    /// <summary>
    /// Time goes back to 1, VSBattle stops, and every unit with a VSUnitAI has its queue replaced
    /// by command 2.
    /// </summary>
    private void _GameStop()
    {
        Time.timeScale = 1f;
        VSBattle.StopGame();
        foreach (var unit in UnitManager.allUnits)
        {
            if (unit != null && unit.GetComponent<VSUnitAI>())
            {
                unit.GetComponent<VSUnitAI>().ClearCmd();
                unit.GetComponent<VSUnitAI>().PushCmd(2);
            }
        }
    }

    /// <summary>
    /// Only the first GameWin or GameLose call takes effect; later calls find the winner already
    /// set.
    /// </summary>
    public void GameWin(float delay = 2.5f)
    {
        if (VSBattle.winner < 0)
        {
            VSBattle.winner = 0;
            _GameStop();
            StartCoroutine(_ShowWin(delay));
        }
    }

    public void GameLose(float delay = 2.5f)
    {
        if (VSBattle.winner < 0)
        {
            VSBattle.winner = 1;
            _GameStop();
            StartCoroutine(_ShowLose(delay));
        }
    }

    /// <summary>
    /// Any id other than 0 counts as a loss.
    /// </summary>
    public void GameEnd(int winPlayerId, float delay = 5f)
    {
        if (winPlayerId == 0)
        {
            GameWin(delay);
        }
        else
        {
            GameLose(delay);
        }
    }

    /// <summary>
    /// Checks for network errors, skips a frame and waits while an error is shown. It then collects
    /// drops each frame until none are left, or logs an error after 5 unscaled seconds, before
    /// finishing the loot and showing the panel.
    /// </summary>
    private IEnumerator _ShowWin(float delay)
    {
        float timePass = Time.unscaledTime;
        netProblemGameStop.GameEndErrorCheck();

        yield return null;
        yield return new WaitWhile(() => netProblemGameStop.errorShown);

        while (true)
        {
            if (VSItem.itemList.Count <= 0)
            {
                break;
            }
            if (Time.unscaledTime - timePass > 5.0f)
            {
                CibaLog.Error("DropItem collect fail.");
                break;
            }
            VSItem.CollectAll();

            yield return null;
        }

        // Quest money is the mode's base reward, and battle money is capped at
        // LootMoneyAmountMaxLimit.
        loot.moneyQuest = loot.moneyRewardBase;

        if (loot.moneyBattleGet > (int)ConfigCruiseDrop._.LootMoneyAmountMaxLimit)
        {
            loot.moneyBattleGet = (int)ConfigCruiseDrop._.LootMoneyAmountMaxLimit;
        }

        uiWin.PrepareData();

        // Only the rest of the delay is waited: with a delay of 2.5 and 1 s spent above, it waits
        // 1.5 more; past the delay it does not wait.
        float delta = Time.unscaledTime - timePass;
        if (delta < delay)
        {
            yield return new WaitForSeconds(delay - delta);
        }

        GetComponent<FullScreenBlockController>().showGameClientState = true;

        // Time freezes under the result panel; OnDestroy restores it.
        Time.timeScale = 0f;

        // The interstitial shows only without contract1 and outside tutorial battles.
        if (!VSWorldData.topUp.contract1 && !VSSetting.tutorialBattle)
        {
            CibaAppTool.AutoAdsShowInterstitial();
        }

        CibaAppTool.AnalyticsLevelFinish(_levelName, _levelId);

        VSAudioPlayer.PlayBGM(3, loop: false);
        uiWin.Show();
    }

    private IEnumerator _ShowLose(float delay)
    {
        float timePass = Time.unscaledTime;
        netProblemGameStop.GameEndErrorCheck();

        yield return null;
        yield return new WaitWhile(() => netProblemGameStop.errorShown);

        while (true)
        {
            if (VSItem.itemList.Count <= 0)
            {
                break;
            }
            if (Time.unscaledTime - timePass > 5.0f)
            {
                CibaLog.Error("DropItem collect fail.");
                break;
            }
            VSItem.CollectAll();

            yield return null;
        }

        // Battle money is capped first, then every battle gain is scaled by LoseLootFactor and
        // truncated: 8000 with a cap of 5000 and a factor of 0.5 becomes 2500.
        if (loot.moneyBattleGet > (int)ConfigCruiseDrop._.LootMoneyAmountMaxLimit)
        {
            loot.moneyBattleGet = (int)ConfigCruiseDrop._.LootMoneyAmountMaxLimit;
        }
        loot.moneyBattleGet = (int)(loot.moneyBattleGet * (float)ConfigCruiseDrop._.LoseLootFactor);
        loot.billBattleGet = (int)(loot.billBattleGet * (float)ConfigCruiseDrop._.LoseLootFactor);
        loot.productPointBattleGet = (int)(loot.productPointBattleGet * (float)ConfigCruiseDrop._.LoseLootFactor);
        loot.partFragmentCountBattleGet = (int)(loot.partFragmentCountBattleGet * (float)ConfigCruiseDrop._.LoseLootFactor);


        uiLose.PrepareData();

        float delta = Time.unscaledTime - timePass;
        if (delta < delay)
        {
            yield return new WaitForSeconds(delay - delta);
        }

        FullScreenBlockController.instance.showGameClientState = true;

        Time.timeScale = 0f;

        if (!VSWorldData.topUp.contract1 && !VSSetting.tutorialBattle)
        {
            CibaAppTool.AutoAdsShowInterstitial();
        }

        CibaAppTool.AnalyticsLevelFail(_levelName, _levelId);

        VSAudioPlayer.PlayBGM(4, loop: false);
        uiLose.Show();
    }

    /// <summary>
    /// Common.QuitClear runs when the application exits during a battle.
    /// </summary>
    private void OnApplicationQuit()
    {
        Common.QuitClear();
    }
}
