/*
 * Fixed game numbers and lists shared by battle, UI and progression code. They cover sort-layer
 * offsets, faction ids, level caps, battlefield geometry, timers, point recovery rates, and unit,
 * turret and skill names with their sort ranks, plus two small helpers. Const members are compiled
 * into callers, while the static fields are ordinary values and arrays that code can change at
 * runtime.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

class VSConst
{
	public const string version = "1.7.2b5";
	
    //排序层
    public const int sortLayerUnitRange = 100;
    public const int sortLayerFlameOrder = -10;//火焰特效
    public const int sortLayerEffectOrder = 20;
    public const int sortLayerShieldOrder = 30;

    public const int playerFaction = 1;
	public const int alienFaction = 2;
	public const int rebelFaction = 3;

    public const int MaxCLevel = 100;
    public const int MaxExCLevel = 200;

    public const int MaxMFLevel = 100;
    public const int MaxExMFLevel = 200;

    public const float WeaponSlowFireRate = 0.999f;
	public const float WeaponFastFireRate = 2.999f;

    public static float battleFaraway = 20000f;

    public static float battleAllSearchDis = 10000f;

    public const int battleVSMoveChannelCount = 3;
    /// <summary>
    /// Holds battleVSMoveChannelCount lanes centred at x = −800, 0 and 800. With a half width of
    /// 300, the left lane spans −1100 to −500, inside battleFieldHalfX of 1200.
    /// </summary>
    public static float[] battleVSmoveChannelPosX = new float[] { -800, 0, 800 };
    public const float battleVSmoveChannelHalfWidth = 300f;

    public const int subChannelCount = 11;
    public const float subChannelSpace = 60f;
    public static float[] subChannelPos = new float[]{0, 50, 100, -100, -50};

    public static float battleVSStartPosY = 2000;
    public static float battleVSBasePosY = 2000;

    public static float battleFieldHalfX = 1200;
    public static float battleFieldHalfY = 2200;
	
	public const int battlePopTextCharSize = 12;
    public const int battlePopTextFontSize = 42;

    public const int uiFontSizeVerySmall = 24;
    public const int uiFontSizeSmall = 28;
    public const int uiFontSizeStarndard = 32;

    public const int battlePlayerInitPoint = 6;
    public const float battlePlayerPointRecoverSpeed = 0.7f;
    public const float battlePlayerSkillPointRecoverSpeed = 0.35f;

    public const float battleChannelCapturePointRecoverSpeed = 0.1f;

    public const float battleEnemySkillPointRecoverSpeed = 0.25f;


    public const float battleAICheatSkillPointSpeedAdd = 0.05f;
    

    public const float battleHardModeBuildPointSpeed = 1.3f;
    public const int battleHardModeInitBuildPoint = 12;

    public const float battleGameTime = 480f;
    public const float battleGameTimeInBoss = 600f;
    /// <summary>
    /// Computed at compile time: 480 − 240 = 240 seconds.
    /// </summary>
    public const float battleGameEndingTime = battleGameTime - 240f;

    public const float battleGameWinStarTime = 300f;
    public const float battleGameWinStarTimeMin = 5f;

    public const float battleTurretShieldUnlockTime = 20f;

    public static float battleCruiseBasePosY = 1600;
    public static float battleCruiseStartPosY = 1300;
    public static float battleCruiseEnterOffset = 1200f;
    public static float battleCruiseArrayDistanceY = 700;
    public static float battleCruiseArrayDistanceX = 500;
    /// <summary>
    /// Takes its value from battleGameTimeInBoss, so it is 600.
    /// </summary>
    public static float battleCruiseArraySize = battleGameTimeInBoss;
    public static float battleCruiseEndPosY = 300;
    /// <summary>
    /// Slot ids 0 to 4 cover the battleCruiseUnitArraySlotCount of 5: middle, then the front pair,
    /// then the back pair.
    /// </summary>
    public static int battleCruiseFleetSlotMiddle = 0;
    public static int battleCruiseFleetSlotFrontLeft = 1;
    public static int battleCruiseFleetSlotFrontRight = 2;
    public static int battleCruiseFleetSlotBackLeft = 3;
    public static int battleCruiseFleetSlotBackRight = 4;

    public const float battleCruiseGameTime = 180f;
    public const int battleCruiseUnitArraySlotCount = 5;





    /// <summary>
    /// Every name here is a key in unitSort, so rank lookups by name succeed for all of them.
    /// </summary>
    public static string[] units0 = new string[]{"Human_Fighter","Human_Ranger","Human_Rogue",
                                                "Human_Frigate","Human_Flash","Human_SmallTank","Human_Cruiser","Human_Carry",
												"Human_Assassin","Human_Bomber","Human_Flamer","Human_Shootgun","Human_BattleShip",
                                               "Human_Tank","Human_Guard","Human_Medic","Human_Carrier","Human_Fortress","Human_Factory",
                                             "Human_Flash_Elite","Human_Tank_Elite","Human_Carry_Elite","Human_Bomber_Elite",
                                             
                                             "Human_Boss1",
                                             "Human_Boss2",
                                             "Human_Boss3",
                                             "Human_Boss4",
                                             "Human_Boss5",
    };
	
	/// <summary>
	/// Mirrors the first eighteen human entries, with the prefix changed.
	/// </summary>
	public static string[] units1 = new string[]{"Alien_Fighter","Alien_Ranger","Alien_Rogue",
                                                 "Alien_Frigate","Alien_Flash","Alien_SmallTank","Alien_Cruiser","Alien_Carry",
												"Alien_Assassin","Alien_Bomber","Alien_Flamer","Alien_Shootgun","Alien_BattleShip",
                                                "Alien_Tank","Alien_Guard","Alien_Medic","Alien_Carrier","Alien_Fortress",
												};

    public static string[] turrets = new string[] { "Human_TurretNormal", "Human_TurretMissile", "Human_TurretLance", "Human_TurretAOE" };

	public static string[] skills = new string[]{"BaseLaser",
                                            "BaseAOEMissleGroup",
                                           "BaseShootGuard",
                                           "BaseDefenceField"
                                           };

    /// <summary>
    /// Maps each unit name to its rank. Only the relative order of ranks matters, since the values
    /// are not consecutive (19 is unused).
    /// </summary>
    public static Dictionary<string, int> unitSort = new Dictionary<string, int>
    {
        { "Human_Fighter",1 },
        { "Human_Ranger", 2 },
        { "Human_Rogue", 3 },
        { "Human_Frigate", 4 },
        { "Human_Flash", 5 },
        { "Human_SmallTank", 6 },
        { "Human_Sapper", 7 },
        { "Human_Cruiser", 8 },
        { "Human_Carry", 9 },
        { "Human_Assassin", 10},
        { "Human_Bomber", 11},
        { "Human_Flamer", 12 },
        { "Human_Shootgun", 13 },
        { "Human_Cannon", 14 },
        { "Human_BattleShip", 15 },

        { "Human_Tank", 16 },
        { "Human_Guard", 17 },
        { "Human_Medic", 18 },

        { "Human_Carrier", 20 },
        { "Human_Fortress", 21 },
        { "Human_Factory", 22 },

        { "Human_Flash_Elite", 23 },
        { "Human_Carry_Elite", 24 },
        { "Human_Bomber_Elite", 25 },
        { "Human_Tank_Elite", 26 },
        
        { "Human_Boss1", 27 },
        { "Human_Boss2", 28 },
        { "Human_Boss3", 29 },
        { "Human_Boss4", 30 },
        { "Human_Boss5", 31 },
    };

    public static Dictionary<string, int> turretSort = new Dictionary<string, int>
    {
        { "Human_TurretNormal", 1 },
        { "Human_TurretMissile", 2 },
        { "Human_TurretLance", 3 },
        { "Human_TurretAOE", 4 },
    };

    /// <summary>
    /// Skill ranks start at 0, unlike the unit and turret tables; BasePointAdd has a rank but is
    /// not in skills.
    /// </summary>
    public static Dictionary<string, int> skillSort = new Dictionary<string, int>
    {
        { "BaseLaser", 0 },
        { "BasePointAdd", 1 },
        { "BaseAOEMissleGroup", 2 },
        {"BaseShootGuard", 3 },
        {"BaseDefenceField", 4},
    };

    public const int fuelPriceReduceMinutes = 10;

    public static int[] signMoney = new int[] { 2000, 3000, 4000, 5000, 6000 };

    /// <summary>
    /// Wraps text in a Unity rich-text size tag, e.g. ("Win", 32) gives
    /// &lt;size=32&gt;Win&lt;/size&gt;.
    /// </summary>
    public static string GetFontSizeStr(string str, int size)
    {
        return "<size=" + size + ">" + str + "</size>";
    }

    /// <summary>
    /// Adds 300 per level above 1, so level 1 costs 600, level 2 costs 900 and level 5 costs 1800.
    /// </summary>
    public static int GetBaseLevelUpMoneyCost(int level)
    {
        return (600 + (level - 1) * 300);
    }


}
