/*
 * Loads mission definitions from the "MissionDefine" XML into a shared static and switches them
 * between normal and hard difficulty in place. Init must succeed before the count properties or
 * SetDiffcult are used, since both read missionData. SetDiffcult rewrites each mission's level and
 * star, those of its base info, and those of its first five units. It sets them either to the hard
 * values or back to the _levelBackup/_starBackup values. It also swaps the third quest condition
 * of the mission at list index 3.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

public class VSMissionDefine
{
    public static VSMissionData missionData;

    public static bool Init()
    {
        try
        {
            missionData = CibaResourceManager.instance.LoadXmlData<VSMissionData>("Data/Define", "MissionDefine");
        }
        catch (Exception ex)
        {
            CibaLog.Error("VSMissionDefine Init fail: " + ex.Message, ex.StackTrace);
            return false;
        }

        if (missionData == null)
        {
            CibaLog.Error("VSMissionDefine Init fail(null)");
            return false;
        }

        // Check runs only when loading returned an object. Init returns true after it.
        missionData.Check();
        return true;
    }

    /// <summary>
    /// misssionCount is one less than the list length; for example, 8 entries give misssionLength 8
    /// and misssionCount 7.
    /// </summary>
    public static int misssionCount { get { return missionData.missions.Count - 1; } }
    public static int misssionLength { get { return missionData.missions.Count; } }

    public static void SetDiffcult()
    {
        bool isHard = VSSetting.IsHard();

        if (isHard)
        {
            missionData.missions.ForEach(x =>
            {
                // Hard mode sets every mission, including the one with id 0, to the configured
                // unit maximum level and its hard star value.
                x.level = (int)ConfigCommon._.GenericUnitMaxLevel; x.baseInfo.level = (int)ConfigCommon._.GenericUnitMaxLevel;
                // Units are read at indexes 0 to 4 directly, so each mission's units list needs at
                // least five entries. Null entries are skipped.
                if (x.units[0] != null) { x.units[0].level = (int)ConfigCommon._.GenericUnitMaxLevel; }
                if (x.units[1] != null) { x.units[1].level = (int)ConfigCommon._.GenericUnitMaxLevel; }
                if (x.units[2] != null) { x.units[2].level = (int)ConfigCommon._.GenericUnitMaxLevel; }
                if (x.units[3] != null) { x.units[3].level = (int)ConfigCommon._.GenericUnitMaxLevel; }
                if (x.units[4] != null) { x.units[4].level = (int)ConfigCommon._.GenericUnitMaxLevel; }

                x.star = x.starHard; x.baseInfo.star = x.starHard;
                if (x.units[0] != null) { x.units[0].star = x.starHard; }
                if (x.units[1] != null) { x.units[1].star = x.starHard; }
                if (x.units[2] != null) { x.units[2].star = x.starHard; }
                if (x.units[3] != null) { x.units[3].star = x.starHard; }
                if (x.units[4] != null) { x.units[4].star = x.starHard; }
            });

            // Index 3 is the fourth entry in list order, not the mission with id 3.
            missionData.missions[3].quest.quest3 = MissionQuestType.EnemyBossKill;
        }
        else
        {
            missionData.missions.ForEach(x =>
            {
                // Restoring skips the mission with id 0, so that mission keeps whatever values
                // hard mode last set.
                if (x.id != 0)
                {
                    x.level = x._levelBackup; x.baseInfo.level = x._levelBackup;
                    if (x.units[0] != null) { x.units[0].level = x._levelBackup; }
                    if (x.units[1] != null) { x.units[1].level = x._levelBackup; }
                    if (x.units[2] != null) { x.units[2].level = x._levelBackup; }
                    if (x.units[3] != null) { x.units[3].level = x._levelBackup; }
                    if (x.units[4] != null) { x.units[4].level = x._levelBackup; }

                    x.star = x._starBackup; x.baseInfo.star = x._starBackup;
                    if (x.units[0] != null) { x.units[0].star = x._starBackup; }
                    if (x.units[1] != null) { x.units[1].star = x._starBackup; }
                    if (x.units[2] != null) { x.units[2].star = x._starBackup; }
                    if (x.units[3] != null) { x.units[3].star = x._starBackup; }
                    if (x.units[4] != null) { x.units[4].star = x._starBackup; }
                }
            });

            missionData.missions[3].quest.quest3 = MissionQuestType.WinInTime;
        }
    }
}
