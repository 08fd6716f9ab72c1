/*
 * Static helpers that battle and UI code call directly, with no shared state. Unit checks read the
 * unit config table through VSUnitConfigDefine and fall back to substrings of the unit name.
 * Mission ids come in groups of three, two prelude stages and then a final stage, with 20 groups
 * per chapter; the naming helpers all use this layout. The XML readers return the default when the
 * element or attribute is absent, but throw when the text can't be parsed. Angles put 0 degrees on
 * +Y and grow counterclockwise, which matches a 2D transform's Z rotation, and the rotation
 * helpers are meant to be called once per frame.
 */
using UnityEngine;
using System;
using System.Xml;

public class VSUtils
{
    /// <summary>
    /// Prepends each ancestor's name, giving a path such as "Root/Ship/Gun[TypeName]" where the
    /// last part is the behaviour's own object name and runtime type.
    /// </summary>
    public static string TraceName(MonoBehaviour mono)
    {
        string name = mono.name + "[" + mono.GetType() + "]";
        for (Transform parent = mono.transform; parent.parent != null;parent = parent.parent )
        {
            name = parent.parent.name + "/" + name;
        }
        return name;
    }
    /// <summary>
    /// The cost per unit is the first positive value among buildSkillPoint, buildPoint and
    /// strength. For example, 100 build points at a cost of 30 gives floor(3.33) = 3. A missing
    /// config or a near-zero cost gives 1, but a budget below the cost gives 0.
    /// </summary>
    public static int GetArrayCount(string unitName, int buildPoint)
    {
        VSUnitConfig config = VSUnitConfigDefine.Get(unitName);
        if (config == null)
        {
            Debug.LogError("Get vsUnitConfig fail,name=" + unitName);
            return 1;
        }
        float buildSkillPoint = 0;
        if (config.buildSkillPoint > 0)
        {
            buildSkillPoint = config.buildSkillPoint;
        }
        else if (config.buildPoint > 0)
        {
            buildSkillPoint = config.buildPoint;
        }
        else
        {
            buildSkillPoint = config.strength;
        }
        if (buildSkillPoint < 0.00001f)
        {
            return 1;
        }
        return Mathf.FloorToInt(buildPoint / buildSkillPoint);
    }
    /// <summary>
    /// Uses the same cost choice as GetArrayCount but keeps the fraction, so 100 points at a cost
    /// of 30 gives 3.33.
    /// </summary>
    public static float GetArrayStdCount(string unitName, int buildPoint)
    {
        VSUnitConfig config = VSUnitConfigDefine.Get(unitName);
        if (config == null)
        {
            Debug.LogError("Get vsUnitConfig fail,name=" + unitName);
            return 1;
        }
        float buildSkillPoint = 0;
        if (config.buildSkillPoint > 0)
        {
            buildSkillPoint = config.buildSkillPoint;
        }
        else if (config.buildPoint > 0)
        {
            buildSkillPoint = config.buildPoint;
        }
        else
        {
            buildSkillPoint = config.strength;
        }
        if (buildSkillPoint < 0.00001f)
        {
            return 1;
        }
        return (buildPoint / buildSkillPoint);
    }
    /// <summary>
    /// A config entry with isBoss set wins. Otherwise, even when a config entry exists, any name
    /// containing "Boss" counts, except names containing "Human_Boss", which IsElite claims
    /// instead.
    /// </summary>
    public static bool IsBoss(string name)
    {
        if( VSUnitConfigDefine.Has(name) &&  VSUnitConfigDefine.Get(name).isBoss)
        {
            return true;
        }
        if (name.Contains("Boss") && !name.Contains("Human_Boss"))
        {
            return true;
        }
        return false;
    }
    public static bool IsBoss(Unit unit)
    {
        // Custom and Prefab units are bosses before the config or the name is checked, so a Prefab
        // unit can be both boss and elite.
        if (unit.unitClass == UnitClass.Custom || unit.unitClass == UnitClass.Prefab)
        {
            return true;
        }
        else
        {
            if (VSUnitConfigDefine.Has(unit.unitName) && VSUnitConfigDefine.Get(unit.unitName).isBoss)
            {
                return true;
            }
        }
        if (unit.unitName.Contains("Boss") && !unit.unitName.Contains("Human_Boss"))
        {
            return true;
        }
        return false;
    }
    public static bool IsElite(string name)
    {
        if (name.Contains("Elite") || name.Contains("Human_Boss"))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only Prefab-class units can be elite here, which is stricter than the string overload.
    /// </summary>
    public static bool IsElite(Unit unit)
    {
        if (unit.unitClass == UnitClass.Prefab)
        {
            if (unit.unitName.Contains("Elite") || unit.unitName.Contains("Human_Boss"))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Builds a two-line label whose first line is resized to 24 by VSConst.GetFontSizeStr.
    /// Computer players show a Boss or PVE header above the localized fleet type. Human players
    /// show only the nickname of the first non-zero custom unit and get an empty string when there
    /// is none. Any other player type shows the owner's nickname above it. A non-null customUnits
    /// must hold at least five slots, because all five are indexed.
    /// </summary>
    public static string GetCruiseFleetName2l(DataCruiseFleet dataFleet, PlayerData player)
    {
        if (player.playerType == PlayerType.Computer)
        {
            string zone2=string.Empty;
            if(dataFleet.fleetMode == VSCruiseMode.Boss)
            {
                zone2 = CibaLocalization.Get("CruiseMisc", "Boss");
            }
            else
            {
                zone2 = CibaLocalization.Get("CruiseMisc", "PVE");
            }
            return VSConst.GetFontSizeStr(zone2, 24) + "\n" + CibaLocalization.Get("CruiseFleetPVETypeName", dataFleet.name);
        }
        if (player.playerType == PlayerType.Human)
        {
            string firstName = string.Empty;
            for (int i = 0; i < 5; ++i)
            {
                if (dataFleet.customUnits != null && dataFleet.customUnits[i]!=0)
                {
                    firstName = player.customUnits.Get(dataFleet.customUnits[i]).nickName;
                    break;
                }
            }
            if(firstName == string.Empty) return string.Empty;
            return CibaLocalization.FormatType("CruiseMisc", "FleetNameTextFormat", firstName);
        }
        string firstName2 = string.Empty;
        string playerName = player.playerBase.nickName;
        for (int i = 0; i < 5; ++i)
        {
            if (dataFleet.customUnits != null && dataFleet.customUnits[i] != 0)
            {
                firstName2 = player.customUnits.Get(dataFleet.customUnits[i]).nickName;
                break;
            }
        }
        return VSConst.GetFontSizeStr( playerName, 24) + "\n" + CibaLocalization.FormatType("CruiseMisc", "FleetNameTextFormat", firstName2);
    }
    /// <summary>
    /// Single-line, space-separated form of GetCruiseFleetName2l. The Human branch uses the
    /// logged-in user's nickname from GameClient.dataUser instead of the player's, and still
    /// formats the text when no custom unit was found.
    /// </summary>
    public static string GetCruiseFleetName(DataCruiseFleet dataFleet, PlayerData player)
    {
        if (player.playerType == PlayerType.Computer)
        {
            string zone2 = string.Empty;
            if (dataFleet.fleetMode == VSCruiseMode.Boss)
            {
                zone2 = CibaLocalization.Get("CruiseMisc", "Boss");
            }
            else
            {
                zone2 = CibaLocalization.Get("CruiseMisc", "PVE");
            }
            return zone2 +" "+ CibaLocalization.Get("CruiseFleetPVETypeName", dataFleet.name);
        }
        if (player.playerType == PlayerType.Human)
        {
            string firstName = string.Empty;
            string userName = GameClient.dataUser.nickName;
            for (int i = 0; i < 5; ++i)
            {
                if (dataFleet.customUnits != null && dataFleet.customUnits[i] != 0)
                {
                    firstName = player.customUnits.Get(dataFleet.customUnits[i]).nickName;
                    break;
                }
            }
            return userName + " " + CibaLocalization.FormatType("CruiseMisc", "FleetNameTextFormat", firstName);
        }
        string firstName2 = string.Empty;
        string playerName = player.playerBase.nickName;
        for (int i = 0; i < 5; ++i)
        {
            if (dataFleet.customUnits != null && dataFleet.customUnits[i] != 0)
            {
                firstName2 = player.customUnits.Get(dataFleet.customUnits[i]).nickName;
                break;
            }
        }
        return playerName +" "+ CibaLocalization.FormatType("CruiseMisc", "FleetNameTextFormat", firstName2);
    }
    /// <summary>
    /// Builds a mission key. For example, Mission mode with difficulty 1 and id 7 gives
    /// "Mission-Hard-7". For Cruise, the difficulty is cast to VSCruiseMode and its name is used.
    /// Modes not listed give an empty string.
    /// </summary>
    public static string GetMissionStr(VSGameMode mode,int diffcult, int missionId)
    {
        string str = string.Empty;
        if (mode == VSGameMode.Mission)
        {
            if(diffcult ==0)
            {
                str = "Mission-Normal-" + missionId;
            }
            else  if(diffcult ==1)
            {
                str = "Mission-Hard-" + missionId;
            }
            else  if(diffcult ==2)
            {
                str = "Mission-Crazy-" + missionId;
            }
            else
            {
                str = "Mission-" + missionId;
            }
        }
        else if (mode == VSGameMode.Endless)
        {
            str = "Endless-" + missionId;
        }
        else if (mode == VSGameMode.Pirate)
        {
            str = "Pirate-" + diffcult+"-" + missionId;
        }
        else if (mode == VSGameMode.Cruise)
        {
            VSCruiseMode cruiseMode=(VSCruiseMode)diffcult;
            str = "Cruise-"+cruiseMode.ToString()+"-" + missionId;
        }
        return str;
    }
    public static string GetChapterName(int missionId)
    {
        // Each chapter spans 60 ids (20 groups of 3). Id 61 gives Chapter2, and every id above 180
        // gives Chapter4.
        if(missionId <= 1*20*3)
        {
            return "Chapter1";
        }
        else if (missionId <= 2*20 * 3)
        {
            return "Chapter2";
        }
        else if (missionId <= 3*20 * 3)
        {
            return "Chapter3";
        }
        return "Chapter4";
    }
    public static bool IsPreludeMission(int missionId)
    {
        // Multiples of 3 are the final stage of their group, so ids 4 and 5 are preludes and 6 is
        // not.
        if (missionId%3==0)
        {
            return false;
        }
        return true;
    }
    public static int GetFinalMission(int missionId)
    {
        // Rounds up to the group's final id: 4 gives ceil(1.33) = 2, times 3 = 6, and 6 stays 6.
        return Mathf.CeilToInt (missionId/3f)*3;
    }
    public static string GetStageName(int missionId)
    {
        // Maps the id to a stage number from 1 to 3, so id 6 reads "Stage3" and id 7 reads
        // "Stage1".
        int mod = missionId%3;
        if(mod==0)mod=3;
        return CibaLocalization.GetScene("VSLobby", "Stage" + mod);
    }
    public static string GetMissionIdDesc(int diffcult, int missionId, bool showStage = false)
    {
        // A difficulty of 0 or less adds no prefix; otherwise the prefix comes from key "i" plus
        // the difficulty.
        string diffcutName = diffcult<=0?string.Empty:CibaLocalization.Get("Diffcult", "i"+diffcult);
        // The group is ceil(id/3), the chapter is (group-1)/20+1 and the index is (group-1)%20+1.
        // For example, id 64 is group 22, which gives "2-2".
        string idStr = string.Format("{0}-{1}", (Mathf.CeilToInt(missionId / 3f) - 1) / 20 + 1, (Mathf.CeilToInt(missionId / 3f) - 1) % 20 + 1);
        string stage = string.Empty;
        if (showStage)
        {
            stage = " " + GetStageName(missionId);
        }
        return diffcutName + idStr + stage;
    }
    /// <summary>
    /// Only Mission mode gets the chapter-index and stage text; other modes show the raw id.
    /// </summary>
    public static string GetGameModeText(VSGameMode mode, int diffcult, int missionId)
    {
        string numText = string.Empty;
        if (mode == VSGameMode.Mission)
        {
            numText =GetMissionIdDesc( diffcult,  missionId,true);
        }
        else
        {
            numText = missionId.ToString();
        }
        
        return CibaLocalization.FormatSceneType("GameModeTextFormat", mode.ToString(), numText);
    }
    /// <summary>
    /// Leading zero units are skipped, and all-zero input returns an empty string. Once a unit has
    /// been written, zero middle units are still written, and trailing zero units are dropped. For
    /// example, 1 day, 0 hours, 5 minutes and 0 seconds gives the day, "0" hours and 5 minutes,
    /// with a trailing space. A negative second count uses the SecondEqul0 text.
    /// </summary>
    public static string Duration(int day, int hour, int min, int sec)
    {
        string str = string.Empty;
        if (day > 0)
        {
            str += CibaLocalization.Format("Day", day) + " ";
        }
        if (hour + min + sec == 0)
            return str;
        if (hour > 0||str!=string.Empty)
        {
            str += CibaLocalization.Format("Hour", hour) + " ";
        }
        if (min + sec == 0)
            return str;
        if (min > 0 || str != string.Empty)
        {
            str += CibaLocalization.Format("Minute", min) + " ";
        }
        
        if (sec == 0)
            return str;
        if (sec >0)
        {
            str += CibaLocalization.Format("Second", sec);
        }
        else
        {
            str += CibaLocalization.Get("SecondEqul0") ;
        }
        return str;
    }
    /// <summary>
    /// Same unit rules as Duration, using the short localization keys.
    /// </summary>
    public static string DurationShort(int day, int hour, int min, int sec)
    {
        string str = string.Empty;
        if (day > 0)
        {
            str += CibaLocalization.Format("DayShort", day) + " ";
        }
        if (hour + min + sec == 0)
            return str;
        if (hour > 0 || str != string.Empty)
        {
            str += CibaLocalization.Format("HourShort", hour) + " ";
        }
        if (min + sec == 0)
            return str;
        if (min > 0 || str != string.Empty)
        {
            str += CibaLocalization.Format("MinuteShort", min) + " ";
        }

        if (sec == 0)
            return str;
        if (sec > 0)
        {
            str += CibaLocalization.Format("SecondShort", sec);
        }
        else
        {
            str += CibaLocalization.Get("SecondEqul0Short");
        }
        return str;
    }
    /// <summary>
    /// Replaces the part of n before its first underscore with type. For example, type "Ship" with
    /// n "Boss_Red_2" gives "Ship_Red_2", and an n without an underscore gives type.
    /// </summary>
    public static string GetStyleFromName(string type, string n)
    {
        if (type.Equals(n)) return type;
        if (n.Contains("_"))
        { 
            return type + "_" + n.Split(new char[] { '_' }, 2)[1];
        }
        else
        {
            return type;
        }
    }
    /// <summary>
    /// Enum.Parse throws on a name the enum doesn't define, including an empty attribute value.
    /// </summary>
    public static T ReadAttrEnum<T>(XmlElement e, string name, T defaultValue = default(T))
    {
        if (e != null && e.HasAttribute(name))
        {
            return (T)System.Enum.Parse(typeof(T), e.GetAttribute(name));
        }
        return defaultValue;
    }
    /// <summary>
    /// Parses flag lists such as "A|B" into the bitwise OR of their values. Each value goes through
    /// Convert.ToInt32, so the enum's values must fit in an int. A blank attribute returns the
    /// default.
    /// </summary>
    public static T ReadAttrEnumCombin<T>(XmlElement e, string name, T defaultValue = default(T))
    {
        if (e != null && e.HasAttribute(name))
        {
            string str = e.GetAttribute(name).Trim();
            if (str == string.Empty)
            {
                return defaultValue;
            }
            string[] strs = str.Split('|');
            int intResult = 0;
            for (int i = 0; i < strs.Length; i++)
            {
                var filed = (T)System.Enum.Parse(typeof(T), strs[i].ToString());
                int filedInt = System.Convert.ToInt32(filed);
                intResult |= filedInt;
            }
            T tResult = (T)System.Enum.ToObject(typeof(T), intResult);
            return tResult;
        }
        return defaultValue;
    }
    public static int ReadAttrInt(XmlElement e, string name, int defaultValue = default(int))
    {
        if (e != null && e.HasAttribute(name))
        {
            // int.Parse throws on text that isn't an integer.
            return int.Parse(e.GetAttribute(name));
        }
        return defaultValue;
    }
    public static bool ReadAttrBool(XmlElement e, string name, bool defaultValue = default(bool))
    {
        if (e != null && e.HasAttribute(name))
        {
            string str = e.GetAttribute(name);
            // Accepts only the listed spellings; anything else is parsed as an integer, so "2" is
            // true, "-1" is false and "TRUE" throws.
            if (str == "true" || str == "True" || str == "yes" || str == "on" || str == "1")
            {
                return true;
            }
            else if (str == "false" || str == "False" || str == "no" || str == "off" || str == "0")
            {
                return false;
            }
            return int.Parse(e.GetAttribute(name)) > 0;
        }
        return defaultValue;
    }
    public static float ReadAttrFloat(XmlElement e, string name, float defaultValue = default(float))
    {
        if (e != null && e.HasAttribute(name))
        {
            return float.Parse(e.GetAttribute(name), System.Globalization.CultureInfo.InvariantCulture);
        }
        return defaultValue;
    }
    public static string ReadAttrStr(XmlElement e, string name, string defaultValue = "")
    {
        if (e != null && e.HasAttribute(name))
        {
            return e.GetAttribute(name);
        }
        return defaultValue;
    }
    public static Vector3 Z(Vector3 v, float z)
    {
        return new Vector3(v.x, v.y, z);
    }
    public static Vector3 Z1(Vector3 v)
    {
        return new Vector3(v.x, v.y, 1);
    }
    public static Vector3 Z0(Vector3 v)
    {
        return new Vector3(v.x, v.y, 0);
    }
    public static Vector3 V2toV3(Vector2 v)
    {
        return new Vector3(v.x, v.y, 0);
    }
    public static Vector2 V3toV2(Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
    /// <summary>
    /// The angle of the XY direction in degrees, in the range -180 to 180: +Y gives 0, +X gives -90
    /// and -X gives 90.
    /// </summary>
    public static float DirToAngle(Vector3 dstDir)
    {
        return -Mathf.Atan2(dstDir.x, dstDir.y) * Mathf.Rad2Deg;
    }
    public static Vector3 DirToEulerAnglesVector(Vector3 dstDir)
    {
        return new Vector3(0, 0, -Mathf.Atan2(dstDir.x, dstDir.y) * Mathf.Rad2Deg);
    }
    /// <summary>
    /// Inverse of DirToAngle: 90 gives (-1, 0, 0).
    /// </summary>
    public static Vector3 AngleToDir(float angel)
    {
        return new Vector3(-Mathf.Sin(Mathf.Deg2Rad * angel), Mathf.Cos(Mathf.Deg2Rad * angel), 0);
    }
    public static bool IsSameDir(Vector3 dir1, Vector3 dir2)
    {
        // The vectors are copies, so zeroing z here compares the directions in the XY plane
        // without touching the caller's values.
        if (dir1.z != 0
            || dir2.z != 0)
        {
            dir1.z = dir2.z = 0;
        }
        if(Vector3.Angle(dir1, dir2)<0.001f)
        {
            return true;
        }
        return false;
    }
    public static bool IsAlmostSameDir(Vector3 dir1, Vector3 dir2)
    {
        if (dir1.z != 0
            || dir2.z != 0)
        {
            dir1.z = dir2.z = 0;
        }
        if (Mathf.Abs(Vector3.Angle(dir1, dir2)) < 5f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The angle a isn't wrapped, so it must be in DirToAngle's range: 270 won't match a direction
    /// whose angle is -90.
    /// </summary>
    public static bool IsSameDir(Vector3 dir,float a)
    {
        float a2=DirToAngle(dir);
        if (Mathf.Abs(a - a2) < 0.001f)
        {
            return true;
        }
        return false;
    }

    public static Vector3 Up(Transform t)
    {
        return t.up;
    }
    public static float UpAngle(Transform t)
    {
        // TransformVector includes the transform's scale, but the angle depends only on the
        // direction of the resulting up vector.
        return DirToAngle(t.transform.TransformVector(Vector3.up));
    }
    public static float CalAngle(Vector3 dir,float a)
    {
        float a2 = DirToAngle(dir);
        // DeltaAngle wraps the difference, so 350 and 10 give 20 rather than 340. The result is
        // always between 0 and 180.
        return Mathf.Abs(Mathf.DeltaAngle(a2, a));
    }
    public static float CalAngle(Vector3 dir1,Vector3 dir2)
    {
        if (dir1.z != 0
            || dir2.z != 0)
        {
            dir1.z = dir2.z = 0;
        }
        return Mathf.Abs(Vector3.Angle(dir1, dir2));
    }
    public static float CalAngle2(Vector3 dir1, Vector3 dir2)
    {
        if (dir1.z != 0
            || dir2.z != 0)
        {
            dir1.z = dir2.z = 0;
        }
        float angle = Vector3.Angle(dir1, dir2);
        return Mathf.Repeat(angle, 360);
    }
    /// <summary>
    /// Returns true when dir2 lies clockwise of dir1, the right-hand side when facing dir1. For
    /// example, dir1 +Y (0) and dir2 +X (270 after Repeat) give a DeltaAngle of -90, so the result
    /// is true.
    /// </summary>
    public static bool AtLeftOrRight(Vector3 dir1, Vector3 dir2)
    {
        float a1 = Mathf.Repeat(DirToAngle(dir1), 360);
        float a2 = Mathf.Repeat(DirToAngle(dir2), 360);
        if (Mathf.DeltaAngle(a1,a2)<0)
        {
            return true;
        }
        return false;
    }
    public static bool RotateToDir(Vector3 dstDir, ref float angle, float rotateSpeed)
    {
        float a = DirToAngle(dstDir);
        // Turns by at most rotateSpeed times deltaTime degrees along the shorter way, so a speed
        // of 90 at 0.02 seconds per frame gives 1.8 degrees per call. Callers keep calling it
        // until it returns true.
        angle = Mathf.MoveTowardsAngle(angle, a, rotateSpeed * Time.deltaTime);
        if (Mathf.Abs(Mathf.DeltaAngle(angle, a)) < 0.001f)
        {
            return true;
        }
        return false;
    }
    public static bool RotateToDir(Vector3 dstDir,Transform t,float rotateSpeed)
    {
        float a = DirToAngle(dstDir);
        // Overwriting eulerAngles resets X and Y rotation to 0. Unity reports eulerAngles.z
        // between 0 and 360, and DeltaAngle absorbs the difference from DirToAngle's range.
        t.eulerAngles = new Vector3(0,0,Mathf.MoveTowardsAngle(t.eulerAngles.z,a,rotateSpeed*Time.deltaTime));
        if (Mathf.Abs(Mathf.DeltaAngle(t.eulerAngles.z, a)) < 0.001f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same step as the overload above, but it takes the target angle directly instead of a
    /// direction.
    /// </summary>
    public static bool RotateToDir(float dstAngle, Transform t, float rotateSpeed)
    {
        float a =dstAngle;
        float b=t.eulerAngles.z;
        b = Mathf.MoveTowardsAngle(b, a, rotateSpeed * Time.deltaTime);
        t.eulerAngles = new Vector3(0, 0, b);
        if (Mathf.Abs(Mathf.DeltaAngle(b, a)) < 0.001f)
        {
            return true;
        }
        return false;
    }
    public static bool RotateToDir2(Vector3 dstDir, Transform t, float rotateSpeed, out bool leftOrRight)
    {
        float a = DirToAngle(dstDir);
        float a2;
        a2 = Mathf.Repeat(t.eulerAngles.z, 360);

        float a3 = Mathf.MoveTowardsAngle(a2, a, rotateSpeed * Time.deltaTime);
        // Measured before the step: leftOrRight is true when the shorter turn is counterclockwise,
        // that is, to the left.
        leftOrRight = Mathf.DeltaAngle(a2, a)>0;
        t.eulerAngles = new Vector3(0, 0, a3);
        if (Mathf.Abs(Mathf.DeltaAngle(a3, a)) < 0.001f)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Aims ahead of a moving target so that a bullet at bulletSpeed meets it. Let x be how far the
    /// target travels along faceDir. The law of cosines gives (bulletSpeed/moveSpeed · x)² = ab² +
    /// x² − 2·ab·x·cosθ, which is rearranged here into a·x² + b·x + c = 0. A stationary target, or
    /// a negative discriminant, leaves the aim at the target's current position.
    /// </summary>
    public static Vector3 ShootPointHit(Unit gun, Unit target, float bulletSpeed)
    {
        Vector3 shootPoint = target.transform.position;
        if (!target.mainFrame.inMoving)
        {
            return shootPoint;
        }
        Vector3 dirP_A = gun.transform.position - target.transform.position;
        // Z is zeroed so that the distance and the angle are measured in the XY plane.
        dirP_A.z = 0;
        Vector3 dirV_B = target.faceDir;
        float angle = Vector3.Angle(dirP_A, dirV_B);
        float ab = dirP_A.magnitude;
        float bc = target.engine.moveSpeed;
        float a = 1 - Mathf.Pow(bulletSpeed/bc,2);
        float b = -(2 * ab * Mathf.Cos(angle * Mathf.Deg2Rad));
        float c = ab * ab ;
        //b^2 - 4ac
        //-b+-sqrt(b^2-4ac)/2a
        var t = b*b -4*a*c;
        if(t>=0)
        {
            // Example: ab = 10 and θ = 90 give b = 0; with moveSpeed 1 and bulletSpeed 2, a = -3,
            // so x = -√1200 / -6 ≈ 5.77. The bullet then travels √(100 + 33.3) ≈ 11.55, which is
            // twice as far. The point lands x units ahead only when faceDir has unit length.
            var t2 = (-b-Mathf.Sqrt(t))/(2*a);
            shootPoint = target.transform.position + dirV_B * t2;
        }
        

        return shootPoint;
    }
}
