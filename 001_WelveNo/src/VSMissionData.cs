/*
 * Holds the mission table read from an XML root named VSMission and builds special one-off
 * missions at runtime. XmlSerializer fills the missions list, and each Mission owns its Quest,
 * Build, AIPreference, VSPlayerBaseInfo and unit list. Check must run after loading: it sorts the
 * list by id, then makes each Mission pad its units to five slots and copy its level and star into
 * them. Get picks a mission by game mode, taking Endless missions from VSWorldData instead. The
 * Create* methods and SetRandomLevel rewrite missions[0] in place, so they share that one object,
 * and any field a builder does not set keeps its earlier value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XmlSerializer maps the root element VSMission onto this class, and each repeated Mission child
/// element becomes one entry of missions.
/// </summary>
[XmlRootAttribute("VSMission")]
public class VSMissionData
{
    /// <summary>
    /// Win and lose conditions of a mission, read from XML attributes. XmlSerializer creates the
    /// object first and then writes only the attributes that are present, so a missing attribute
    /// keeps the default set below.
    /// </summary>
    public class Quest
    {
        /// <summary>
        /// With no initializer this slot defaults to the enum's zero value, while quest2 and quest3
        /// have explicit defaults.
        /// </summary>
        [XmlAttribute]
        public MissionQuestType quest1;

        [XmlAttribute]
        public MissionQuestType quest2 = MissionQuestType.TurretLive;

        [XmlAttribute]
        public MissionQuestType quest3 = MissionQuestType.WinInTime;

        /// <summary>
        /// Each questParamN goes with questN by position, and every builder that changes a quest
        /// type also writes its parameter. The defaults 3 and 180 go with the TurretLive and
        /// WinInTime defaults above.
        /// </summary>
        [XmlAttribute]
        public int questParam1;
        [XmlAttribute]
        public int questParam2 = 3;
        [XmlAttribute]
        public int questParam3 = 180;

        [XmlAttribute]
        public string missionMode = string.Empty;

        /// <summary>
        /// GetGameTimeInMinute does not read this value; it takes its minutes from the quest types.
        /// </summary>
        [XmlAttribute]
        public int time = 300;

        /// <summary>
        /// The first lose slot also defaults to the enum's zero value. The second defaults to
        /// WinInTime.
        /// </summary>
        [XmlAttribute]
        public MissionLoseQuestType loseQuest1;

        [XmlAttribute]
        public MissionLoseQuestType loseQuest2 = MissionLoseQuestType.WinInTime;

        /// <summary>
        /// Parameters of the two lose conditions, matched by position to loseQuest1 and loseQuest2.
        /// </summary>
        [XmlAttribute]
        public int loseQuestParam1;
        [XmlAttribute]
        public int loseQuestParam2 = 3;
    }

    /// <summary>
    /// Build-point settings of a mission. Every builder sets pointRecoverSpeed to 0 and leaves
    /// initPoint and rocoverScaleOnBoss at their loaded or default values.
    /// </summary>
    public class Build
    {
        [XmlAttribute]
        public int initPoint = 6;
        [XmlAttribute]
        public float pointRecoverSpeed = 0.5f;
        [XmlAttribute]
        public float rocoverScaleOnBoss = 0.5f;
    }

    /// <summary>
    /// One mission entry. The nested objects are created by initializers, so a child element
    /// missing from the XML leaves a default instance rather than null.
    /// </summary>
    public class Mission
    {
        /// <summary>
        /// Check sorts the list by this value, but Get(Mission, ...) finds a mission by its
        /// position in the list, not by this value.
        /// </summary>
        [XmlAttribute]
        public int id;

        [XmlAttribute]
        public int faction;

        /// <summary>
        /// Check copies level and star into every named unit and into baseInfo, so a value set here
        /// overrides any level or star stored on those children.
        /// </summary>
        [XmlAttribute]
        public int level;

        [XmlAttribute]
        public int star;

        [XmlAttribute]
        public int starHard;

        [XmlAttribute]
        public int Recommend;

        [XmlElement("Quest")]
        public VSMissionData.Quest quest = new VSMissionData.Quest();

        [XmlElement("AIPreference")]
        public AIPreference aiPerference = new AIPreference();

        [XmlElement("Build")]
        public VSMissionData.Build build = new VSMissionData.Build();

        [XmlElement("BaseInfo")]
        public VSPlayerBaseInfo baseInfo = new VSPlayerBaseInfo();

        /// <summary>
        /// Default name used when the XML has no Turret element. The difficulty-based builders
        /// replace it from their turret table.
        /// </summary>
        [XmlElement("Turret")]
        public string turret = "Alien_TurretNormal";

        [XmlElement("Skill")]
        public string skill = "BaseLaser";

        /// <summary>
        /// A string of entries joined end to end, each ending in a semicolon. The builders compose
        /// it from fixed prefixes and wave strings, and the order of those entries is kept exactly.
        /// </summary>
        [XmlElement("Event")]
        public string eventList = string.Empty;

        /// <summary>
        /// Each UnitInfo element adds one entry. After Check there are always at least five slots,
        /// and an empty slot holds null.
        /// </summary>
        [XmlElement("UnitInfo")]
        public List<DataGenericUnit> units = new List<DataGenericUnit>();

        /// <summary>
        /// Not serialized. Check fills these with level and star as they stand at that moment, so a
        /// builder that later writes level or star does not update them.
        /// </summary>
        [XmlIgnore]
        public int _levelBackup;

        [XmlIgnore]
        public int _starBackup;

        /// <summary>
        /// Null for missions loaded from XML. Each builder sets it to a label for the kind of
        /// special mission it built, and it is never written back to XML.
        /// </summary>
        [XmlIgnore]
        public string missionSpecialName = null;

        /// <summary>
        /// Normalizes one mission after loading, so that later code can index units[0..4] and find
        /// consistent level and star values.
        /// </summary>
        public void Check()
        {
            // The backups are taken first, before anything else writes level or star, so they hold
            // the values as loaded.
            _levelBackup = level;
            _starBackup = star;

            // Pads the list with nulls until it has five slots. For example, three UnitInfo
            // elements become three units plus two nulls. The loop below and the builders, which
            // write units[0..3], depend on these slots. A list longer than five keeps its extra
            // entries, and the loop does not touch them.
            while (units.Count < 5)
            {
                units.Add(null);
            }

            for (int index = 0; index < 5; index++)
            {
                // A unit with a null or empty name becomes null, so each slot is either null or a
                // named unit, and no nameless unit remains.
                if (units[index] != null
                    && (units[index].name == null
                        || units[index].name == string.Empty))
                {
                    units[index] = null;
                }

                // Only named units get the mission's level and star. The checks run in this order
                // so that a slot nulled just above is skipped.
                if (units[index] != null)
                {
                    units[index].level = level;
                    units[index].star = star;
                }
            }

            // The base gets the same star and level as the units, so the base and the units start
            // at one power level.
            baseInfo.star = star;
            baseInfo.level = level;
        }

        /// <summary>
        /// Checks only quest2 and quest3, so EnemyBossKill in quest1 does not make a boss mission.
        /// Of the builders, Tower, MyTower, Merchant and MyMerchant put EnemyBossKill in quest2, so
        /// their missions count as boss missions.
        /// </summary>
        public bool IsBossMission()
        {
            if (quest.quest2 == MissionQuestType.EnemyBossKill
                || quest.quest3 == MissionQuestType.EnemyBossKill)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same boss test as IsBossMission and returns 10 minutes for a boss mission and 8
        /// for any other. The quest time field is not used.
        /// </summary>
        public int GetGameTimeInMinute()
        {
            if (this.quest.quest2 == MissionQuestType.EnemyBossKill
                || this.quest.quest3 == MissionQuestType.EnemyBossKill) // boss 
            {
                return 10;
            }
            return 8;
        }
    }

    public const int hardModeStarCount = 2;

    /// <summary>
    /// Filled from repeated Mission elements and reordered by id in Check. Builders use index 0 as
    /// the slot for generated missions, so the list must not be empty when they run.
    /// </summary>
    [XmlElement("Mission")]
    public List<VSMissionData.Mission> missions = new List<VSMissionData.Mission>();
    
    /// <summary>
    /// The Mission mode returns the entry at position id, which matches the mission with that id
    /// only when ids run 0..n-1 without gaps after Check has sorted them. An id outside the list
    /// throws ArgumentOutOfRangeException. The Endless mode takes its mission from VSWorldData.
    /// Pirate and every mode not listed return missions[0], the slot the builders overwrite.
    /// </summary>
    public VSMissionData.Mission Get(VSGameMode mode, int id, int diffcult)
    {
        switch (mode)
        {
            case VSGameMode.Mission:
                return missions[id];
            case VSGameMode.Endless:
                return VSWorldData.endless.mission;
            case VSGameMode.Pirate:
                return missions[0];
        }
        return missions[0];
    }

    public List<VSMissionData.Mission> GetAll()
    {
        return this.missions;
    }

    /// <summary>
    /// Sorts by id before checking each mission, so positional lookup in Get lines up with ids. For
    /// example, ids loaded in the order 2, 0, 1 end up at positions 0, 1, 2. List.Sort is not
    /// stable, so two missions with the same id may come out in either order.
    /// </summary>
    public void Check()
    {
        this.missions.Sort(
            (a, b) =>
            {
                return a.id.CompareTo(b.id);
            });
        this.missions.ForEach(x => x.Check());
    }
    
    /// <summary>
    /// Turns missions[0] into a fixed tutorial mission. It needs at least four unit slots in
    /// missions[0], which Check provides. It does not set quest1 to quest3, id, turret or
    /// baseInfo.unitName, so those keep their previous values.
    /// </summary>
    public void CreateTutorial(int id)
    {
        this.missions[0].missionSpecialName = "Tutorial";

        // The tutorial runs at level 1 with star 0, and both values go to the mission and to its
        // base.
        int star = 0;
        this.missions[0].faction = 2;
        this.missions[0].baseInfo.star = star;
        this.missions[0].baseInfo.level = 1;
        this.missions[0].level = 1;
        this.missions[0].star = star;
        // Only the parameters change here. The quest types keep whatever missions[0] already held,
        // while both lose slots are set below.
        this.missions[0].quest.questParam1 = 0;
        this.missions[0].quest.questParam2 = 3;
        this.missions[0].quest.questParam3 = 60;
        this.missions[0].quest.loseQuest1 = MissionLoseQuestType.DestroyBase;
        this.missions[0].quest.loseQuest2 = MissionLoseQuestType.WinInTime;
        this.missions[0].quest.loseQuestParam1 = 0;
        this.missions[0].quest.loseQuestParam2 = 90;

        // Sets the AI rush and cheat levels to zero and stops build points from recovering over
        // time.
        this.missions[0].aiPerference.rushLevel = 0;
        this.missions[0].aiPerference.cheatLevel = 0;
        this.missions[0].build.pointRecoverSpeed = 0;

        // A one-element array holding only an empty string, so the mission always gets an empty
        // skill.
        string[] skill = { string.Empty };
        this.missions[0].skill = skill[0];

        string[] units = {
                "Human_Bomber",
                "Human_Medic",
                "Human_BattleShip",
                "Human_Boss1",
        };

        // Fills slots 0..3 with fixed units at level 0, even though the mission level is 1. Slot 4
        // keeps whatever it held before.
        for (int index = 0; index < 4; ++index)
        {
            this.missions[0].units[index] = new DataGenericUnit()
            {
                name = units[index],
                star = 0,
                level = 0
            };
        }

        // One fixed wave string each, taken as they are from the first element of each array.
        string[] joinWaves1 = { "MEWaves_Phalanx_2,Human_Boss1/Human_Bomber,1/3,0,1,35,1,1,no,R;" };
        string[] joinWaves2 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,0,35,1,1,no,R;" };
        string[] joinWaves3 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,2,35,1,1,no,R;" };

        string waves1 = joinWaves1[0];
        string waves2 = joinWaves2[0];
        string waves3 = joinWaves3[0];

        // The three waves are added with += onto whatever eventList already holds. The other
        // builders first assign a prefix and then append.
        this.missions[0].eventList += waves1;
        this.missions[0].eventList += waves2;
        this.missions[0].eventList += waves3;
    }

    /// <summary>
    /// Rebuilds missions[0] as a Pirate mission for the given faction at the player's level. It
    /// resets all quest and lose slots, but leaves turret and baseInfo.unitName as they were.
    /// </summary>
    public void CreateRandom(int faction, int playerLevel)
    {
        this.missions[0].missionSpecialName = "Pirate";

        // The player's level becomes the level of the mission, the base and all four units. Star
        // stays 0.
        int level = playerLevel;
        int star = 0;

        this.missions[0].id = 0;
        this.missions[0].faction = faction;
        this.missions[0].baseInfo.star = star;
        this.missions[0].baseInfo.level = level;
        this.missions[0].level = level;
        this.missions[0].star = star;
        // Sets all six quest and lose slots with their parameters, so none of them keeps a value
        // from an earlier builder.
        this.missions[0].quest.quest1 = MissionQuestType.DestroyBase;
        this.missions[0].quest.quest2 = MissionQuestType.TurretLive;
        this.missions[0].quest.quest3 = MissionQuestType.WinInTime;
        this.missions[0].quest.questParam1 = 0;
        this.missions[0].quest.questParam2 = 3;
        this.missions[0].quest.questParam3 = 60;
        this.missions[0].quest.loseQuest1 = MissionLoseQuestType.DestroyBase;
        this.missions[0].quest.loseQuest2 = MissionLoseQuestType.WinInTime;
        this.missions[0].quest.loseQuestParam1 = 0;
        this.missions[0].quest.loseQuestParam2 = 90;

        this.missions[0].aiPerference.rushLevel = 0;
        this.missions[0].aiPerference.cheatLevel = 0;
        this.missions[0].build.pointRecoverSpeed = 0;

        string[] skill = { string.Empty };
        this.missions[0].skill = skill[0];

        string[] units = {
                "Human_Bomber",
                "Human_Medic",
                "Human_BattleShip",
                "Human_Boss1",
        };

        // Units get the player's level, so a playerLevel of 12 gives four units at level 12.
        for (int index = 0; index < 4; ++index)
        {
            this.missions[0].units[index] = new DataGenericUnit()
            {
                name = units[index],
                star = 0,
                level = level
            };
        }

        string[] joinWaves1 = { "MEWaves_Phalanx_2,Human_Boss1/Human_Bomber,1/3,0,1,35,1,1,no,R;" };
        string[] joinWaves2 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,0,35,1,1,no,R;" };
        string[] joinWaves3 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,2,35,1,1,no,R;" };

        string waves1 = joinWaves1[0];
        string waves2 = joinWaves2[0];
        string waves3 = joinWaves3[0];

        // Assigning the prefix clears any earlier events, and then the three waves are appended in
        // order.
        this.missions[0].eventList = "MEPirate;";
        this.missions[0].eventList += waves1;
        this.missions[0].eventList += waves2;
        this.missions[0].eventList += waves3;
    }

    /// <summary>
    /// Re-levels the Pirate mission in missions[0] from a difficulty index, which must be 0..4 to
    /// stay inside the five-entry tables. It changes only level, units, skill, turret, the base's
    /// unit name and eventList. Faction, quests, star and baseInfo.level keep the values already in
    /// missions[0], for example from CreateRandom. playerLevel is not read.
    /// </summary>
    public void SetRandomLevel(int playerLevel, int difficult = 0)
    {
        this.missions[0].missionSpecialName = "Pirate";

        // Maps the difficulty to a fixed level. For example, difficult 3 gives missionLevel 45.
        int[] level = { 3, 10, 25, 45, 70 };
        int missionLevel = level[difficult];

        this.missions[0].level = missionLevel;

        // Twenty unit names in five groups of four, one group per difficulty. Slot i reads index i
        // + difficult*4, so difficult 2 reads entries 8..11: Human_Cruiser, Human_Tank,
        // Human_BattleShip and Human_Boss3.
        string[] units = {
                "Human_Bomber", //1
                "Human_Medic",
                "Human_BattleShip",
                "Human_Boss1",

                "Human_SmallTank", //2
                "Human_Carry",
                "Human_Guard",
                "Human_Boss2",

                "Human_Cruiser", //3
                "Human_Tank",
                "Human_BattleShip",
                "Human_Boss3",

                "Human_Flash", //4
                "Human_Flamer",
                "Human_Factory",
                "Human_Boss4",

                "Human_Bomber",  //5
                "Human_Guard",
                "Human_Fortress",
                "Human_Boss5",
        }; //0~19

        for (int index = 0; index < 4; ++index)
        {
            this.missions[0].units[index] = new DataGenericUnit()
            {
                name = units[index + (difficult * 4)],
                star = 0,
                level = missionLevel
            };
        }

        string[] skill = { string.Empty }; //스킬 삭제
        // Unity's integer Random.Range excludes its upper bound, so with one element it always
        // returns 0, and the skill is always the empty string.
        this.missions[0].skill = skill[UnityEngine.Random.Range(0, skill.Length)];

        // One turret per difficulty, indexed the same way. For example, difficult 2 selects
        // Human_TurretAOE.
        string[] turret = {
            "Human_TurretNormal",
            "Human_TurretMissile",
            "Human_TurretAOE",
            "Human_TurretLance",
            "Human_TurretFlamer",
        };

        this.missions[0].turret = turret[difficult];
        this.missions[0].baseInfo.unitName = "Human_Base";

        // The three wave tables run in parallel, five entries each, and are indexed by difficult.
        // The strings are used exactly as written.
        string[] joinWaves1 = { "MEWaves_Phalanx_2,Human_Boss1/Human_Bomber,1/3,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss2/Human_SmallTank,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_BattleShip/Human_Boss3,2/1,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss4/Human_Flash,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Guard/Human_Boss5,2/1,0,1,35,1,1,no,R;" };
        string[] joinWaves2 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,0,35,1,1,no,R;" };
        string[] joinWaves3 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,2,35,1,1,no,R;" };

        string waves1 = joinWaves1[difficult];
        string waves2 = joinWaves2[difficult];
        string waves3 = joinWaves3[difficult];

        // The Pirate prefix comes first, then wave tables 1, 2 and 3 in that order, which replaces
        // all previous events.
        this.missions[0].eventList = "MEPirate;";
        this.missions[0].eventList += waves1;
        this.missions[0].eventList += waves2;
        this.missions[0].eventList += waves3;
    }

    /// <summary>
    /// Builds missions[0] as a Leave mission at a difficulty-based level with faction 0. It reuses
    /// the level, turret and wave tables of SetRandomLevel, so difficult must be 0..4. playerLevel
    /// is not read.
    /// </summary>
    public void CreateLeave(int playerLevel, int difficult)
    {
        this.missions[0].missionSpecialName = "Leave";

        int[] level = { 3, 10, 25, 45, 70 };
        int missionLevel = level[difficult];

        this.missions[0].level = missionLevel;

        int star = 0;

        // Resets id, faction and star together with the level, so nothing from an earlier
        // builder's identity is left in this mission.
        this.missions[0].id = 0;
        this.missions[0].faction = 0;
        this.missions[0].baseInfo.star = star;
        this.missions[0].baseInfo.level = missionLevel;
        this.missions[0].level = missionLevel;
        this.missions[0].star = star;
        // Replaces every quest and lose slot. The second lose slot gets parameter 0, unlike the
        // Pirate builders, which use 90.
        this.missions[0].quest.quest1 = MissionQuestType.FiveMinutesLive;
        this.missions[0].quest.quest2 = MissionQuestType.TurretLive;
        this.missions[0].quest.quest3 = MissionQuestType.TurretNoDamaged;
        this.missions[0].quest.questParam1 = 90;
        this.missions[0].quest.questParam2 = 3;
        this.missions[0].quest.questParam3 = 2;
        this.missions[0].quest.loseQuest1 = MissionLoseQuestType.DestroyBase;
        this.missions[0].quest.loseQuest2 = MissionLoseQuestType.WinInTime;
        this.missions[0].quest.loseQuestParam1 = 0;
        this.missions[0].quest.loseQuestParam2 = 0;

        this.missions[0].aiPerference.rushLevel = 0;
        this.missions[0].aiPerference.cheatLevel = 0;
        this.missions[0].build.pointRecoverSpeed = 0;

        // Same layout as the Pirate table, except that the first unit of each group has the Alien_
        // prefix. With difficult 0, slot 0 is Alien_Bomber.
        string[] units = {
                "Alien_Bomber", //1
                "Human_Medic",
                "Human_BattleShip",
                "Human_Boss1",

                "Alien_SmallTank", //2
                "Human_Carry",
                "Human_Guard",
                "Human_Boss2",

                "Alien_Cruiser", //3
                "Human_Tank",
                "Human_BattleShip",
                "Human_Boss3",

                "Alien_Flash", //4
                "Human_Flamer",
                "Human_Factory",
                "Human_Boss4",

                "Alien_Bomber", //5
                "Human_Guard",
                "Human_Fortress",
                "Human_Boss5",
        };

        for (int index = 0; index < 4; ++index)
        {
            this.missions[0].units[index] = new DataGenericUnit()
            {
                name = units[index + (difficult * 4)],
                star = 0,
                level = missionLevel
            };
        }

        // A single empty entry, so the random pick always returns the empty string.
        string[] skill = { string.Empty };
        this.missions[0].skill = skill[UnityEngine.Random.Range(0, skill.Length)];

        string[] turret = {
            "Human_TurretNormal",
            "Human_TurretMissile",
            "Human_TurretAOE",
            "Human_TurretLance",
            "Human_TurretFlamer",
        };

        this.missions[0].turret = turret[difficult];
        this.missions[0].baseInfo.unitName = "Human_Base";

        string[] joinWaves1 = { "MEWaves_Phalanx_2,Human_Boss1/Human_Bomber,1/3,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss2/Human_SmallTank,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_BattleShip/Human_Boss3,2/1,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss4/Human_Flash,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Guard/Human_Boss5,2/1,0,1,35,1,1,no,R;" };
        string[] joinWaves2 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,0,35,1,1,no,R;" };
        string[] joinWaves3 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,2,35,1,1,no,R;" };

        string waves1 = joinWaves1[difficult];
        string waves2 = joinWaves2[difficult];
        string waves3 = joinWaves3[difficult];

        // The Leave prefix replaces the earlier events, and the three difficulty-indexed waves
        // follow it.
        this.missions[0].eventList = "MELeave;";
        this.missions[0].eventList += waves1;
        this.missions[0].eventList += waves2;
        this.missions[0].eventList += waves3;
    }

    /// <summary>
    /// Builds missions[0] as a Tower mission. It has the same difficulty-based level, units and
    /// turret as SetRandomLevel, adds a tower entry at the front of eventList, and needs difficult
    /// in 0..4.
    /// </summary>
    public void CreateTower(int playerLevel, int difficult)
    {
        this.missions[0].missionSpecialName = "Tower";

        int[] level = { 3, 10, 25, 45, 70 };
        int missionLevel = level[difficult];

        this.missions[0].level = missionLevel;

        int star = 0;

        this.missions[0].id = 0;
        this.missions[0].faction = 0;
        this.missions[0].baseInfo.star = star;
        this.missions[0].baseInfo.level = missionLevel;
        this.missions[0].level = missionLevel;
        this.missions[0].star = star;
        this.missions[0].quest.quest1 = MissionQuestType.FiveMinutesLive;
        // Because quest2 is EnemyBossKill, IsBossMission returns true and GetGameTimeInMinute
        // returns 10 for this mission.
        this.missions[0].quest.quest2 = MissionQuestType.EnemyBossKill;
        this.missions[0].quest.quest3 = MissionQuestType.WinInTime;
        this.missions[0].quest.questParam1 = 90;
        this.missions[0].quest.questParam2 = 3;
        this.missions[0].quest.questParam3 = 120;
        // Both lose slots use WinInTime, with parameters 180 and 0.
        this.missions[0].quest.loseQuest1 = MissionLoseQuestType.WinInTime;
        this.missions[0].quest.loseQuest2 = MissionLoseQuestType.WinInTime;
        this.missions[0].quest.loseQuestParam1 = 180;
        this.missions[0].quest.loseQuestParam2 = 0;

        this.missions[0].aiPerference.rushLevel = 0;
        this.missions[0].aiPerference.cheatLevel = 0;
        this.missions[0].build.pointRecoverSpeed = 0;

        string[] units = {
                "Human_Bomber", //1
                "Human_Medic",
                "Human_BattleShip",
                "Human_Boss1",

                "Human_SmallTank", //2
                "Human_Carry",
                "Human_Guard",
                "Human_Boss2",

                "Human_Cruiser", //3
                "Human_Tank",
                "Human_BattleShip",
                "Human_Boss3",

                "Human_Flash", //4
                "Human_Flamer",
                "Human_Factory",
                "Human_Boss4",

                "Human_Bomber",  //5
                "Human_Guard",
                "Human_Fortress",
                "Human_Boss5",
        }; //0~19

        for (int index = 0; index < 4; ++index)
        {
            this.missions[0].units[index] = new DataGenericUnit()
            {
                name = units[index + (difficult * 4)],
                star = 0,
                level = missionLevel
            };
        }

        string[] skill = { string.Empty }; //스킬 삭제
        this.missions[0].skill = skill[UnityEngine.Random.Range(0, skill.Length)];

        string[] turret = {
            "Human_TurretNormal",
            "Human_TurretMissile",
            "Human_TurretAOE",
            "Human_TurretLance",
            "Human_TurretFlamer",
        };

        this.missions[0].turret = turret[difficult];
        this.missions[0].baseInfo.unitName = "Human_Base";

        string[] joinWaves1 = { "MEWaves_Phalanx_2,Human_Boss1/Human_Bomber,1/3,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss2/Human_SmallTank,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_BattleShip/Human_Boss3,2/1,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss4/Human_Flash,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Guard/Human_Boss5,2/1,0,1,35,1,1,no,R;" };
        string[] joinWaves2 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,0,35,1,1,no,R;",
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,0,35,1,1,no,R;" };
        string[] joinWaves3 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,2,35,1,1,no,R;" };
        // This table has six entries, all the same string, so the tower entry does not change with
        // difficult. The five-entry tables above limit difficult to 0..4.
        string[] tower = { "METower,6,Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal,-800/0/800/-800/0/800,450/250/450/800/50/800;", 
            "METower,6,Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal,-800/0/800/-800/0/800,450/250/450/800/50/800;", 
            "METower,6,Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal,-800/0/800/-800/0/800,450/250/450/800/50/800;", 
            "METower,6,Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal,-800/0/800/-800/0/800,450/250/450/800/50/800;", 
            "METower,6,Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal,-800/0/800/-800/0/800,450/250/450/800/50/800;",
            "METower,6,Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal/Alien_TowerNormal,-800/0/800/-800/0/800,450/250/450/800/50/800;" };

        string waves1 = joinWaves1[difficult];
        string waves2 = joinWaves2[difficult];
        string waves3 = joinWaves3[difficult];
        string towerA = tower[difficult];

        // The eventList starts with the tower entry instead of a fixed prefix and is assigned
        // rather than appended, with the three waves added after it.
        this.missions[0].eventList = towerA;
        this.missions[0].eventList += waves1;
        this.missions[0].eventList += waves2;
        this.missions[0].eventList += waves3;
    }

    /// <summary>
    /// Builds missions[0] as a MyTower mission. It uses the same difficulty-based level, units,
    /// turret and waves as the Tower builder, with different quests and a MyTower entry at the
    /// front.
    /// </summary>
    public void CreateMyTower(int playerLevel, int difficult)
    {
        this.missions[0].missionSpecialName = "MyTower";

        int[] level = { 3, 10, 25, 45, 70 };
        int missionLevel = level[difficult];

        this.missions[0].level = missionLevel;

        int star = 0;

        this.missions[0].id = 0;
        this.missions[0].faction = 0;
        this.missions[0].baseInfo.star = star;
        this.missions[0].baseInfo.level = missionLevel;
        this.missions[0].level = missionLevel;
        this.missions[0].star = star;
        this.missions[0].quest.quest1 = MissionQuestType.FiveMinutesLive;
        this.missions[0].quest.quest2 = MissionQuestType.EnemyBossKill;
        // quest3 becomes TowerLive with parameter 6, and loseQuest1 becomes PlayerTowerDead with
        // parameter 2. quest2 stays EnemyBossKill, so this also counts as a boss mission.
        this.missions[0].quest.quest3 = MissionQuestType.TowerLive;
        this.missions[0].quest.questParam1 = 90;
        this.missions[0].quest.questParam2 = 3;
        this.missions[0].quest.questParam3 = 6;
        this.missions[0].quest.loseQuest1 = MissionLoseQuestType.PlayerTowerDead;
        this.missions[0].quest.loseQuest2 = MissionLoseQuestType.WinInTime;
        this.missions[0].quest.loseQuestParam1 = 2;
        this.missions[0].quest.loseQuestParam2 = 0;

        this.missions[0].aiPerference.rushLevel = 0;
        this.missions[0].aiPerference.cheatLevel = 0;
        this.missions[0].build.pointRecoverSpeed = 0;

        string[] units = {
                "Human_Bomber", //1
                "Human_Medic",
                "Human_BattleShip",
                "Human_Boss1",

                "Human_SmallTank", //2
                "Human_Carry",
                "Human_Guard",
                "Human_Boss2",

                "Human_Cruiser", //3
                "Human_Tank",
                "Human_BattleShip",
                "Human_Boss3",

                "Human_Flash", //4
                "Human_Flamer",
                "Human_Factory",
                "Human_Boss4",

                "Human_Bomber",  //5
                "Human_Guard",
                "Human_Fortress",
                "Human_Boss5",
        }; //0~19

        for (int index = 0; index < 4; ++index)
        {
            this.missions[0].units[index] = new DataGenericUnit()
            {
                name = units[index + (difficult * 4)],
                star = 0,
                level = missionLevel
            };
        }

        string[] skill = { string.Empty }; //스킬 삭제
        this.missions[0].skill = skill[UnityEngine.Random.Range(0, skill.Length)];

        string[] turret = {
            "Human_TurretNormal",
            "Human_TurretMissile",
            "Human_TurretAOE",
            "Human_TurretLance",
            "Human_TurretFlamer",
        };

        this.missions[0].turret = turret[difficult];
        this.missions[0].baseInfo.unitName = "Human_Base";

        string[] joinWaves1 = { "MEWaves_Phalanx_2,Human_Boss1/Human_Bomber,1/3,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss2/Human_SmallTank,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_BattleShip/Human_Boss3,2/1,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss4/Human_Flash,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Guard/Human_Boss5,2/1,0,1,35,1,1,no,R;" };
        string[] joinWaves2 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,0,35,1,1,no,R;" };
        string[] joinWaves3 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,2,35,1,1,no,R;" };
        // Five identical MyTower entries. Apart from the prefix, they differ from the Tower table
        // in their unit names and in the numbers of their last field.
        string[] tower = { "MEMyTower,6,Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal,-800/0/800/-800/0/800,-250/-250/-250/-650/-650/-650;", 
            "MEMyTower,6,Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal,-800/0/800/-800/0/800,-250/-250/-250/-650/-650/-650;", 
            "MEMyTower,6,Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal,-800/0/800/-800/0/800,-250/-250/-250/-650/-650/-650;", 
            "MEMyTower,6,Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal,-800/0/800/-800/0/800,-250/-250/-250/-650/-650/-650;", 
            "MEMyTower,6,Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal/Human_TowerNormal,-800/0/800/-800/0/800,-250/-250/-250/-650/-650/-650;" };

        string waves1 = joinWaves1[difficult];
        string waves2 = joinWaves2[difficult];
        string waves3 = joinWaves3[difficult];
        string towerA = tower[difficult];

        // The MyTower entry comes first and replaces the earlier events, and then waves 1, 2 and 3
        // are appended.
        this.missions[0].eventList = towerA;
        this.missions[0].eventList += waves1;
        this.missions[0].eventList += waves2;
        this.missions[0].eventList += waves3;
    }

    /// <summary>
    /// Builds missions[0] as a Merchant mission. It uses the alien-led unit table of the Leave
    /// builder, the shared turret and wave tables, and merchant-specific quests, so difficult must
    /// be 0..4.
    /// </summary>
    public void CreateMerchant(int playerLevel, int difficult)
    {
        this.missions[0].missionSpecialName = "Merchant";

        int[] level = { 3, 10, 25, 45, 70 };
        int missionLevel = level[difficult];

        this.missions[0].level = missionLevel;

        int star = 0;

        this.missions[0].id = 0;
        this.missions[0].faction = 0;
        this.missions[0].baseInfo.star = star;
        this.missions[0].baseInfo.level = missionLevel;
        this.missions[0].level = missionLevel;
        this.missions[0].star = star;
        // quest1 is MerchantNoPass with parameter 90, quest2 is EnemyBossKill, and quest3 is
        // WinInTime with parameter 240.
        this.missions[0].quest.quest1 = MissionQuestType.MerchantNoPass;
        this.missions[0].quest.quest2 = MissionQuestType.EnemyBossKill;
        this.missions[0].quest.quest3 = MissionQuestType.WinInTime;
        this.missions[0].quest.questParam1 = 90;
        this.missions[0].quest.questParam2 = 3;
        this.missions[0].quest.questParam3 = 240;
        // The mission is lost through EnemyMerchantDead with parameter 5, or through WinInTime
        // with parameter 480.
        this.missions[0].quest.loseQuest1 = MissionLoseQuestType.EnemyMerchantDead;
        this.missions[0].quest.loseQuest2 = MissionLoseQuestType.WinInTime;
        this.missions[0].quest.loseQuestParam1 = 5;
        this.missions[0].quest.loseQuestParam2 = 480;

        this.missions[0].aiPerference.rushLevel = 0;
        this.missions[0].aiPerference.cheatLevel = 0;
        this.missions[0].build.pointRecoverSpeed = 0;

        // Same five groups of four as the Leave table, with an Alien_ unit first in each group.
        string[] units = {
                "Alien_Bomber", //1
                "Human_Medic",
                "Human_BattleShip",
                "Human_Boss1",

                "Alien_SmallTank", //2
                "Human_Carry",
                "Human_Guard",
                "Human_Boss2",

                "Alien_Cruiser", //3
                "Human_Tank",
                "Human_BattleShip",
                "Human_Boss3",

                "Alien_Flash", //4
                "Human_Flamer",
                "Human_Factory",
                "Human_Boss4",

                "Alien_Bomber",  //5
                "Human_Guard",
                "Human_Fortress",
                "Human_Boss5",
        }; //0~19

        for (int index = 0; index < 4; ++index)
        {
            this.missions[0].units[index] = new DataGenericUnit()
            {
                name = units[index + (difficult * 4)],
                star = 0,
                level = missionLevel
            };
        }

        string[] skill = { string.Empty }; //스킬 삭제
        this.missions[0].skill = skill[UnityEngine.Random.Range(0, skill.Length)];

        string[] turret = {
            "Human_TurretNormal",
            "Human_TurretMissile",
            "Human_TurretAOE",
            "Human_TurretLance",
            "Human_TurretFlamer",
        };

        this.missions[0].turret = turret[difficult];
        this.missions[0].baseInfo.unitName = "Human_Base";

        string[] joinWaves1 = { "MEWaves_Phalanx_2,Human_Boss1/Human_Bomber,1/3,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss2/Human_SmallTank,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_BattleShip/Human_Boss3,2/1,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss4/Human_Flash,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Guard/Human_Boss5,2/1,0,1,35,1,1,no,R;" };
        string[] joinWaves2 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,0,35,1,1,no,R;" };
        string[] joinWaves3 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,2,35,1,1,no,R;" };

        string waves1 = joinWaves1[difficult];
        string waves2 = joinWaves2[difficult];
        string waves3 = joinWaves3[difficult];

        // The eventList begins with the same entry that CreateLeave uses, followed by the three
        // difficulty-indexed waves.
        this.missions[0].eventList = "MELeave;";
        this.missions[0].eventList += waves1;
        this.missions[0].eventList += waves2;
        this.missions[0].eventList += waves3;
    }

    /// <summary>
    /// Builds missions[0] as a MyMerchant mission. It uses the same level, unit, turret and wave
    /// selection as CreateMerchant, with the merchant quests reversed and a MyMerchant entry at the
    /// front.
    /// </summary>
    public void CreateMyMerchant(int playerLevel, int difficult)
    {
        this.missions[0].missionSpecialName = "MyMerchant";

        int[] level = { 3, 10, 25, 45, 70 };
        int missionLevel = level[difficult];

        this.missions[0].level = missionLevel;

        int star = 0;

        this.missions[0].id = 0;
        this.missions[0].faction = 0;
        this.missions[0].baseInfo.star = star;
        this.missions[0].baseInfo.level = missionLevel;
        this.missions[0].level = missionLevel;
        this.missions[0].star = star;
        // quest1 is MerchantPass with parameter 15, quest2 stays EnemyBossKill, and quest3 is
        // MerchantDead with parameter 2.
        this.missions[0].quest.quest1 = MissionQuestType.MerchantPass;
        this.missions[0].quest.quest2 = MissionQuestType.EnemyBossKill;
        this.missions[0].quest.quest3 = MissionQuestType.MerchantDead;
        this.missions[0].quest.questParam1 = 15;
        this.missions[0].quest.questParam2 = 3;
        this.missions[0].quest.questParam3 = 2;
        // The mission is lost when PlayerMerchantDead is met with parameter 5, or through
        // WinInTime with parameter 480, the same values as CreateMerchant's lose slots.
        this.missions[0].quest.loseQuest1 = MissionLoseQuestType.PlayerMerchantDead;
        this.missions[0].quest.loseQuest2 = MissionLoseQuestType.WinInTime;
        this.missions[0].quest.loseQuestParam1 = 5;
        this.missions[0].quest.loseQuestParam2 = 480;

        this.missions[0].aiPerference.rushLevel = 0;
        this.missions[0].aiPerference.cheatLevel = 0;
        this.missions[0].build.pointRecoverSpeed = 0;

        string[] units = {
                "Alien_Bomber", //1
                "Human_Medic",
                "Human_BattleShip",
                "Human_Boss1",

                "Alien_SmallTank", //2
                "Human_Carry",
                "Human_Guard",
                "Human_Boss2",

                "Alien_Cruiser", //3
                "Human_Tank",
                "Human_BattleShip",
                "Human_Boss3",

                "Alien_Flash", //4
                "Human_Flamer",
                "Human_Factory",
                "Human_Boss4",

                "Alien_Bomber",  //5
                "Human_Guard",
                "Human_Fortress",
                "Human_Boss5",
        }; //0~19

        for (int index = 0; index < 4; ++index)
        {
            this.missions[0].units[index] = new DataGenericUnit()
            {
                name = units[index + (difficult * 4)],
                star = 0,
                level = missionLevel
            };
        }

        string[] skill = { string.Empty }; //스킬 삭제
        this.missions[0].skill = skill[UnityEngine.Random.Range(0, skill.Length)];

        string[] turret = {
            "Human_TurretNormal",
            "Human_TurretMissile",
            "Human_TurretAOE",
            "Human_TurretLance",
            "Human_TurretFlamer",
        };

        this.missions[0].turret = turret[difficult];
        this.missions[0].baseInfo.unitName = "Human_Base";

        string[] joinWaves1 = { "MEWaves_Phalanx_2,Human_Boss1/Human_Bomber,1/3,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss2/Human_SmallTank,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_BattleShip/Human_Boss3,2/1,0,1,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Boss4/Human_Flash,1/6,0,1,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Guard/Human_Boss5,2/1,0,1,35,1,1,no,R;" };
        string[] joinWaves2 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,0,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,0,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,0,35,1,1,no,R;" };
        string[] joinWaves3 = { "MEWaves_Phalanx_2,Human_Medic/Human_BattleShip,2/4,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Guard/Human_Carry,2/4,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Tank/Human_Cruiser,2/7,0,2,35,1,1,no,R;", 
            "MEWaves_Phalanx_2,Human_Flamer/Human_Factory,5/2,0,2,35,1,1,no,R;", "MEWaves_Phalanx_2,Human_Fortress/Human_Bomber,3/5,0,2,35,1,1,no,R;" };
        
        string waves1 = joinWaves1[difficult];
        string waves2 = joinWaves2[difficult];
        string waves3 = joinWaves3[difficult];

        // The MyMerchant entry carries extra comma-separated values inside its own entry, replaces
        // the earlier events, and is followed by waves 1, 2 and 3.
        this.missions[0].eventList = "MEMyMerchant,-300,15,15,-1;"; 
        this.missions[0].eventList += waves1;
        this.missions[0].eventList += waves2;
        this.missions[0].eventList += waves3;
    }
}
