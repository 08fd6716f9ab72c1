/*
 * Runs one battle scene between the player (index 0) and the computer (index 1). Awake resets the
 * global VSBattle state from VSSetting and starts analytics. Start shows the intro dialogs and
 * passes _InitBattle as the callback to VSBattleDataChecker.CheckBattleVS. _InitBattle's coroutine
 * builds both base hulls, the build managers, the skills, the mission events and the loot
 * settings, then sets initBattleOK. Update does nothing until that flag is set. After that, each
 * frame it ticks the skills, the battle timer, the per-lane unit lists, sub-channel occupancy, the
 * build managers, the enemy AI and the mission events. GameWin, GameLose, BaseDestroy and the
 * time-out each act only while VSBattle.winner is negative, so only the first ending starts
 * _ShowWin or _ShowLose.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VS2BattleMain : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake only after the login check passes, and reset to null in OnDestroy, so it
    /// is null while no battle scene is live.
    /// </summary>
    static public VS2BattleMain instance;

    public Color player0Color = Color.cyan;
    public Color enemy1Color = Color.red;

    public VS2BattlePlayUI uiPlay;
    public VS2BattleWinUI uiWin;
    public VS2BattleLoseUI uiLose;
    public GameObject uiTutorial;

    /// <summary>
    /// Number of lanes per side; it sizes the per-player arrays in chlUnits and subChlUses, and
    /// _QuestCompleteTest also walks three bases per hull.
    /// </summary>
    public const int chlCount = 3;

    public NetProblemGameStop netProblemGameStop;

    public Image imagePlayMask;
    public VS2ChannelCapture[] channelCaptures;
    public VS2ChannelIndictor[] channelIndictor;
    /// <summary>
    /// Awake replaces both building objects with new instances, so any value assigned in the
    /// Inspector is discarded.
    /// </summary>
    public VS2PlayerBuilding player0Building;
    public VS2PlayerBuilding enemy1Building;
    /// <summary>
    /// Stays null in a normal battle when the fleet has no skill equipped, which is why Update
    /// null-checks it; the tutorial always creates one.
    /// </summary>
    public BaseSkill player0Skill;
    public BaseSkill enemy1Skill;
    public VSItemSkill player0itemSkill = new VSItemSkill();

    /// <summary>
    /// Indexed by player id. Filled in _InitBattleAsync, and each unit is aimed at the opposing
    /// hull through baseHulls[1 - playerId].
    /// </summary>
    [HideInInspector]
    public BaseHull[] baseHulls = new BaseHull[2];

    /// <summary>
    /// Indexed [playerId][channel]. Allocated in _InitBattleAsync, so it is null before that and
    /// any Create* call made earlier would fail. Update prunes dead entries and re-sorts each lane
    /// every frame.
    /// </summary>
    CibaLinkedList<VSUnitAI>[][] chlUnits;                                    //0  :玩家, 1:電腦
    /// <summary>
    /// Indexed [playerId][channel], with VSConst.subChannelCount slots per lane. Update clears the
    /// slots every frame and refills them from the live units; _SelectLeastUnitSubChl reads them to
    /// choose a spawn x.
    /// </summary>
    List<SubChlUse>[][] subChlUses;
    /// <summary>
    /// Holds units from CreateUnitOther, which start with channel -1. Update copies each one into
    /// the lane list nearest its x but keeps it in this list as well.
    /// </summary>
    CibaLinkedList<VSUnitAI>[] otherUnits;

    /// <summary>
    /// Filled from md.eventList and, in the tutorial, with a METutorial. Update calls OnUpdate on
    /// each event every frame, and _QuestCompleteTest asks the events about quest types it does not
    /// handle itself.
    /// </summary>
    List<MissionEvent> missionEvents = new List<MissionEvent>();

    [HideInInspector]
    public VS3PlayerAI enemyAi;

    /// <summary>
    /// Name and id passed to the analytics level start, finish and fail calls; both are set in
    /// Awake's switch.
    /// </summary>
    string _levelName = string.Empty;
    int _levelId;

    /// <summary>
    /// Set when quest 2 or 3 is EnemyBossKill; Update then appends the boss kill count to the quest
    /// text.
    /// </summary>
    [HideInInspector]
    public bool bossKillMission = false;

    /// <summary>
    /// After the first 20 seconds of a non-tutorial battle, Update passes this flag to the computer
    /// hull's LockTurretShield every frame; before that the shield is forced to locked.
    /// </summary>
    [HideInInspector]
    public bool eventTurretShieldLock = true;

    /// <summary>
    /// Same as the field above, but applied to the player's hull.
    /// </summary>
    [HideInInspector]
    public bool eventPlayerTurretShieldLock = true;

    /// <summary>
    /// Becomes true only on the last step of _InitBattleAsync; Update returns at once while it is
    /// false.
    /// </summary>
    public bool initBattleOK
    {
        get;
        private set;
    }

    /// <summary>
    /// These read-through properties return what Awake copied from VSSetting into VSBattle, so they
    /// hold this battle's values only after that copy.
    /// </summary>
    int missionId
    {
        get
        {
            return VSBattle.missionId;
        }
    }
    int diffcult
    {
        get
        {
            return VSBattle.diffcult;
        }
    }
    VSGameMode gameMode
    {
        get
        {
            return VSBattle.gameMode;
        }
    }
    VSBattleLoot loot
    {
        get
        {
            return VSBattle.loot;
        }
    }

    /// <summary>
    /// Awake, _ShowWin and _ShowLose can leave Time.timeScale at 0, so it is restored here or the
    /// next scene would start frozen.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Without a completed login, Awake loads the first loading scene and returns before instance
    /// or any battle state is set.
    /// </summary>
    void Awake()
    {
        if (VSFirstLoading.gameInitAndLoginOK == false)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("VSFirstLoading");
            return;
        }

        // Freezes game time during setup; Start puts it back to 1.
        Time.timeScale = 0;

        // Frees managed memory, unused assets and, when a Lua manager exists, Lua memory before
        // the battle allocates its own.
        GC.Collect();
        Resources.UnloadUnusedAssets();

        if (CibaLua.CibaLuaManager.instance != null)
        {
            CibaLua.CibaLuaManager.instance.LuaGC();
        }

        instance = this;

        player0Building = new VS2PlayerBuilding();
        enemy1Building = new VS2PlayerBuilding();

        Common.InitScene(GameState.BattleVS);
        // GameClient callbacks are pointed at the VS data handlers; the response codes below
        // enable automatic relogin.
        GameClient.Init(VSWorldData.OnDataPulling, Common.OnDataLoaded, null, VSWorldData.OnHeart);
        GameClient.autoReloginAllowRspCode = new int[] 
        { -5, -3, };
        GameClient.autoReloginTime = 0.5f;  //戰鬥內網路不穩, 需要快一點重連

        CibaErrorCatch.logSendAPI = HelperAPI.Bug;

        BattleTextPopManager.Init();

        // The full-screen block hides the game-client state indicator during play; _ShowWin and
        // _ShowLose turn it back on.
        GetComponent<FullScreenBlockController>().showGameClientState = false;

        VSMissionDefine.SetDiffcult();

        // md is read with the VSSetting values, and here it is used only to decide the time limit.
        VSMissionData.Mission md = VSMissionDefine.missionData.Get(VSSetting.gameMode, VSSetting.missionId, VSSetting.diffcult);

        // Clearing first means nothing left over from an earlier battle survives, and the three
        // values copied next feed the missionId, diffcult and gameMode properties.
        VSBattle.Clear();

        VSBattle.gameMode = VSSetting.gameMode;
        VSBattle.missionId = VSSetting.missionId;
        VSBattle.diffcult = VSSetting.diffcult;

        // Time limit in seconds: 480, or 600 for a boss mission. Update compares gameTimer against
        // it, so a normal mission still undecided after 480 s is lost.
        VSBattle.gameTime = (md.IsBossMission() == false ? 480 : 600);
        // -1 means no winner yet; every ending path acts only while winner is below 0.
        VSBattle.winner = -1;

        // _BossIn runs each time VSBattle reports that a computer boss was created.
        VSBattle.onEnemy1BossCreate = _BossIn;
        VSBattle.monoInstance = this;

        uiWin.Init(gameMode, missionId, diffcult);
        uiLose.Init(gameMode, missionId, diffcult);

        uiPlay.textQuestInfo.text = string.Empty;

        // A failure in ad setup is only logged, so Awake still goes on to set up analytics. The
        // block is skipped when topUp.contract1 is true.
        try
        {
            //關閉廣告時不執行
            if (VSWorldData.topUp.contract1 == false)
            {
                CibaAppTool.AutoAdsInit();

                CibaAppTool.AutoAdsPrepareRewardedVideo();
                CibaAppTool.AutoAdsPrepareInterstitial();
            }
        }
        catch (Exception e)
        {
            CibaLog.Error("AutoAds init fail:" + e.Message);
        }

        try
        {
            // Builds the analytics level name and id. For example, Mission 7 at diffcult 1 gives
            // "Hard7" and 107, while diffcult 0 gives "7" and 7. Endless 3 gives "Endless3" and 0.
            // Modes not listed keep the initial name and id 0.
            switch (gameMode)
            {
                case VSGameMode.Pirate:
                    _levelName = "Pirate";
                    _levelId = 0;
                    break;
                case VSGameMode.Endless:
                    _levelName = "Endless" + missionId;
                    _levelId = 0;
                    break;
                case VSGameMode.Mission:
					if (diffcult > 0) {
						_levelName = "Hard" + missionId;
						_levelId = 100 + missionId;
					} else {
						_levelName = string.Empty + missionId;
						_levelId = missionId;
					}
                    break;
            }

            if (_levelName == null)
            {
                _levelName = "Unknown";
            }

            // Analytics setup sits in its own try, so an exception here only logs and leaves the
            // battle setup unaffected.
            CibaAppTool.AnalyticsInit();
            CibaAppTool.AnalyticsLevelStart(_levelName, _levelId);
        }
        catch (Exception e)
        {
            CibaLog.Error("Analytics init fail:" + e.Message);
        }
    }

    /// <summary>
    /// Start hides the play UI behind a fully opaque black mask, which _InitBattleAsync fades out
    /// once setup has finished.
    /// </summary>
    void Start()
    {
        uiPlay.gameObject.SetActive(false);
        imagePlayMask.gameObject.SetActive(true);
        imagePlayMask.color = new Color(0, 0, 0, 1);

        // Undoes the freeze set in Awake so the dialogs and the setup coroutine can run.
        Time.timeScale = 1.0f;

        VSAudioPlayer.StopBGM();

        VSMissionData.Mission md = VSMissionDefine.missionData.Get(gameMode, missionId, diffcult);

        // _InitBattle is passed as the callback, so battle setup begins through the data checker
        // rather than directly from Start.
        VSBattleDataChecker.CheckBattleVS(md, gameMode, missionId, diffcult, _InitBattle);

		// Tutorial path: the "S0" story box opens first. When it is closed with Cancel, the
		// BattleTutorial dialog is shown with the tutorial overlay, if such a dialog exists.
		if (VSSetting.tutorialBattle) 
		{
			Dictionary<ModalDialogExitCode, ModalDialogExitCallback> callbacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
			callbacks.Add(ModalDialogExitCode.Cancel, delegate(CibaModalDialog m)
			                    {
            	                    VSDialogStage vsDialog = VSDialog.Find(VSDialogCondition.BattleTutorial);
        	                        if (vsDialog != null)
									{
                	                   CibaModalDialog d = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
                	                   d.GetComponent<VSMsgBoxDialog>().Init(vsDialog, uiTutorial);
									
									   VSAudioPlayer.PlayBGM(1, true);
                	                }
			                    });
			
			GameObject msgBox = CibaModalDialogManager.ShowOld("MessageBoxStory", callbacks);
			msgBox.GetComponent<VSMsgBoxStory>().Init("S0");
			
			VSAudioPlayer.PlayBGM(1, true);
		} else { 
        	// Normal path: a battle dialog for this missionId is shown first, and its exit
        	// callback opens the quest box. Without a dialog, the quest box opens directly.
        	VSDialogStage vsDialog = VSDialog.Find(VSDialogCondition.Battle, missionId);
        	if (vsDialog != null)
			{
            	CibaModalDialog d = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
                d.SetExitCallback(delegate(CibaModalDialog m) 
				{
                    CibaModalDialogManager.ShowWindow("MessageBoxVSQuest").Get<VSMsgBoxQuest>().Show(gameMode, missionId, diffcult);
                }).Get<VSMsgBoxDialog>().Init(vsDialog, uiTutorial);
			}
			else
			{
            	CibaModalDialogManager.ShowWindow("MessageBoxVSQuest").Get<VSMsgBoxQuest>().Show(gameMode, missionId, diffcult);
			}

            // Track 2 plays for every tenth missionId except 0 (10, 20, ...), and track 1 for the
            // rest (0, 15, ...); this test applies in every game mode.
            if ((missionId % 10 == 0) && (missionId != 0))
            {
                VSAudioPlayer.PlayBGM(2, true);
            }
            else
            {
                VSAudioPlayer.PlayBGM(1, true);
            }
		}
    }

    void _InitBattle()
    {
        StartCoroutine(_InitBattleAsync());
    }

    /// <summary>
    /// Builds the whole battle in order: players, hulls, units, skills, buildings, lanes, AI,
    /// events, tech bonuses, tutorial hooks, UI and loot. It yields once per event entry and once
    /// per boss, then once more, and only after that sets initBattleOK.
    /// </summary>
    IEnumerator _InitBattleAsync()
    {
        VSMissionData.Mission md = VSMissionDefine.missionData.Get(gameMode, missionId, diffcult);

        // Slot 0 is assigned WorldData.player itself. Slot 1 is a new computer player built for
        // the mission's faction. CalcGlobal is run on each.
        VSBattle.players = new PlayerData[2];
        VSBattle.player0 = VSBattle.players[0] = WorldData.player;
        VSBattle.player0.CalcGlobal();

        VSBattle.player1 = VSBattle.players[1] = new PlayerData();
        VSBattle.player1.LoadDefaultComputer(1, md.faction);
        VSBattle.player1.CalcGlobal();


        //=========== base hull========================
        GameObject protoBaseHull = CibaResourceLoad.LoadAsset<GameObject>("Prefab/BattleVS/BaseHull");
        // A single prefab is instantiated twice. The player hull uses the player's base and the
        // fleet's turret; the computer hull uses md's base unit and turret, both at the mission
        // level and star.
        baseHulls[0] = Instantiate(protoBaseHull).GetComponent<BaseHull>();
        baseHulls[0].name = "BaseHull";
        {
            var turretData = WorldData.fleetInUse.GetTurret(WorldData.units);
            baseHulls[0].Init(VSBattle.players[0]
                            , VSWorldData.playerBase.name
                            , VSWorldData.playerBase.level
                            , VSWorldData.playerBase.star
                            , turretData.name
                            , turretData.level
                            , turretData.star
                    );
        }

        baseHulls[1] = Instantiate(protoBaseHull).GetComponent<BaseHull>();
        baseHulls[1].name = "BaseHull";
        baseHulls[1].Init(VSBattle.players[1]
                        , md.baseInfo.unitName
                        , md.level
                        , md.star
                        , md.turret
                        , md.level
                        , md.star
                );

        //============== units ======================

        int pointAdd = 0;
        // The first four fleet slots are added in slot order; the index i is the slot number
        // passed to GetUnit.
        for (int i = 0; i < 4; i++)
        {
            var unit = WorldData.fleetInUse.GetUnit(WorldData.units, i);

            player0Building.AddUnitInfo(unit);
        }

        player0Building.SetCustomUnit(WorldData.fleetInUse.customUnits);
        
        //=============== skill =====================

        player0Skill = null;
        // Outside the tutorial, a skill is created only when the fleet has one, with level-up
        // bonuses and character gains applied. The tutorial always gets a BaseLaser at level 1 and
        // star 0. Either skill is anchored to the player hull's mid base.
        if (VSSetting.tutorialBattle == false)
        {
            if (WorldData.fleetInUse.skill != string.Empty)
            {
                var unit = VSWorldData.fleetInUse.GetSkill(WorldData.units);
                VirtualPartProperty skillProp = new VirtualPartProperty(unit.level, unit.star);
                skillProp.ApplyGlobalChar(VSBattle.player0, unit.name);

                SkillInfo skillInfo = new SkillInfo(unit.name, skillProp, VSWorldData.units.GetLevelUpAddForBaseSkill(WorldData.fleetInUse.skill));
                skillProp.charList.GetCharSkillGain(skillInfo);

                player0Skill = (BaseSkill)SkillFactory.Create(skillInfo, baseHulls[0].midBase, baseHulls[0].midBasePart);
                player0Skill.playerId = 0;
            }
        }
        else
        {
            var unit = VSWorldData.units.Get("BaseLaser");
            VirtualPartProperty skillProp = new VirtualPartProperty(1, 0);
            SkillInfo skillInfo = new SkillInfo(unit.name, skillProp, 0);

            player0Skill = (BaseSkill)SkillFactory.Create(skillInfo, baseHulls[0].midBase, baseHulls[0].midBasePart);
            player0Skill.playerId = 0;
        }

        // The tutorial player starts with 20 points, a 0.70 recovery rate and zero skill-point
        // values instead of the VSConst defaults.
        if (VSSetting.tutorialBattle == false)
        {
            player0Building.Init(0, VSConst.battlePlayerInitPoint, VSConst.battlePlayerPointRecoverSpeed, 10, VSConst.battlePlayerSkillPointRecoverSpeed, player0Skill);
        }
        else
        {
            player0Building.Init(0, 20, 0.70f, 0, 0, player0Skill);
        }

        // The computer always gets md.units[0..2]. Any build point of zero or below is raised to
        // 1, so a cost of 0 becomes 1.
        enemy1Building.AddUnitInfo(md.units[0]);
        enemy1Building.AddUnitInfo(md.units[1]);
        enemy1Building.AddUnitInfo(md.units[2]);
        for (int i = 0; i < enemy1Building.unitBuildPoint.Count; i++)
        {
            if (enemy1Building.unitBuildPoint[i] <= 0)
            {
                enemy1Building.unitBuildPoint[i] = 1;
            }
        }

        float enemy1PointRecoverSpeed = md.build.pointRecoverSpeed;
        float enemy1SkillPointRecoverSpeed = VSConst.battleEnemySkillPointRecoverSpeed;

        // With no mission skill, enemy1Skill stays null; Update skips it, and the AI and the
        // building receive null.
        if (md.skill != string.Empty)
        {
            VirtualPartProperty skillProp = new VirtualPartProperty(md.level, md.star);
            SkillInfo skillInfo = new SkillInfo(md.skill, skillProp, 0);
            enemy1Skill = (BaseSkill)SkillFactory.Create(skillInfo, baseHulls[1].midBase, baseHulls[1].midBasePart);
            enemy1Skill.playerId = 1;
        }
        else
        {
            enemy1Skill = null;
        }

        // In the tutorial the computer starts with 0 points and 0 recovery.
        if (VSSetting.tutorialBattle == false)
        {
            enemy1Building.Init(1, md.build.initPoint, enemy1PointRecoverSpeed, 0, enemy1SkillPointRecoverSpeed, enemy1Skill, md.build.rocoverScaleOnBoss);
        }
        else
        {
            enemy1Building.Init(1, 0, 0, 0, 0, enemy1Skill, md.build.rocoverScaleOnBoss);
        }

        // The lane containers must exist before VSBattle.InitBattleVS receives chlUnits and before
        // any unit is created.
        otherUnits = new CibaLinkedList<VSUnitAI>[2];
        otherUnits[0] = new CibaLinkedList<VSUnitAI>();
        otherUnits[1] = new CibaLinkedList<VSUnitAI>();

        chlUnits = new CibaLinkedList<VSUnitAI>[2][];
        chlUnits[0] = new CibaLinkedList<VSUnitAI>[chlCount];
        chlUnits[1] = new CibaLinkedList<VSUnitAI>[chlCount];

        for (int i = 0; i < chlCount; i++)
        {
            chlUnits[0][i] = new CibaLinkedList<VSUnitAI>();
            chlUnits[1][i] = new CibaLinkedList<VSUnitAI>();
        }

        subChlUses = new List<SubChlUse>[2][];
        subChlUses[0] = new List<SubChlUse>[chlCount];
        subChlUses[1] = new List<SubChlUse>[chlCount];

        // Every lane of both players gets subChannelCount fresh slots.
        for (int i = 0; i < chlCount; i++)
        {
            subChlUses[0][i] = new List<SubChlUse>();
            subChlUses[1][i] = new List<SubChlUse>();
            for (int j = 0; j < VSConst.subChannelCount; j++)
            {
                subChlUses[0][i].Add(new SubChlUse());
                subChlUses[1][i].Add(new SubChlUse());
            }
        }

        VSBattle.InitBattleVS(baseHulls, chlUnits);

        // The enemy AI drives enemy1Building and enemy1Skill, using the mission's AI preference.
        enemyAi = new VS3PlayerAI(enemy1Building, enemy1Skill, md.aiPerference);

        int bossTotalCount = 0;
        // The event list holds ';'-separated entries, and in each entry the first ','-separated
        // field names the event. A "Lua_" prefix builds an MELua from the rest of the name, so
        // "Lua_Foo,3" becomes MELua("Foo"); any other name is resolved by reflection. OnStart
        // receives the whole entry, and each event's boss count is added to bossTotalCount. A
        // failing entry is logged and skipped.
        if (md.eventList != string.Empty)
        {
            string[] el = md.eventList.Split(';');
            foreach (var eStr in el)
            {
                if (eStr != string.Empty)
                {
                    string e = eStr;
                    string[] p = e.Split(',');

                    if (p[0].Substring(0, 4) == "Lua_")
                    {
                        try
                        {
                            var luaname = p[0].Substring(4);
                            MissionEvent me = new MELua(luaname);
                            if (me != null)
                            {
                                me.OnStart(md, e);
                                missionEvents.Add(me);
                                bossTotalCount += me.GetBossCount();
                            }
                            else
                            {
                                CibaLog.Error("Create Event(lua) fail: ne == null:" + p[0]);
                            }
                        }
                        catch (Exception ex)
                        {
                            CibaLog.Error("Create Event(lua) fail:" + p[0] + ":" + ex.Message, ex.StackTrace);
                        }
                    }
                    else
                    {
                        try
                        {
                            MissionEvent me = (MissionEvent)Activator.CreateInstance(Type.GetType(p[0]));
                            me.OnStart(md, e);
                            missionEvents.Add(me);

                            bossTotalCount += me.GetBossCount();
                        }
                        catch (Exception ex)
                        {
                            CibaLog.Error("MissionEvent.OnStart Exception: " + p[0] + ":" + e + ":" + gameMode.ToString() + "-" + missionId + ":" + ex.Message, ex.StackTrace);
                        }
                    }

                    // Yields one frame per non-empty entry, so loading many events is spread over
                    // several frames.
                    yield return null;
                }
            }
        }

        {
            // Each tech bonus is the config value times the player's tech level; for example, 0.05
            // × 3 adds 0.15 to the recovery speed.
            var techValue = VSWorldData.talentTech.GetTech(VSTalentTechType.CommonBuildPointRecoverAdd);
            var techConfig = VSTalentTechDefine.Get(VSTalentTechType.CommonBuildPointRecoverAdd);
            var value0 = techConfig.value * techValue;

            player0Building.techRecoverSpeedAdd = value0;
        }

        {
            var techValue = VSWorldData.talentTech.GetTech(VSTalentTechType.CommonSkillPointRecoverAdd);
            var techConfig = VSTalentTechDefine.Get(VSTalentTechType.CommonSkillPointRecoverAdd);
            var value0 = techConfig.value * techValue;

            player0Building.techSkillRecoverSpeedAdd = value0;
        }

        {
            var techValue = VSWorldData.talentTech.GetTech(VSTalentTechType.CommonBuildPointInit);
            var techConfig = VSTalentTechDefine.Get(VSTalentTechType.CommonBuildPointInit);
            var value0 = techConfig.value * techValue;

            // The starting-point bonus is truncated to an int before it is added, so 2.5 × 3 = 7.5
            // adds 7 points.
            player0Building.point = player0Building.point + (int)value0;
        }

        player0itemSkill.Init(baseHulls[0].midBase, VSWorldData.units.GetLevelUpAddForBaseSkill(VSWorldData.fleetInUse.skill));

        if (md.quest.quest2 == MissionQuestType.EnemyBossKill || md.quest.quest3 == MissionQuestType.EnemyBossKill)
        {
            bossKillMission = true;
        }

        // Tutorial: channel captures and item drops are stopped, and the METutorial is hooked into
        // unit creation, skill casts and item drop and pickup before it starts. player0Skill is
        // always set on this path, so the += on it cannot hit null.
        if (VSSetting.tutorialBattle)
        {
            foreach (var cc in channelCaptures)
            {
                cc.start = false;
            }
            VSItemDropper.start = false;
            VSItemDropper.dropNext = 0;

            METutorial me = new METutorial();

            VSBattle.onUnitCreatedPlayer0 += me.VS2UnitCreated;
            player0Skill.onCastNotify += me.VSBaseSkillCast;
            VSItemDropper.onItemDrop = me.VSItemDrop;
            VSItemDropper.onItemGet = me.VSItemGet;

            missionEvents.Add(me);

            try
            {
                me.OnStart(md, string.Empty);
            }
            catch (Exception ex)
            {
                CibaLog.Error("MissionEvent.OnStart Exception: " + gameMode.ToString() + "-" + missionId + ":" + ex.Message, ex.StackTrace);
            }
        }
        else
        {
            // A normal battle switches captures and drops on and clears the static drop callbacks,
            // so no handler assigned elsewhere stays attached.
            foreach (var cc in channelCaptures)
            {
                cc.start = true;
            }
            VSItemDropper.start = true;
            VSItemDropper.onItemDrop = null;
            VSItemDropper.onItemGet = null;
        }

        SimpleUnitTurret.ClearSkillPointGetCounter();

        // The play UI is shown, then the black mask from Start fades over 0.15 s and is
        // deactivated when the fade completes.
        uiPlay.gameObject.SetActive(true);
        uiPlay.Init(player0Building, player0Skill, VSBattle.player0.faction);

        imagePlayMask.DOFade(0, 0.15f).OnComplete(delegate()
        {
            imagePlayMask.gameObject.SetActive(false);
        });

        // The EnemyBossKill quest and the quest text compare enemy1BossDead against this total.
        VSBattle.statistics.enemy1BossTotalCount = bossTotalCount;

        loot.playerBaseExpReward = (int)ConfigBattleDrop._.BaseExpReward;

        loot.moneyRewardBase = ConfigBattleDrop.GetMoneyRewardBase(gameMode, diffcult, missionId);
        // Boss money is moneyRewardBase times a config factor, truncated; for example, 1000 × 0.35
        // gives 350.
        loot.bossDropMoneyBase = (int)(loot.moneyRewardBase * ConfigBattleDrop._.BossDropMoneyRewardBaseFactor);

        loot.dropBlueprintTypeMaxCount = (int)ConfigBattleDrop._.DropBlueprintTypeMaxCount;
        loot.pointForDrop = ConfigBattleDrop._.PointForDrop;
        loot.dropLootRandom = ConfigBattleDrop._.DropLootRandom;

        // Boss loot tables apply only in Mission and Endless modes; Pirate gets null.
        if (VSBattle.gameMode == VSGameMode.Mission || VSBattle.gameMode == VSGameMode.Endless)
        {
            loot.bossDropLootRandom = ConfigBattleDrop._.BossDropLootRandom;
        }
        else
        {
            loot.bossDropLootRandom = null;
        }

        //C 等级
        loot.CLevel = 0;

        // CLevel comes from the mission or endless table, while Pirate keeps 0. Tech bonuses are
        // added afterwards, and both levels are clamped to 0..200, so 190 + 15 becomes 200.
        if (VSBattle.gameMode == VSGameMode.Mission)
        {
            loot.CLevel = ConfigCLevel.Get_MissionCLevel(missionId, diffcult);
        }
        else if (VSBattle.gameMode == VSGameMode.Endless)
        {
            loot.CLevel = ConfigCLevel.Get_EndlessCLevel(missionId);
        }

        //等級科技
        loot.MFLevel = ConfigBattleDrop.GetMFLevel(gameMode, diffcult, missionId);

        //科技
        loot.CLevel += VSBattle.player0.GetCLevelAdd();
        loot.MFLevel += VSBattle.player0.GetMFLevelAdd();

        loot.MFLevel = Mathf.Clamp(loot.MFLevel, 0, 200);
        loot.CLevel = Mathf.Clamp(loot.CLevel, 0, 200);

        // The item systems are initialised only after every loot field above has been set.
        VSItemDropper.Init();
        VSItem.Init();

        // One extra frame per expected boss, then one more frame, before the battle is marked
        // ready.
        for (int i = 0; i < bossTotalCount; i++)
        {
            yield return null;
        }

        yield return null;

        initBattleOK = true;
    }

    /// <summary>
    /// Creates a unit outside the lanes, with channel -1, aimed at the opposing mid base. It is
    /// marked as entered at once, so Update can drop it once it becomes invalid. It gets no death
    /// callback and no VSBattle.UnitCreate call, and Valid() is called only after it has been
    /// registered.
    /// </summary>
    public VSUnitAI CreateUnitOther(int playerId, string name, int level, int star, Type ai)
    {
        var unit = UnitManager.CreateSimpleUnit(VSBattle.players[playerId], name, level, star);
        unit.channel = -1;

        VSUnitAI vsUnit = VSUnitAI.Create(unit, ai);
        vsUnit.Init(baseHulls[1 - playerId].midBase, playerId, -1);
        vsUnit.isEntered = true;
        otherUnits[playerId].AddLast(vsUnit);

        unit.Valid();

        return vsUnit;
    }

    /// <summary>
    /// Spawns a custom unit in a lane. The search starts at sub-channel 5, and x = laneX - 300 +
    /// subChl × 60, so with laneX 0 and sub-channel 5, x is 0. A non-zero offsetX replaces this x
    /// rather than adding to it. Player units spawn below the field facing 0, computer units above
    /// it facing 180.
    /// </summary>
    public CustomUnit CreateCustomUnit(int playerId, int customUnitId, int channel, float offsetY=0, float offsetX=0)
    {
        int priorPos = 5;
        int subChl = _SelectLeastUnitSubChl(subChlUses[playerId][channel], priorPos);
        float x = (offsetX != 0) ? offsetX : VSConst.battleVSmoveChannelPosX[channel] - 300 + subChl * 60;
        
        var unit = UnitManager.CreateCustomUnit(VSBattle.players[playerId], customUnitId);
        unit.channel = channel;
        if (playerId == 0)
        {
            unit.ResetPosition(new Vector3(x, -VSConst.battleVSStartPosY - offsetY, 0), 0);
        }
        else
        {
            unit.ResetPosition(new Vector3(x, VSConst.battleVSStartPosY + offsetY, 0), 180);
        }

        var vsUnitConfig = VSUnitConfigDefine.Get(unit.unitName);

        // Units without a config entry fall back to the "VSUnitAI_Super" AI.
        string key = "VSUnitAI_Super";

        if (vsUnitConfig != null)
        {
            key = vsUnitConfig.ai;
        }
        VSUnitAI vsUnit = VSUnitAI.Create(unit, key);
        vsUnit.Init(baseHulls[1 - playerId].GetBase(channel), playerId, channel);
        // Entering is queued before GoTarget. isEntered stays false until the AI sets it, so
        // Update does not prune the unit while it is still entering.
        vsUnit.PushCmd(VSUnitAI.CmdType.Entering);
        vsUnit.PushCmd(VSUnitAI.CmdType.GoTarget);

        vsUnit.isEntered = false;
        chlUnits[playerId][channel].AddLast(vsUnit);

        //電腦的單位都會掉箱
        if (playerId == 1)
        {
            if (unit.GetComponent<VSItemDropper>() == null)
            {
                unit.gameObject.AddComponent<VSItemDropper>();
            }
        }

        VSBattle.UnitCreate(unit, playerId, channel);

        unit.onDie = _OnDie;

        return unit;
    }

    /// <summary>
    /// Assigned as onDie on each lane unit, and reports the death to VSBattle by the unit's player
    /// id.
    /// </summary>
    private void _OnDie(Unit unit)
    {
        VSBattle.UnitDead(unit.playerId);
    }

    /// <summary>
    /// Lane spawn for a data unit. With center set, the unit spawns on the lane's x. Otherwise
    /// offsetX is used if non-zero; failing that, a sub-channel is chosen, starting from slot 5 for
    /// VeryLarge and Huge units and from a random slot for the rest. The default AI is "VSUnitAI".
    /// </summary>
    public Unit CreateUnit(int playerId, DataGenericUnit info, int channel, float offsetY=0, bool center=false, float offsetX=0)
    {
        string unitName = info.name;
        var unit = UnitManager.CreateSimpleUnit(VSBattle.players[playerId], unitName, info.level, info.star);
        unit.channel = channel;

        float x = 0;
        if (center == false)
        {
            if (offsetX != 0)
            {
                x = offsetX;
            }
            else
            {
                int priorPos = -1;

                if (unit.unitSize == UnitSize.VeryLarge || unit.unitSize == UnitSize.Huge)
                {
                    priorPos = 5;
                }

                int subChl = _SelectLeastUnitSubChl(subChlUses[playerId][channel], priorPos);

                x = VSConst.battleVSmoveChannelPosX[channel] - 300;
                x = x + subChl * 60;
            }
        }
        else
        {
            x = VSConst.battleVSmoveChannelPosX[channel];
        }

        if (playerId == 0)
        {
            unit.ResetPosition(new Vector3(x, -VSConst.battleVSStartPosY - offsetY, 0), 0);
        }
        else
        {
            unit.ResetPosition(new Vector3(x, VSConst.battleVSStartPosY + offsetY, 0), 180);
        }

        var vsUnitConfig = VSUnitConfigDefine.Get(unit.unitName);

        string key = "VSUnitAI";

        if (vsUnitConfig != null)
        {
            key = vsUnitConfig.ai;
        }
        VSUnitAI vsUnit = VSUnitAI.Create(unit, key);
        vsUnit.Init(baseHulls[1 - playerId].GetBase(channel), playerId, channel);
        vsUnit.PushCmd(VSUnitAI.CmdType.Entering);
        vsUnit.PushCmd(VSUnitAI.CmdType.GoTarget);

        vsUnit.isEntered = false;

        if (playerId == 1)
        {
            if (unit.GetComponent<VSItemDropper>() == null)
            {
                unit.gameObject.AddComponent<VSItemDropper>();
            }
        }

        chlUnits[playerId][channel].AddLast(vsUnit);

        VSBattle.UnitCreate(unit, playerId, channel);

        unit.onDie = _OnDie;

        return unit;
    }

    /// <summary>
    /// Visits the slots in an alternating pattern out from priorPos, wrapping at the ends. With ten
    /// slots and priorPos 5 the order is 5,4,6,3,7,2,8,1,9,0. It keeps the unlocked slot with the
    /// lowest count, and ties go to the slot visited first, which is the one nearest priorPos. If
    /// every slot is locked, a random slot is returned. priorPos -1 means the search starts at a
    /// random slot.
    /// </summary>
    protected int _SelectLeastUnitSubChl(List<SubChlUse> subChlUses, int priorPos)
    {
        int choose = -1;
        int min = 999999;

        if (priorPos == -1)
        {
            priorPos = CibaRandom.Range(0, subChlUses.Count);
        }

        int dir = 1;
        int c = priorPos;
        for (int i = 0; i < subChlUses.Count; i++)
        {
            c += (dir * i);
            dir *= -1;

            if (c < 0) c += subChlUses.Count;
            if (c > subChlUses.Count - 1) c -= subChlUses.Count;

            if (subChlUses[c].locked == false)
                if (subChlUses[c].count < min)
                {
                    choose = c;
                    min = subChlUses[c].count;
                }
        }

        if (choose == -1)
        {
            choose = CibaRandom.Range(0, subChlUses.Count);
        }

        return choose;
    }

    /// <summary>
    /// Boss spawn at the lane centre plus xoffset, 25 units further out than a normal spawn plus
    /// yOffset, with z at 0.5; it is otherwise registered like CreateUnit.
    /// </summary>
    public Unit CreateUnitBossEnemy1(int playerId, DataGenericUnit info, int way, float xoffset=0, float yOffset=0)
    {
        string unitName = info.name;
        var unit = UnitManager.CreateSimpleUnit(VSBattle.players[playerId], unitName, info.level, info.star);
        unit.channel = way;

        float x = VSConst.battleVSmoveChannelPosX[way];
        if (playerId == 0)
        {
            unit.ResetPosition(new Vector3(x + xoffset, -VSConst.battleVSStartPosY - 25 - yOffset, 0.5f), 0);
        }
        else
        {
            unit.ResetPosition(new Vector3(x + xoffset, VSConst.battleVSStartPosY + 25 + yOffset, 0.5f), 180);
        }

        var vsUnitConfig = VSUnitConfigDefine.Get(unit.unitName);

        string key = "VSUnitAI";

        if (vsUnitConfig != null)
        {
            key = vsUnitConfig.ai;
        }
        VSUnitAI vsUnit = VSUnitAI.Create(unit, key);
        vsUnit.Init(baseHulls[1 - playerId].GetBase(way), playerId, way);
        vsUnit.PushCmd(VSUnitAI.CmdType.Entering);
        vsUnit.PushCmd(VSUnitAI.CmdType.GoTarget);
        vsUnit.isEntered = false;

        if (playerId == 1)
        {
            if (unit.GetComponent<VSItemDropper>() == null)
            {
                unit.gameObject.AddComponent<VSItemDropper>();
            }
        }

        chlUnits[playerId][way].AddLast(vsUnit);

        VSBattle.UnitCreate(unit, playerId, way);


        unit.onDie = _OnDie;

        return unit;
    }

    /// <summary>
    /// Same placement and registration as the boss spawn, but the unit is built from a prefab and
    /// always uses the "VSUnitAI_Super" AI.
    /// </summary>
    public Unit CreatePrefabUnit(int playerId, DataGenericUnit info, int way, float xoffset=0, float yOffset=0)
    {
        string unitName = info.name;
        var unit = UnitManager.CreatePrefabUnit(VSBattle.players[playerId], info.name, info.level, info.star);
        unit.channel = way;

        float x = VSConst.battleVSmoveChannelPosX[way];
        if (playerId == 0)
        {
            unit.ResetPosition(new Vector3(x + xoffset, -VSConst.battleVSStartPosY - 25 - yOffset, 0.5f), 0);
        }
        else
        {
            unit.ResetPosition(new Vector3(x + xoffset, VSConst.battleVSStartPosY + 25 + yOffset, 0.5f), 180);
        }

        VSUnitAI vsUnit = VSUnitAI.Create(unit, "VSUnitAI_Super");
        vsUnit.Init(baseHulls[1 - playerId].GetBase(way), playerId, way);
        vsUnit.PushCmd(VSUnitAI.CmdType.Entering);
        vsUnit.PushCmd(VSUnitAI.CmdType.GoTarget);
        vsUnit.isEntered = false;

        if (playerId == 1)
        {
            if (unit.GetComponent<VSItemDropper>() == null)
            {
                unit.gameObject.AddComponent<VSItemDropper>();
            }
        }

        chlUnits[playerId][way].AddLast(vsUnit);

        VSBattle.UnitCreate(unit, playerId, way);


        unit.onDie = _OnDie;

        return unit;
    }

    /// <summary>
    /// Returns the index of the lane whose x is closest to x, with ties going to the lower index.
    /// For lanes at -200, 0 and 200, an x of 90 maps to lane 1.
    /// </summary>
    int _CheckNearestChannel(float x)
    {
        int chl = 0;
        float diff = 99999;

        for (int i = 0; i < VSConst.battleVSmoveChannelPosX.Length; i++)
        {
            if (Mathf.Abs(x - VSConst.battleVSmoveChannelPosX[i]) < diff)
            {
                chl = i;
                diff = Mathf.Abs(x - VSConst.battleVSmoveChannelPosX[i]);
            }
        }

        return chl;
    }

    /// <summary>
    /// Stops every unit, reports a level fail, then loads the lobby with the page chosen by
    /// Utils_GetBattlePage. When dataCache is true that page is also preloaded.
    /// </summary>
    public void Quit()
    {
        _GameStop();

        CibaAppTool.AnalyticsLevelFail(_levelName, _levelId);
        
        VSAudioPlayer.ResetBGM();

        bool dataCache;
        string page;
        string subLabel;
        object data;

        VSLobbyMain.Utils_GetBattlePage(gameMode, missionId, diffcult, 
                                                    false, false,
                                                    out dataCache, out page, out subLabel, out data);
        VSLobbyMain.enterPage = page;
        VSLobbyMain.enterSubLabel = subLabel;
        VSLobbyMain.enterData = data;

        if (dataCache)
        {
            ScreenLoading.Load("VSLobby", page);
            VSLobbyMain.preloadPageScene = page;
        }
        else
        {
            ScreenLoading.Load("VSLobby");
            VSLobbyMain.preloadPageScene = string.Empty;
        }

        
    }

    /// <summary>
    /// The click sound always plays, but nothing else happens once the battle has stopped.
    /// </summary>
    public void BattleQuit()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (VSBattle.isGameStop == true)
        {
            //戰鬥結束後, 不提供退出功能
            return;
        }

        // In the tutorial, the tutorial is marked finished and saved as soon as the quit dialog
        // opens, whichever button is then pressed.
        if (VSSetting.tutorialBattle)
        {
            Dictionary<ModalDialogExitCode, ModalDialogExitCallback> callbacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
            callbacks.Add(ModalDialogExitCode.Fire, delegate(CibaModalDialog md)
                            {
                                _GameStop();
                                ScreenLoading.Load("VSLobby");
                                VSAudioPlayer.ResetBGM();

                                if (VSSetting.tutorialBattle)
                                {
                                    VSSetting.tutorialBattle = false;
                                    VSProgressSetting.instance.firstPlay = false;
                                    VSProgressSetting.Save();
                                }
                            });

            if (VSSetting.tutorialBattle)
            {
                VSSetting.tutorialBattle = false;
                VSProgressSetting.instance.firstPlay = false;
                VSProgressSetting.Save();
            }


            CibaModalDialogManager.ShowOld("MessageBoxTutorialQuit", callbacks);
            return;
        }


        //放棄
        do
        {
            // Unless topUp.contract1 is true, an interstitial ad shows when missionSelect is 20 or
            // more, or in any mode other than Mission.
            int stage = VSSetting.missionSelect;
            if (VSWorldData.topUp.contract1 == false)
            {
                if (stage >= 20 || gameMode != VSGameMode.Mission)
                {
                    CibaAppTool.AutoAdsShowInterstitial();
                }
            }
        } while (false);

        Dictionary<ModalDialogExitCode, ModalDialogExitCallback> exitCallbacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
        exitCallbacks.Add(ModalDialogExitCode.Fire, delegate(CibaModalDialog md)
                    {
                        Application.Quit();
                    });
        exitCallbacks.Add(ModalDialogExitCode.Cancel, delegate(CibaModalDialog md)
                    {
                        _GameStop();

                        CibaAppTool.AnalyticsLevelFail(_levelName, _levelId);
                        
                        VSAudioPlayer.ResetBGM();

                        bool dataCache;
                        string page;
                        string subLabel;
                        object data;

                        VSLobbyMain.Utils_GetBattlePage(gameMode, missionId, diffcult, 
                                                        false, false,
                                                        out dataCache, out page, out subLabel, out data);
                        VSLobbyMain.enterPage = page;
                        VSLobbyMain.enterSubLabel = subLabel;
                        VSLobbyMain.enterData = data;

                        if (dataCache)
                        {
                            ScreenLoading.Load("VSLobby", page);
                            VSLobbyMain.preloadPageScene = page;
                        }
                        else
                        {
                            ScreenLoading.Load("VSLobby");
                            VSLobbyMain.preloadPageScene = string.Empty;
                        }

                    });

        // Opens the quit window and passes it the current mode, mission and difficulty.
        var win = CibaModalDialogManager.ShowWindow("MessageBoxQuitBattle");
        win.Get<VSMsgBoxPause>().Show(gameMode, missionId, diffcult);

    }

    /// <summary>
    /// Per-frame battle loop. The order matters: the init gate and the pause gate come first, then
    /// UnitManager.Update, then the quit keys, then the stop gate. Because of this, units keep
    /// updating after the battle stops, for example to play Winning, while skills, the timer and
    /// the lanes freeze.
    /// </summary>
    void Update()
    {
        if (initBattleOK == false) return;

        //暫停中, 不執行任何動作
        if (Common.pause == true)
        {
            return;
        }
        
        UnitManager.Update();

        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Home))
        {
            BattleQuit();
            return;
        }

        if (VSBattle.isGameStop == true)
        {
            return;
        }

        if (player0Skill != null)
            player0Skill.OnUpdate();

        if (enemy1Skill != null)
            enemy1Skill.OnUpdate();

        // Uses scaled deltaTime, so the time limit also stops while timeScale is 0.
        VSBattle.gameTimer += Time.deltaTime;

        int i;

        CibaLinkedList<VSUnitAI> units;

        LinkedListNode<VSUnitAI> unitNode;
        LinkedListNode<VSUnitAI> removeNode;

        for (i = 0; i < 2; i++)
        {
            units = otherUnits[i];
            // The next node is saved before any Remove, so deleting the current node does not
            // break the walk. A unit is pruned when it is null, or when it has entered and is no
            // longer valid.
            for (unitNode = units.First; unitNode != null; unitNode = removeNode)
            {
                removeNode = unitNode.Next;

                if (unitNode.Value == null || ((unitNode.Value.isEntered == true) && (unitNode.Value.unit.isValid == false)))
                {
                    units.Remove(unitNode);
                    continue;
                }

                // When an other-unit drifts nearer to a different lane, its channel is updated and
                // it is appended to that lane's list. Its stale entry in the old lane list is
                // removed in the lane loop below.
                int chl = _CheckNearestChannel(unitNode.Value.unit.transform.position.x);
                if (unitNode.Value.channel != chl)
                {
                    unitNode.Value.unit.channel = chl;
                    unitNode.Value.channel = chl;
                    chlUnits[i][chl].AddLast(unitNode.Value);
                }
            }

            int j;
            for (j = 0; j < chlCount; j++)            
            {

                var units1 = chlUnits[i][j];

                // Occupancy is rebuilt from nothing each frame: all slots are cleared, then every
                // surviving unit adds its use through CalcSubChlUse.
                subChlUses[i][j].ForEach((SubChlUse u) => { u.Clear(); });

                for (unitNode = units1.First; unitNode != null; unitNode = removeNode)
                {
                    removeNode = unitNode.Next;
                    if (unitNode.Value == null || ((unitNode.Value.isEntered == true) && (unitNode.Value.unit.isValid == false)))
                    {
                        units1.Remove(unitNode);
                        continue;
                    }

                    // Drops the copy of an other-unit from a lane it has moved away from.
                    if (unitNode.Value.isOtherUnit && unitNode.Value.channel != j)
                    {
                        units1.Remove(unitNode);
                        continue;
                    }

                    unitNode.Value.CalcSubChlUse(subChlUses[i][j]);
                }

                // Computer lanes are sorted by ascending y and player lanes by descending y. Since
                // the player spawns at negative y and the computer at positive y, each list starts
                // with the unit farthest from its own spawn side.
                if (i == 1)
                {
                    units1.Sort(delegate (VSUnitAI a, VSUnitAI b)
                            {
                                return a.unit.position.y > b.unit.position.y ? 1 : -1;
                            }
                        );
                }
                else 
                {
                    units1.Sort(delegate(VSUnitAI a, VSUnitAI b)
                            {
                                return a.unit.position.y < b.unit.position.y ? 1 : -1;
                            }
                        );
                }
            }
        }

        float critTestStep = 1;

        player0Building.Update();
        enemy1Building.Update();

        enemyAi.Update();

        //missionEvent做的事情, 會影響到player0Building.point, 所以不能因為任務event被清除, 而抑制player0Building.Update()

        string aim = CibaLocalization.FormatScene("Aim");
        // The quest text is rebuilt every frame from the "Aim" heading plus the boss count and
        // whatever the events' OnUpdate leaves in it. If the trimmed result still equals the bare
        // heading, the text is cleared.
        uiPlay.textQuestInfo.text = CibaLocalization.FormatScene("Aim");

        if (bossKillMission) 
        {
            uiPlay.textQuestInfo.text += CibaLocalization.FormatScene("EventBossKillCount", VSBattle.statistics.enemy1BossDead, VSBattle.statistics.enemy1BossTotalCount);
        }

        missionEvents.ForEach((MissionEvent e) => { e.OnUpdate(); });
        uiPlay.textQuestInfo.text = uiPlay.textQuestInfo.text.Trim();
        if (aim == uiPlay.textQuestInfo.text)
        {
            uiPlay.textQuestInfo.text = string.Empty;
        }

        // Time-out: outside the tutorial, once gameTimer passes gameTime with no winner yet, the
        // computer wins and the lose screen starts with no delay.
        if ((VSSetting.tutorialBattle == false) && ((VSBattle.gameTimer > VSBattle.gameTime) && (VSBattle.winner < 0)))
        {
            VSBattle.winner = 1;
            _GameStop();
            StartCoroutine(_ShowLose(0));
        }

        // Both shields are locked for the first 20 s and for the whole tutorial; after that the
        // two event flags decide, and they are reapplied every frame.
        if (VSSetting.tutorialBattle == false && VSBattle.gameTimer > 20)
        {
            baseHulls[0].LockTurretShield(eventPlayerTurretShieldLock);
            baseHulls[1].LockTurretShield(eventTurretShieldLock);
        }
        else
        {
            baseHulls[0].LockTurretShield(true);
            baseHulls[1].LockTurretShield(true);
        }

        // Periodic checks: both buildings every 5 frames, VSBattle every 30 frames.
        if (Time.frameCount % 5 == 0)
        {
            enemy1Building.TP_Check();
            player0Building.TP_Check();
        }
        if (Time.frameCount % 30 == 0)
        {
            VSBattle.TP_Check();
        }
    }

    /// <summary>
    /// Stops VSBattle, then clears the command queue of every unit with a VSUnitAI, on both sides,
    /// and pushes Winning.
    /// </summary>
    void _GameStop()
    {
        VSBattle.StopGame();

        foreach (var u in UnitManager.allUnits)
        {
            if (u != null && u.GetComponent<VSUnitAI>())
            {
                u.GetComponent<VSUnitAI>().ClearCmd();
                u.GetComponent<VSUnitAI>().PushCmd(VSUnitAI.CmdType.Winning);
            }
        }
    }

    /// <summary>
    /// The wait uses WaitForSeconds, which counts scaled time, so the 1.75 s does not pass while
    /// timeScale is 0.
    /// </summary>
    public void ShowTutorialDelay(VSDialogCondition condition)
    {
        StartCoroutine(_ShowTutorialDelay(condition));
    }

    IEnumerator _ShowTutorialDelay(VSDialogCondition condition)
    {
        yield return new WaitForSeconds(1.75f);
        ShowTutorial(condition);
    }

    /// <summary>
    /// Does nothing outside the tutorial, or when no dialog matches the condition.
    /// </summary>
    public void ShowTutorial(VSDialogCondition condition)
    {
        if (VSSetting.tutorialBattle)
        {
            VSDialogStage vsDialog = VSDialog.Find(condition);
            if (vsDialog != null)
            {
                var d = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
                d.GetComponent<VSMsgBoxDialog>().Init(vsDialog, uiTutorial);
            }
        }
    }

    /// <summary>
    /// Runs only while there is no winner. It destroys the computer hull, stops all units and shows
    /// the win screen after 2.2 s.
    /// </summary>
    public void GameWin()
    {
        if (VSBattle.winner < 0)
        {
            VSBattle.winner = 0;
            baseHulls[1].SetDestroy();
            _GameStop();
            StartCoroutine(_ShowWin(2.2f));
        }
    }

    /// <summary>
    /// Mirror of GameWin: it destroys the player hull and shows the lose screen after 2.2 s.
    /// </summary>
    public void GameLose()
    {
        if (VSBattle.winner < 0)
        {
            VSBattle.winner = 1;
            baseHulls[0].SetDestroy();
            _GameStop();

            StartCoroutine(_ShowLose(2.2f));
        }
    }

    /// <summary>
    /// Any id other than 0 counts as a player loss.
    /// </summary>
    public void GameEnd(int winPlayerId)
    {
        if (winPlayerId == 0)
        {
            GameWin();
        }
        else
        {
            GameLose();
        }
    }

    /// <summary>
    /// Timing is measured in unscaled time from t. The coroutine first waits while a network error
    /// dialog is shown. It then calls VSItem.CollectAll every frame until no items remain, giving
    /// up after 5 s.
    /// </summary>
    IEnumerator _ShowWin(float delay)
    {
        float t = Time.unscaledTime;

        netProblemGameStop.GameEndErrorCheck();
        yield return null;
        yield return new WaitWhile(()=>netProblemGameStop.errorShown);

        while (true)
        {
            if (VSItem.itemList.Count <= 0)
            {
                //全部回收了
                break;
            }

            if (Time.unscaledTime - t > 5)
            {
                //只等5秒, 不然就用放棄
                CibaLog.Error("DropItem collect fail.");
                break;
            }

            //強制所有的item, 撿起來
			VSItem.CollectAll();
            yield return null;
        }


        // Battle money is capped at LootMoneyAmountMaxLimit before any multiplier is applied.
        if (loot.moneyBattleGet > ConfigBattleDrop._.LootMoneyAmountMaxLimit)
        {
            loot.moneyBattleGet = (int)ConfigBattleDrop._.LootMoneyAmountMaxLimit;
        }

        VSMissionData.Mission md = VSMissionDefine.missionData.Get(gameMode, missionId, diffcult);

        // Quest 1 always counts as done. Prelude missions never award quests 2 and 3; for the
        // others, those quests are tested with their parameters.
        bool[] quest = new bool[3];

        quest[0] = true;

        if (gameMode == VSGameMode.Mission && VSUtils.IsPreludeMission(missionId))
        {
            quest[1] = false;
            quest[2] = false;
        }
        else
        {
            quest[1] = _QuestCompleteTest(md.quest.quest2, md.quest.questParam2);
            quest[2] = _QuestCompleteTest(md.quest.quest3, md.quest.questParam3);
        }

        // Quest money: the first quest pays the full base, and each extra quest pays base / 2
        // using integer division. With a base of 101 and all three quests done, the total is 101 +
        // 50 + 50 = 201.
        int newCount = 0;

        loot.moneyQuest = 0;
        if (quest[0])
        {
            newCount++;
            loot.moneyQuest = loot.moneyQuest + loot.moneyRewardBase;
        }
        if (quest[1])
        {
            newCount++;
            loot.moneyQuest = loot.moneyQuest + loot.moneyRewardBase / 2;
        }
        if (quest[2])
        {
            newCount++;
            loot.moneyQuest = loot.moneyQuest + loot.moneyRewardBase / 2;
        }

        // Pirate battles scale collected money by their own factor, with the result truncated.
        if (gameMode == VSGameMode.Pirate)
        {
            loot.moneyBattleGet = (int)(loot.moneyBattleGet * ConfigBattleDrop._.PirateLootMoneyFactor);
        }

        if (VSSetting.tutorialBattle == false)
        {
            uiWin.PrepareData(gameMode, missionId, diffcult, quest, newCount);
        }

        //提早預取獎勵, summary 就可以準確取得數量(震動比較久一點, 但是可以正確顯示)
        float used = Time.unscaledTime - t;
        // The remaining delay counts from t, so time spent on error checks and item collection is
        // subtracted. For example, a 2.2 s delay with 0.7 s already used waits 1.5 s.
        if (used < delay)
        {
            yield return new WaitForSeconds(delay - used);
        }

        GetComponent<FullScreenBlockController>().showGameClientState = true;

        // Freezes the battle under the result screen; OnDestroy restores the time scale.
        Time.timeScale = 0;

        // Unless topUp.contract1 is true, a non-tutorial win shows an interstitial ad for mission
        // 20 and up, for Endless, or for missionId 0.
        if (VSWorldData.topUp.contract1 == false)
        {
            do
            {
                if (VSSetting.tutorialBattle) break;

                int stage = missionId;

                if (stage >= 20 || gameMode == VSGameMode.Endless || missionId == 0)
                {
                    CibaAppTool.AutoAdsShowInterstitial();
                }
            } while (false);
        }

        CibaAppTool.AnalyticsLevelFinish(_levelName, _levelId);

        VSAudioPlayer.PlayBGM(3, false);

        // A tutorial win marks the tutorial finished and saves it, then shows the closing dialog,
        // whose Cancel loads the lobby; without a dialog, no result UI is shown.
        if (VSSetting.tutorialBattle)
        {
            VSSetting.tutorialBattle = false;
            VSProgressSetting.instance.firstPlay = false;
            VSProgressSetting.Save();

            VSDialogStage vsDialog = VSDialog.Find(VSDialogCondition.BattleTutorialOver);
            if (vsDialog != null)
            {
                Dictionary<ModalDialogExitCode, ModalDialogExitCallback> exitCallBacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
                exitCallBacks.Add(ModalDialogExitCode.Cancel, delegate(CibaModalDialog m)
                                    {
                                        ScreenLoading.Load("VSLobby");
                                    });
                GameObject msgBox = CibaModalDialogManager.ShowOld("MessageBoxVSDialog", exitCallBacks);
                msgBox.GetComponent<VSMsgBoxDialog>().Init(vsDialog, uiTutorial);
            }
        }
        else
        {
            uiWin.Show(gameMode, missionId, diffcult, quest, newCount);
        }        
    }

    /// <summary>
    /// Called only from _ShowWin. Base destruction, merchant and five-minute quests always pass
    /// here. The turret quests count the three bases against param: alive turrets, missing or
    /// invalid enemy turrets, or alive turrets at full hp. For example, param 2 passes with two
    /// such turrets. EnemyBossKill passes when dead ≥ total, so a total of 0 passes. WinInTime
    /// truncates the timer, so 299.8 s passes for a param of 300. Any other type passes if any
    /// mission event reports it done.
    /// </summary>
    bool _QuestCompleteTest(MissionQuestType questType, int param)
    {
        switch (questType)
        {
            case MissionQuestType.DestroyBase:
                return true;
            case MissionQuestType.MerchantPass:
                return true;
            case MissionQuestType.MerchantAttack:
                return true;
            case MissionQuestType.FiveMinutesLive:
                return true;
            case MissionQuestType.TurretLive:
                {
                    int count = 0;
                    for(int i = 0; i < 3; i++)
                    {
                        if (baseHulls[0].GetBase(i).turret != null && baseHulls[0].GetBase(i).turret.isAlive)
                        {
                            count++;
                        }
                    }
                    return (count >= param);
                }
            case MissionQuestType.EnemyTurretKill:
                {
                    int count = 0;
                    for (int i = 0; i < 3; i++)
                    {
                        if (baseHulls[1].GetBase(i).turret == null || baseHulls[1].GetBase(i).turret.isValid == false)
                        {
                            count++;
                        }
                    }
                    return (count >= param);
                }
            case MissionQuestType.EnemyBossKill:
                {
                    return (VSBattle.statistics.enemy1BossDead >= VSBattle.statistics.enemy1BossTotalCount);
                }
            case MissionQuestType.TurretNoDamaged:
                {
                    int count = 0;
                    for (int i = 0; i < 3; i++)
                    {
                        if ((baseHulls[0].GetBase(i).turret != null)
                            && (baseHulls[0].GetBase(i).turret.isAlive)
                            && (baseHulls[0].GetBase(i).turret.curHp >= baseHulls[0].GetBase(i).turret.hp))
                        {
                            count++;
                        }
                    }
                    return (count >= param);
                }
            case MissionQuestType.WinInTime:
                {
                    return ((int)VSBattle.gameTimer <= param);
                }
        }

        foreach (var e in missionEvents)
        {
            if (e.QuestCompleteTest(questType, param))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same waiting and item collection as _ShowWin. After capping, the four battle loot counters
    /// are multiplied by LoseLootFactor and truncated.
    /// </summary>
    IEnumerator _ShowLose(float delay)
    {
        float t = Time.unscaledTime;

        netProblemGameStop.GameEndErrorCheck();
        yield return null;
        yield return new WaitWhile(() => netProblemGameStop.errorShown);

        while (true)
        {
            if (VSItem.itemList.Count <= 0)
            {
                //全部回收了
                break;
            }

            if (Time.unscaledTime - t > 5)
            {
                //只等5秒, 不然就用放棄
                CibaLog.Error("DropItem collect fail.");
                break;
            }

            //強制所有的item, 撿起來
			VSItem.CollectAll();
            yield return null;
        }

        if (loot.moneyBattleGet > ConfigBattleDrop._.LootMoneyAmountMaxLimit)
        {
            loot.moneyBattleGet = (int)ConfigBattleDrop._.LootMoneyAmountMaxLimit;
        }

        loot.moneyBattleGet = (int)(loot.moneyBattleGet * ConfigBattleDrop._.LoseLootFactor);
        loot.billBattleGet = (int)(loot.billBattleGet * ConfigBattleDrop._.LoseLootFactor);
		loot.productPointBattleGet = (int)(loot.productPointBattleGet * ConfigBattleDrop._.LoseLootFactor);
        loot.partFragmentCountBattleGet = (int)(loot.partFragmentCountBattleGet * ConfigBattleDrop._.LoseLootFactor);

        // Outside the tutorial, the endless progress records a loss and the lose UI prefetches its
        // data before the delay.
        if (VSSetting.tutorialBattle == false)
        {
            VSWorldData.endless.Lose();

            uiLose.PrepareData(gameMode, missionId, diffcult);
        }

        //提早預取獎勵, summary 就可以準確取得數量(震動比較久一點, 但是可以正確顯示)
        float used = Time.unscaledTime - t;
        if (used < delay)
        {
            yield return new WaitForSeconds(delay - used);
        }

        FullScreenBlockController.instance.showGameClientState = true;

        Time.timeScale = 0;

        // Unless topUp.contract1 is true, a non-tutorial loss shows an interstitial ad for mission
        // 20 and up or for any mode other than Mission.
        if (VSWorldData.topUp.contract1 == false)
        {
            do
            {
                if (VSSetting.tutorialBattle) break;

                int stage = missionId;

                if (stage >= 20 || gameMode != VSGameMode.Mission)
                {
                    CibaAppTool.AutoAdsShowInterstitial();
                }
            }
            while (false);
        }

        CibaAppTool.AnalyticsLevelFail(_levelName, _levelId);

        VSAudioPlayer.PlayBGM(4, false);

        if (VSSetting.tutorialBattle)
        {
            VSSetting.tutorialBattle = false;
            VSProgressSetting.instance.firstPlay = false;
            VSProgressSetting.Save();

            VSDialogStage vsDialog = VSDialog.Find(VSDialogCondition.BattleTutorialOver);
            if (vsDialog != null)
            {
                Dictionary<ModalDialogExitCode, ModalDialogExitCallback> exitCallBacks = new Dictionary<ModalDialogExitCode, ModalDialogExitCallback>();
                exitCallBacks.Add(ModalDialogExitCode.Cancel, delegate(CibaModalDialog md)
                {
                    ScreenLoading.Load("VSLobby");
                });
                GameObject msgBox = CibaModalDialogManager.ShowOld("MessageBoxVSDialog", exitCallBacks);
                msgBox.GetComponent<VSMsgBoxDialog>().Init(vsDialog, uiTutorial);
            }
        }
        else
        {
            uiLose.Show(gameMode, missionId, diffcult);
        }
    }

    /// <summary>
    /// Stops all units unconditionally, even when a winner is already set. It picks the winner from
    /// which base fell, using a shorter 1.2 s delay and without calling SetDestroy on a hull.
    /// </summary>
    public void BaseDestroy(int playerId)
    {
        _GameStop();
        if (playerId == 0)
        {
            if (VSBattle.winner < 0)
            {
                VSBattle.winner = 1;
                StartCoroutine(_ShowLose(1.2f));
            }
        }
        else
        {
            if (VSBattle.winner < 0)
            {
                VSBattle.winner = 0;
                StartCoroutine(_ShowWin(1.2f));
            }
        }
    }

    /// <summary>
    /// Only the first boss creation, when the count is 1, opens the boss dialog, which is looked up
    /// by VSSetting.missionSelect.
    /// </summary>
    void _BossIn(int bossCreateCount)
    {
        if (bossCreateCount == 1)
        {
            VSDialogStage vsDialog = VSDialog.Find(VSDialogCondition.BattleBossIn, VSSetting.missionSelect);
            if (vsDialog != null)
            {
                var d = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
                d.GetComponent<VSMsgBoxDialog>().Init(vsDialog, uiTutorial);
            }
        }
    }

    /// <summary>
    /// Runs the shared cleanup in Common when the application quits during a battle.
    /// </summary>
    void OnApplicationQuit()
    {
        Common.QuitClear();
    }
}
