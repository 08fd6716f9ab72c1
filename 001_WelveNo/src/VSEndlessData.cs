/*
 * Tracks endless mode. The current and best level live in one player-state entry,
 * "EndlessBestLevel": its string value is the current level and its int value is the best. This
 * object persists the generated battle and a counter of remaining attempts. Each level change
 * (Reset, JumpOver, GenNextLevel) sets battleCounter to 3 and calls _CreateNewState. That method
 * picks a battle shape from the level, fills the mission through _CreateRandom, and appends
 * encoded event strings through _RandomPick. BattelCheck recomputes the level and star values to
 * validate a mission.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using WelveNo;

[XmlRoot("VSEndlessData")]
public class VSEndlessData
{
    /// <summary>
    /// Generated battle for the current level; null until a level has been generated.
    /// </summary>
    [XmlElement("Mission")]
    public VSMissionData.Mission mission;

    [XmlElement("PlantSpriteName")]
    public string plantSpriteName;

    [XmlElement("PlantShadowId")]
    public int plantShadowId;

    [XmlElement("PlantRotate")]
    public int plantRotate;

    [XmlElement("PlantAgentId")]
    public int plantAgentId;

    /// <summary>
    /// Hex string of the random color chosen in _CreateNewState.
    /// </summary>
    [XmlElement("NebulaColor")]
    public string colorNebulaColor;

    /// <summary>
    /// Set to 3 for each new level and lowered by one on each StartBattle; IsNew and CanJump treat
    /// 3 as no battle fought yet at this level.
    /// </summary>
    [XmlElement("BattleCounter")]
    public int battleCounter;

    /// <summary>
    /// Semicolon-terminated message keys added alongside the events, rebuilt from empty for each
    /// level.
    /// </summary>
    [XmlElement("EnemyMsgList")]
    public string enemyMsgList;

    public const string filename = "VSEndlessData";
    /// <summary>
    /// One state key holds both values: GetInt reads the best level and GetStr reads the current
    /// level.
    /// </summary>
    const string stateEndlessBestLevel = "EndlessBestLevel";


    /// <summary>
    /// Same value as curLevel.
    /// </summary>
    [XmlIgnore]
    public int levelId
    {
        get
        {
            return curLevel;
        }
    }

    [XmlIgnore]
    public int bestLevel
    {
        get
        {
            return WorldData.states.GetInt(stateEndlessBestLevel);
        }
    }

    [XmlIgnore]
    public int curLevel
    {
        get
        {
            // No stored string means a fresh start at level 1; "7" gives 7. A non-numeric string
            // makes int.Parse throw.
            string levelStr = WorldData.states.GetStr(stateEndlessBestLevel);
            if (levelStr == string.Empty)
                return 1;
            else
                return int.Parse(levelStr);
        }
    }

    //设置新的最好关卡
    public void AS_MissionComplete(int newBestLevel, JSONObject reqData)
    {
        // Builds one update for the shared state key: the int part only when a new best is
        // reached, the string part always. With best 5, current 5 and newBestLevel 6, the int
        // becomes 6 and the string "6".
        PlayerStateValueSet v = new PlayerStateValueSet
        {
            name = stateEndlessBestLevel,
        };

        // Compared against the stored best, so a lower or equal value leaves setInt false and the
        // best unchanged.
        if (newBestLevel > bestLevel)
        {
            v.setInt = true;
            v.valueInt = newBestLevel;
        }

        v.setStr = true;
        // Advances the current level by one from the value read now, not from newBestLevel.
        v.valueStr = (curLevel + 1).ToString();

        VSWorldData.states.AS_SetValue(v, reqData);
    }

    static public VSEndlessData Load()
    {
        if (!CibaXmlSavingFile.Exists(filename))
        {
            VSEndlessData data = new VSEndlessData();
            // With no save file, a fresh object is reset and saved. Reset's regeneration and its
            // own Save run only once its request succeeds, so the Save below writes the object as
            // it stands before then.
            data.Reset();
            data.Save();

            return data;
        }

        var ret = CibaXmlSavingFile.LoadData<VSEndlessData>(filename, false);
        // A file that deserializes to null, or without a mission, is treated as new and reset the
        // same way.
        if (ret == null || ret.mission == null)
        {
            //第一次loaddata会失败，才返回空对象
            if (ret == null)
                ret = new VSEndlessData();
            ret.Reset();
            ret.Save();
        }

        // Recomputes missionSpecialName from the current level held in player state, so it follows
        // that state rather than the file.
        ret._AfterLoad();

        return ret;
    }

    public void Save()
    {
        CibaXmlSavingFile.SaveData<VSEndlessData>(this, filename);
    }

    //是否刚开始
    public bool IsNew()
    {
        // True only at level 1 before any battle has been fought there.
        if (levelId == 1 && battleCounter == 3)
        {
            return true;
        }

        return false;
    }

    //是否可以跳过10关
    public bool CanJump()
    {
        // Needs a best level above 20 and no battle fought yet at the current level.
        if (bestLevel > 20 &&
            battleCounter == 3)
        {
            return true;
        }

        return false;
    }

    //跳10关
    public WelveNo.CibaRequest JumpOver()
    {
        // Moves forward ten levels but never past the best: current 4 with best 12 gives 12, and
        // current 4 with best 30 gives 14.
        int newLevel = curLevel;
        newLevel += 10;

        if (newLevel > bestLevel)
            newLevel = bestLevel;

        // Local state changes only after the request for the new current level succeeds, so a
        // failed request keeps the old battle and counter.
        return DataAPI.PlayerStates_SetStrOne(stateEndlessBestLevel, newLevel.ToString()).AddRspSucc(delegate(WelveNo.CibaRequest r)
        {
            battleCounter = 3;
            _CreateNewState();
            Save();
        });
    }

    //重置
    public WelveNo.CibaRequest Reset()
    {
        int newLevel = 1;

        // Sets the current-level string to "1"; the best-level int is left as it is.
        return DataAPI.PlayerStates_SetStrOne(stateEndlessBestLevel, newLevel.ToString()).AddRspSucc(delegate(WelveNo.CibaRequest r)
        {
            battleCounter = 3;
            _CreateNewState();
            Save();
        });
    }

    /// <summary>
    /// Regenerates without any request, so the current level must already have been advanced, for
    /// example through AS_MissionComplete.
    /// </summary>
    public void GenNextLevel()
    {
        battleCounter = 3;
        _CreateNewState();
        Save();
    }

    public void StartBattle()
    {
        //一旦进入战斗场景，battleCounter就马上-1
        //无论胜利还是失败
        battleCounter--;
        // Saved at once so the lowered count persists whatever the battle's outcome.
        Save();
    }

    public void Lose()
    {
        //不用做任何事
        //拜托，不要扣钱好吗

    }
    //mission根据id和diffcult，判断是否正确
    public bool BattelCheck(VSMissionData.Mission mission, int id, int diffcult, out string msg)
    {
        // l and s receive the expected level and star for the id; ul and us receive the unit
        // values, which come out equal to them.
        int l, s;
        int ul, us;
        _CalcStarAndLevel(id, out l, out s, out ul, out us);


        // The dump is built before any check, so it is complete even when the result is false.
        msg = "baseLevel=" + l + "\n" +
            "baseStar=" + s + "\n" +
            "unitLevel=" + ul + "\n" +
            "unitStar=" + us + "\n" +
            "";

        msg += "mission.baseInfo.level=" + mission.baseInfo.level + "\n" +
            "mission.baseInfo.star=" + mission.baseInfo.star + "\n" +
            "mission.level=" + mission.level + "\n" +
            "mission.star=" + mission.star + "\n" +
            "";

        for (int i = 0; i < mission.units.Count; i++)
        {
            msg += "mission.units." + i + "=" + mission.units[i].level + ":" + mission.units[i].star + "\n";
        }


        // Base info, mission and every unit must all match; the first mismatch returns false.
        if (mission.baseInfo.level != l)
            return false;

        if (mission.baseInfo.star != s)
            return false;

        if (mission.level != l)
            return false;

        if (mission.star != s)
            return false;


        // A mission with no units passes this loop.
        for (int i = 0; i < mission.units.Count; i++)
        {
            if (mission.units[i].level != ul)
                return false;

            if (mission.units[i].star != us)
                return false;
        }

        return true;
    }

    private void _CreateNewState()
    {
        // Unity's ColorHSV here takes hue 0–1, saturation 0.25–0.5 and value 0.5–0.75.
        colorNebulaColor = CibaColor.ColorToHexStr(Random.ColorHSV(0, 1, 0.25f, 0.5f, 0.5f, 0.75f));

        int level = curLevel;
        // Integer Random.Range excludes the maximum: the shadow index stays within plants,
        // rotation is 0–359 and the agent id is 0–9999.
        plantShadowId = Random.Range(0, VSEndlessPlanetHelper.plants.Length);
        plantRotate = Random.Range(0, 360);
        plantAgentId = Random.Range(0, 10000);

        // Levels cycle through six shapes. Level 1 gives 0, level 3 gives 2 (boss), level 6 gives
        // 5 (boss with reinforcements), and level 7 gives 0 again. Type 1 is the only shape
        // without an environmental event.
        int type = (level - 1) % 6;

        //地图挑选是有版本特征的，所以一旦选定就不能调整逻辑了
        //每次随机建立一场战斗
        mission = new VSMissionData.Mission();
        enemyMsgList = string.Empty;
        mission.eventList = string.Empty;

        //无事生非个体
        if (type != 1)
        {
            _AddEvent();
        }

        // Boss levels always use faction 2, so the boss and special-attacker strings keep their
        // Alien names.
        if (type == 2)
        {
            //boss
            _CreateRandom(level, 2, true);
            _AddBoss();
            _AddSpecialAttacker(2);
            enemyMsgList += "EnemyMsg_Boss;";
            mission.build.rocoverScaleOnBoss = 0.5f;
        }
        else if (type == 5)
        {
            //boss2
            _CreateRandom(level, 2, true);
            // 0 or 1. Either mini bosses with the first reinforcement set, or the full bosses with
            // the second. This shape gets no special attacker.
            int players = Random.Range(0, 2);
            if (players == 0)
            {
                _AddBoss_Mini();
                _AddForceWithBoss1(2);
                enemyMsgList += "EnemyMsg_Force;";
            }
            else if (players == 1)
            {
                _AddBoss_All();
                _AddForceWithBoss2(2);
                enemyMsgList += "EnemyMsg_Force;";
            }
            enemyMsgList += "EnemyMsg_Boss;";
            mission.build.rocoverScaleOnBoss = 0.5f;
        }
        else
        {
            // Faction 3 (human names) or 2, with equal odds; the same value is passed on so the
            // event strings match it.
            int faction = Random.Range(0, 2) == 0 ? 3 : 2;
            _CreateRandom(level, faction, false);
            //兵力加强
            if (type > 2 && Random.Range(0, 2) == 0)
            {
                // Types 3 and 4 reach this branch half the time. Then half the time both force
                // sets are added; otherwise one set is chosen at random.
                if (Random.Range(0, 2) == 0)
                {
                    _AddForce1(faction);
                    _AddForce2(faction);
                    enemyMsgList += "EnemyMsg_Force2;";
                }
                else
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        _AddForce1(faction);
                    }
                    else
                    {
                        _AddForce2(faction);
                    }
                    enemyMsgList += "EnemyMsg_Force;";
                }

            }
            else
            {
                // Types 0 and 1 always come here: half the time no extra force, otherwise one
                // force set.
                if (Random.Range(0, 2) == 0)
                {
                    enemyMsgList += "EnemyMsg_Force0;";
                }
                else
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        _AddForce1(faction);
                    }
                    else
                    {
                        _AddForce2(faction);
                    }
                    enemyMsgList += "EnemyMsg_Force;";
                }
            }
            // Every non-boss level ends with one special-attacker group.
            _AddSpecialAttacker(faction);
        }
    }

    private void _AfterLoad()
    {
        // Same name that _CreateRandom assigns, e.g. "Endless7" at level 7.
        mission.missionSpecialName = "Endless" + levelId;
    }

    private void _CalcStarAndLevel(int levelId, out int baseLevel, out int baseStar, out int unitLevel, out int unitStar)
    {
        // For levelId 13, level is 2 and star is 13, so base and unit level come out as 13, and
        // base and unit star as 2.
        int level = (levelId - 1) / 6;
        int star = levelId;

        baseLevel = star;
        baseStar = level;
        unitLevel = star;
        unitStar = level;
    }

    private void _CreateRandom(int levelId, int faction, bool hasBoss)
    {
        // _CreateNewState passes curLevel, so this matches the name _AfterLoad sets later.
        mission.missionSpecialName = "Endless" + levelId;

        int baseLevel, baseStar, unitLevel, unitStar;
        _CalcStarAndLevel(levelId, out baseLevel, out baseStar, out unitLevel, out unitStar);

        mission.id = 0;
        mission.faction = faction;
        mission.baseInfo.star = baseStar;
        mission.baseInfo.level = baseLevel;

        mission.level = baseLevel;
        mission.star = baseStar;

        // Quest parameters pair with the quests by position: the second quest takes 2 and the
        // third 240 seconds; the lose-time limit is 480.
        mission.quest.quest1 = MissionQuestType.DestroyBase;
        mission.quest.quest2 = MissionQuestType.TurretNoDamaged; //偏难
        mission.quest.quest3 = MissionQuestType.WinInTime;
        mission.quest.questParam1 = 0;
        mission.quest.questParam2 = 2;
        mission.quest.questParam3 = 240; //4分钟

        mission.quest.loseQuest1 = MissionLoseQuestType.DestroyBase;
        mission.quest.loseQuest2 = MissionLoseQuestType.WinInTime;
        mission.quest.loseQuestParam1 = 0;
        mission.quest.loseQuestParam2 = 480;

        // The int overload excludes 3, so this yields 1 or 2.
        mission.aiPerference.rushLevel = Random.Range(1, 3); //降低难度1~3
        mission.aiPerference.cheatLevel = 4;

        mission.build.initPoint = 12; //偏难
        mission.build.pointRecoverSpeed = 1.3f; //偏难

        string[] skills = new string[]
        {
            "BaseAOEMissleCircle",
            "BaseAOEMissleArray",
            "BaseBigBomb",
            "BaseLaser",
        };
        // Skill and turret are each one uniform pick from four names.
        mission.skill = skills[Random.Range(0, skills.Length)];


        string[] turrets;
        // Faction 3 uses Human_ names; any other value uses Alien_.
        if (faction == 3)
        {
            turrets = new string[]
            {
                "Human_TurretNormal",
                "Human_TurretMissile",
                "Human_TurretAOE",
                "Human_TurretLance",
            };
            mission.turret = turrets[Random.Range(0, turrets.Length)];

            mission.baseInfo.unitName = "Human_Base";
        }
        else
        {
            turrets = new string[]
            {
                "Alien_TurretNormal",
                "Alien_TurretMissile",
                "Alien_TurretAOE",
                "Alien_TurretLance",
            };
            mission.turret = turrets[Random.Range(0, turrets.Length)];

            mission.baseInfo.unitName = "Alien_Base";
        }


        string[] humans = 
        {
            "Fighter"  ,
            "Ranger"   ,
            "Frigate"  ,
            "Flash"    ,
            "SmallTank",
            "Cruiser"  ,
            "Assassin" ,
            "Bomber"   ,
            "Carry"    ,
            "Flamer"   ,
            "Shootgun" ,
            "BattleShip",
            "Guard",
            "Tank",
            "Medic",
            "Fortress",
            "Carrier",
            "Factory",
        };
        // Shorter than humans: it has no Carrier or Factory.
        string[] aliens = 
        {
            "Fighter"  ,
            "Ranger"   ,
            "Frigate"  ,
            "Flash"    ,
            "SmallTank",
            "Cruiser"  ,
            "Assassin" ,
            "Bomber"   ,
            "Carry"    ,
            "Flamer"   ,
            "Shootgun" ,
            "BattleShip",
            "Guard",
            "Tank",
            "Medic",
            "Fortress",
        };

        string prefix = string.Empty;

        string[] cons;
        if (faction == 3)
        {
            prefix = "Human_";
            cons = humans;
        }
        else
        {
            prefix = "Alien_";
            cons = aliens;
        }

        //归类
        List<string>[] arr = new List<string>[3];
        // One list per defence type index 0–2; units whose index falls outside that range are
        // dropped.
        arr[0] = new List<string>();
        arr[1] = new List<string>();
        arr[2] = new List<string>();

        foreach (var i in cons)
        {
            string unitName = prefix + i;
            var doc = SimpleUnitDefine.GetUnitDoc(unitName);
            var type = SimpleUnitDefine.GetDefenceType(doc);
            // The type index comes from each unit's definition document, so the grouping follows
            // unit data rather than the order of this list.
            int typeIndex = UnitTypeNumber.Get(type);
            if (typeIndex < 0 || typeIndex > 2)
                continue;

            arr[typeIndex].Add(unitName);
        }

        //随机
        int[,] defence = new int[,]
        {
            {0, 1, 2},
            {0, 1, 1},
            {0, 2, 2},
            {1, 1, 2},
            {1, 2, 2},
        };

        string[] selUnitName = new string[3];

        // Picks one of the five rows of the defence table; each row gives the defence type for
        // each of the three slots. For example, row 1 gives one type-0 unit and two type-1 units.
        int choice = Random.Range(0, 5);
        for (int i = 0; i < 3; i++)
        {
            int defenceIndex = defence[choice, i];
            // Removing the chosen name stops a row that repeats a type from picking the same unit
            // twice. Each type list must hold as many names as the row asks for; an empty list
            // makes the index out of range.
            int rnd = Random.Range(0, arr[defenceIndex].Count);
            selUnitName[i] = arr[defenceIndex][rnd];
            arr[defenceIndex].RemoveAt(rnd);
        }

        //乱序
        CibaRandom.ArrayDisorder(selUnitName);

        // Shuffled first, so slot order no longer follows the row's type order. Every unit gets
        // the same star and level.
        for (int i = 0; i < 3; i++)
        {
            mission.units.Add(new DataGenericUnit
            {
                name = selUnitName[i],
                star = unitStar,
                level = unitLevel,
            });
        }
    }


    private void _AddEvent()
    {
        // Each entry ends in ";" and is concatenated straight onto eventList; some carry
        // comma-separated arguments.
        string[] events = new string[]
        {
            "MEEnDust;", //尘埃
            "MEEnEle;", //元素
            "MEEnGamma;", //伽玛
            "MEEnMagnetic;", //磁场
            "MEEnNeutron;", //中子
            "MEEnOmega;", //欧米茄
            "MEEnProton;", //质子
            "MEEnPulse,10,10,-1;", //脉冲
            "MEEnRay;", //光芒

            "MEEnStar;", //恒星
            "MEEnSuperStar,60,60,1;", //超巨恒星
            "MEEnWind0;", //风
            "MEEnWind1;", //风暴
            "MEEnX;", //射线
        };

        // -1 means no faction renaming.
        _RandomPick(events, -1);
    }

    private void _AddBoss()
    {
        string[] events = new string[]
        {
            "MEBoss,Alien_Boss1,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss2,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss3,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss4,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss1b,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss_Bomber,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss_Cruiser,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss_BattleShip,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss_Carrier,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss_Flash,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss_Fortress,1,0,1,5,15,3,yes,R;",
            "MEBoss,Alien_Boss_Shootgun,1,0,1,5,15,3,yes,R;",
        };

        // Boss strings are only ever used with faction 2.
        _RandomPick(events, 2);
    }


    private void _AddBoss_Mini()
    {
        string[] events = new string[]
        {
            "MEBoss,Alien_Boss1a,3,0,yes,5,15,1,yes,R;",
            "MEBoss,Alien_Boss2a,3,0,yes,5,15,1,yes,R;",
            "MEBoss,Alien_Boss3a,3,0,yes,5,15,1,yes,R;",
            "MEBoss,Alien_Boss4a,3,0,yes,5,15,1,yes,R;",
        };

        _RandomPick(events, 2);
    }

    private void _AddBoss_All()
    {
        string[] events = new string[]
        {
            "MEBoss,Alien_Boss1,1,0,yes,5,15,1,yes,R;",
            "MEBoss,Alien_Boss2,1,0,yes,5,15,1,yes,R;",
            "MEBoss,Alien_Boss3,1,0,yes,5,15,1,yes,R;",
            "MEBoss,Alien_Boss4,1,0,yes,5,15,1,yes,R;",
        };

        _RandomPick(events, 2);
    }


    private void _AddForce1(int faction)
    {
        string[] events = new string[]
        {
            "MEWaves_Phalanx_2,Alien_Tank/Alien_Guard,2/3,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Tank/Alien_Medic,3/3,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Guard/Alien_Bomber,2/5,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_BattleShip/Alien_Cruiser,2/5,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Guard/Alien_Carry,2/5,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Guard/Alien_Shootgun,2/5,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Fortress/Alien_Medic,3/3,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Flash_Elite/Alien_Flash_Elite,2/2,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Guard_Elite/Alien_Carrier_Elite,2/1,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Guard_Elite/Alien_Shootgun_Elite,1/3,0,no,30,30,-1,no,R;", 
        };
        // Called with the battle's faction, so human levels get renamed units.
        _RandomPick(events, faction);
    }


    private void _AddForce2(int faction)
    {
        string[] events = new string[]
        {

            //Guard/BattleShip/Bomber,  1/2/3
            //SmallTank/Flash/Frigate,  5/5/5
            //Ranger/Ranger/Ranger      5/5/5
            //Tank/BattleShip/Medic     1/2/3
            //Guard/Assassin/Carry      2/2/3
            //Tank/Flamer/Shootgun      2/2/3
            //BattleShip/Cruiser/Medic  2/3/2
            //Tank_Elite/Carry_Elite    2/3
            //Tank_Elite/Bomber_Elite   2/2
            //BattleShip_Elite/BattleShip_Elite 2/2
            
			"MEWaves_Phalanx_3,Alien_Guard/Alien_BattleShip/Alien_Bomber,1/2/3,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_3,Alien_SmallTank/Alien_Flash/Alien_Frigate,5/5/5,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_3,Alien_Ranger/Alien_Ranger/Alien_Ranger,5/5/5,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_3,Alien_Tank/Alien_BattleShip/Alien_Medic,1/2/3,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_3,Alien_Guard/Alien_Assassin/Alien_Carry,2/2/3,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_3,Alien_Tank/Alien_Flamer/Alien_Shootgun,2/2/3,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_3,Alien_BattleShip/Alien_Cruiser/Alien_Medic,2/3/2,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Tank_Elite/Alien_Carry_Elite,2/3,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_Tank_Elite/Alien_Bomber_Elite,2/2,0,no,30,30,-1,no,R;", 
            "MEWaves_Phalanx_2,Alien_BattleShip_Elite/Alien_BattleShip_Elite,2/2,0,no,30,30,-1,no,R;", 
        };
        _RandomPick(events, faction);

    }

    private void _AddForceWithBoss1(int faction)
    {
        string[] events = new string[]
        {
            //Tank/Guard              
            //Tank/Medic              
            //BattleShip + Medic      
            //Tank/Flamer             
            //Guard/Assassin          
            //Ranger/Fighter          
            //Fortress/Medic          
            //Flash_Elite             
            //Bomber_Elite            
            //Guard_Elite             

            "MEWaves_Phalanx_2,Alien_Tank/Alien_Guard,1/2,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_Tank/Alien_Medic,1/2,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_BattleShip/Alien_Medic,2/1,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_Tank/Alien_Flamer,1/3,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_Guard/Alien_Assassin,1/3,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_Ranger/Alien_Fighter,4/4,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_Fortress/Alien_Medic,2/1,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_1,Alien_Flash_Elite,2,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_1,Alien_Bomber_Elite,1,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_1,Alien_Guard_Elite,1,0,yes,30,30,-1,no,R;",
        };

        _RandomPick(events, faction);
    }

    private void _AddForceWithBoss2(int faction)
    {
        string[] events = new string[]
        {
            //Guard/Bomber
            //SmallTank/Flash
            //BattleShip/Shootgun
            //BattleShip/Bomber
            //Guard/Carry
            //Fortress/Flamer
            //Carrier_Elite
            //Tank_Elite
            //BattleShip_Elite

            "MEWaves_Phalanx_2,Alien_Guard/Alien_Bomber,1/3,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_SmallTank/Alien_Flash,4/4,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_BattleShip/Alien_Shootgun,1/3,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_BattleShip/Alien_Bomber,1/3,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_Guard/Alien_Carry,1/3,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_2,Alien_Fortress/Alien_Flamer,2/1,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_1,Alien_Carrier_Elite,1,0,no,30,30,-1,no,R;",
            "MEWaves_Phalanx_1,Alien_Tank_Elite,1,0,yes,30,30,-1,no,R;",
            "MEWaves_Phalanx_1,Alien_BattleShip_Elite,1,0,yes,30,30,-1,no,R;",
        };
        _RandomPick(events, faction);

    }

    private void _AddSpecialAttacker(int faction)
    {
        string[] events = new string[]
        {
            "MEWaves_Pyramid_Hollow,Alien_Ranger/Alien_Ranger/Alien_Ranger/Alien_Ranger,0,0,no,15,15,-1,no,R;", 
            "MEWaves_Pyramid_Hollow,Alien_Rogue/Alien_Rogue/Alien_Rogue/Alien_Rogue,0,0,no,15,15,-1,no,R;", 
            "MEWaves_Pyramid,Alien_Guard_Elite/Alien_Assassin/Alien_Shootgun/Alien_Shootgun_Elite,0,0,no,45,45,-1,no,R;", 
            "MEWaves_Pyramid_Reverse,Alien_SmallTank/Alien_Flamer/Alien_Flamer/Alien_Guard_Elite,0,0,no,30,30,-1,no,R;", 
            "MEWaves_Pyramid,Alien_Flash_Elite/Alien_Flash_Elite/Alien_Flash/Alien_Flash,0,0,no,30,30,-1,no,R;", 
            "MEWaves_Pyramid,Alien_Guard_Elite/Alien_SmallTank/Alien_Carry/Alien_Carry_Elite,0,0,no,45,45,-1,no,R;", 
         };


        _RandomPick(events, faction);
    }

    /// <summary>
    /// Appends one uniformly chosen entry to mission.eventList, which must already exist.
    /// </summary>
    private void _RandomPick(string[] events, int faction)
    {
        string miss = events[Random.Range(0, events.Length)];

        if (faction == 3)
        {
            // Replaces every "Alien" in the whole string, then maps four elite names back to their
            // base human units. Other elite names, such as Human_Flash_Elite, stay as they are.
            // Example: "Alien_Guard_Elite/Alien_Shootgun_Elite" becomes
            // "Human_Guard/Human_Shootgun".
            miss = miss.Replace("Alien", "Human");
            miss = miss.Replace("Human_Shootgun_Elite", "Human_Shootgun");
            miss = miss.Replace("Human_Guard_Elite", "Human_Guard");
            miss = miss.Replace("Human_Carrier_Elite", "Human_Carrier");
            miss = miss.Replace("Human_BattleShip_Elite", "Human_BattleShip");
        }

        mission.eventList += miss;
    }

}
