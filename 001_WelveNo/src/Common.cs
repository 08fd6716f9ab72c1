/*
 * Holds game-wide constants, shared static state and the startup sequence that loads every config
 * and info table. InitBasicConfig runs _InitBasicConfig as a coroutine on a caller's
 * MonoBehaviour; it loads tables in a fixed order across several frames, then builds the quality
 * color arrays that other code reads from static fields. configLoaded becomes true only when every
 * load reported success. ReloadNumericalValueBasicConfig later re-reads just the numeric tables.
 * InitScene runs on entering a scene: it records the game state that isInBattle reads, resets
 * per-scene managers and clears tweens, pause and time scale.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Common
{
    public const int playerFaction = 1;
    public const int faction1 = playerFaction;// 玩家一方的势力
    public const ulong playerMotherPlanetId = 1;

    public const float battleFieldSize = 4000;

    public const float mapSectorSize = 500f;
    public const int mapSizeXBySector = 50;
    public const int mapSizeYBySector = 40;

    public static bool configLoaded = false;

    public static Color normalQualityColor = Color.white;
    public static Color normalRewardQualityColor = new Color(0.28627452f, 0.80784315f, 1f, 1f);
    public static Color normalCharColor = Color.green;

    public static Color[] qualityColors;
    public static Color[] driverQualityColors;

    public static Color[] normalColors;
    public static Color[] rewardColors;

    /// <summary>
    /// Only InitScene can set this, so it holds whatever state the last scene entry passed in.
    /// </summary>
    public static GameState gameState { get; private set; }
    /// <summary>
    /// Has no storage of its own: reads and writes go straight to CibaGlobal.pause.
    /// </summary>
    public static bool pause { get { return CibaGlobal.pause; } set { CibaGlobal.pause = value; } }
    /// <summary>
    /// Counts both the Battle and BattleCurise states as being in battle.
    /// </summary>
    public static bool isInBattle { get { return Common.gameState == GameState.Battle || Common.gameState == GameState.BattleCurise; } }

    /// <summary>
    /// Null until _InitBasicConfig reaches InfoFaction.Init; after that it is the same dictionary
    /// object InfoFaction exposes.
    /// </summary>
    static public Dictionary<int, InfoFaction> factions;

    static public bool enableUnitUpdate = false;

    public const int Story = 4;
    public const int Shop = 5;

    /// <summary>
    /// If world data reports failure, this returns false before ShopMain is told, so shop data is
    /// never updated from a failed load.
    /// </summary>
    static public bool OnDataLoaded(string id)
    {
        if (!VSWorldData.OnDataLoaded(id)) return false;
        ShopMain.OnDataLoaded();
        return true;
    }
    static public void InitOption()
    {
        VSOption.Load();
        VSSetting.Load();
    }
    /// <summary>
    /// Returns the Coroutine so a caller can yield on it and wait for loading to finish; Unity
    /// stops it if the host MonoBehaviour is destroyed.
    /// </summary>
    static public Coroutine InitBasicConfig(MonoBehaviour mo)
    {
        return mo.StartCoroutine(_InitBasicConfig());
    }
    
    static IEnumerator _InitBasicConfig()
    {
        //basic uiconfig
        if (!configLoaded)
        {
            // Uses &= rather than &&, so every Init below still runs after an earlier one fails,
            // and succ just records whether all of them succeeded.
            bool succ = true;

            succ &= ConfigInlineIcon.Init();
            succ &= ConfigMisc.Init();
            succ &= ConfigCommon.Init();
            succ &= ConfigGenericUnit.Init();

            succ &= ConfigPartQuality.Init();
            succ &= ConfigPartRandom.Init();
            succ &= ConfigBlueprintRandom.Init();

            // Each yield defers the rest to the next frame, which spreads the loading cost over
            // many frames.
            yield return null;

            succ &= ConfigPartGrowth.Init();
            succ &= ConfigChest.Init();
            succ &= ConfigBattleDrop.Init();
            succ &= ConfigBattleCalc.Init();
            succ &= ConfigPrice.Init();

            yield return null;

            succ &= ConfigDriver.Init();
            succ &= ConfigCLevel.Init();
            succ &= ConfigQuest.Init();
            succ &= ConfigCruise.Init();
            succ &= ConfigCruiseDrop.Init();
            succ &= ConfigTopUp.Init();

            yield return null;

            succ &= VSUnitConfigDefine.Init();
            succ &= VSMissionDefine.Init();

            yield return null;

            succ &= SimpleUnitDefine.Init();

            yield return null;

            succ &= PartDefine.Init();

            yield return null;

            succ &= CustomUnitTemplateDefine.Init();
            succ &= PrefabUnitDefine.Init();
            succ &= VSTalentTechDefine.Init();

            yield return null;

            succ &= InfoIAPProductId.Init();
            succ &= InfoShopProduct.Init();
            succ &= InfoGenericUnitResearch.Init();

            yield return null;

            succ &= InfoDriver.Init();

            yield return null;

            succ &= InfoStatGain.Init();
            succ &= InfoPlayerItem.Init();
            succ &= InfoPlayerState.Init();

            yield return null;

            succ &= InfoAffix.Init();

            yield return null;

            succ &= InfoSkill.Init();

            yield return null;

            succ &= InfoModel.Init();

            yield return null;

            succ &= InfoBullet.Init();

            yield return null;

            succ &= InfoMajorQuestList.Init();
            succ &= InfoDailyQuestList.Init();
            succ &= InfoRandomQuestTemplateList.Init();
            succ &= InfoPartDesign.Init();
            succ &= InfoMissionDrop.Init();

            yield return null;

            succ &= DefineEffectStyle.Init();
            succ &= DefineModelStyle.Init();

            yield return null;

            succ &= InfoFaction.Init();
            // Must follow InfoFaction.Init, since it copies the dictionary that call has just
            // built.
            factions = InfoFaction.factions;

            CibaErrorMask.Init("Data/Info");

            // ConfigPartQuality was loaded near the start, so its color table is ready here;
            // qualityColors refers to that config's own array.
            qualityColors = ConfigPartQuality._.color;
            // The three arrays are separate copies, so overriding entry 0 or the driver entry
            // below leaves the config's own colors untouched.
            normalColors = new Color[qualityColors.Length];
            rewardColors = new Color[qualityColors.Length];
            driverQualityColors = new Color[qualityColors.Length];
            qualityColors.CopyTo(normalColors, 0);
            qualityColors.CopyTo(rewardColors, 0);
            qualityColors.CopyTo(driverQualityColors, 0);
            normalColors[0] = normalQualityColor;
            rewardColors[0] = normalRewardQualityColor;
            normalCharColor = qualityColors[1];
            // Indexes 6 of normalColors and the DriverQuality.Red slot, so the quality color table
            // needs at least seven entries and more than that slot's value.
            driverQualityColors[(int)DriverQuality.Red] = normalColors[6];

            // On any failure the flag stays false, so the next call reloads every table from the
            // start.
            if (succ) configLoaded = true;
        }
    }
    
    /// <summary>
    /// Reloads only the numeric tables, one per frame; configLoaded, factions and the color arrays
    /// built at startup are left as they were.
    /// </summary>
    public static IEnumerator ReloadNumericalValueBasicConfig()
    {
        bool succ = true;

        succ &= ConfigPartQuality.Init();
        yield return null;

        succ &= ConfigPartRandom.Init();
        yield return null;
        succ &= ConfigBlueprintRandom.Init();
        yield return null;

        succ &= ConfigPartGrowth.Init();
        yield return null;
        succ &= ConfigChest.Init();
        yield return null;
        succ &= ConfigBattleDrop.Init();
        yield return null;
        succ &= ConfigBattleCalc.Init();
        yield return null;

        succ &= ConfigDriver.Init();
        yield return null;
        succ &= ConfigCLevel.Init();
        yield return null;
        succ &= ConfigQuest.Init();
        yield return null;
        succ &= ConfigCruise.Init();
        yield return null;
        succ &= ConfigCruiseDrop.Init();
        yield return null;

        succ &= VSTalentTechDefine.Init();
        yield return null;

        succ &= InfoMajorQuestList.Init();
        yield return null;
        succ &= InfoDailyQuestList.Init();
        yield return null;
    }

    public static void InitScene(GameState gs, string sceneName = "")
    {
        // Set first so that the Loading check below sees the new state.
        gameState = gs;
        // An empty sceneName falls back to the name of the currently active scene.
        CibaLocalization.sceneName = sceneName == string.Empty ? UnityEngine.SceneManagement.SceneManager.GetActiveScene().name : sceneName;
        // In the Loading state, the unit, bullet, effect, buff and pool managers are left
        // uninitialised.
        if (Common.gameState != GameState.Loading)
        {
            ModelExhibitNode.Init();
            LayerManager.Init();
            BulletManager.Init();
            EffectManager.Init();
            UnitManager.Init();

            BuffManager.Init();

            CibaGameObjectPool.Init(null);

        }

        // Passing false kills every running tween without jumping it to its end values.
        DOTween.KillAll(false);
        
        // Every scene starts unpaused and at normal speed, even if the previous scene left it
        // paused or slowed.
        pause = false;
        Time.timeScale = 1f;
    }

    public static void QuitClear()
    {
        
    }
    
}
