/*
 * Keeps the star results of every mission for the normal, hard and crazy difficulties, parsed from
 * nine server strings of one character per mission. For each difficulty an int array holds -1 for
 * a mission that is not open, 0 for one that is open but not passed, and a star count otherwise.
 * FillDataFromRsp parses the strings, Check opens the mission after each passed one, and
 * AS_SetStar raises a star count and writes the old and new strings of the affected segment into
 * the request. The remaining methods answer progress queries from these arrays.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using WelveNo;

public class DataMissionPass
{
    private bool init = false;
    public const string dataTarget = "missionPass";

    /// <summary>
    /// Indexes 0 to 360 come from three segments: 0 to 120, 121 to 240 and 241 to 360.
    /// </summary>
    private int[] normal = new int[361];
    private int[] hard = new int[361];
    private int[] crazy = new int[361];

    /// <summary>
    /// Holds the raw segment strings under keys such as "hard2", so AS_SetStar can send the old
    /// value beside the new one.
    /// </summary>
    private Dictionary<string, string> dataFields = new Dictionary<string, string>();

    public DataMissionPass() 
    {
    }

    /// <summary>
    /// Every entry is reset to -1 before parsing. Any missing field or character that is neither
    /// '#' nor a digit throws, which is logged, and init stays false.
    /// </summary>
    public void FillDataFromRsp(CibaRequest require)
    {
        try
        {
            if (!require.dataRsp.HasField(dataTarget)) return;
            dataFields.Clear();
            for (int i = 0; i < normal.Length; i++)
            {
                normal[i] = -1;
            }
            for (int i = 0; i < hard.Length; i++)
            {
                hard[i] = -1;
            }
            for (int i = 0; i < crazy.Length; i++)
            {
                crazy[i] = -1;
            }
       
            dataFields.Add("normal1", require.dataRsp[dataTarget]["normal1"].str);
            dataFields.Add("normal2", require.dataRsp[dataTarget]["normal2"].str);
            dataFields.Add("normal3", require.dataRsp[dataTarget]["normal3"].str);
            dataFields.Add("hard1", require.dataRsp[dataTarget]["hard1"].str);
            dataFields.Add("hard2", require.dataRsp[dataTarget]["hard2"].str);
            dataFields.Add("hard3", require.dataRsp[dataTarget]["hard3"].str);
            dataFields.Add("crazy1", require.dataRsp[dataTarget]["crazy1"].str);
            dataFields.Add("crazy2", require.dataRsp[dataTarget]["crazy2"].str);
            dataFields.Add("crazy3", require.dataRsp[dataTarget]["crazy3"].str);
                     
            // Each character becomes one entry: '#' gives -1 and a digit gives its value.
            string normalStr = _UnionNormal();
            for (int i = 0; i < normal.Length; i++)
            {
                string n = normalStr.Substring(i, 1);
                if (string.Equals(n, "#"))
                {
                    normal[i] = -1;
                }
                else
                {
                    normal[i] = Int32.Parse(n);
                }
            }

            string hardStr = _UnionHard();
            for (int i = 0; i < hard.Length; i++)
            {
                string h = hardStr.Substring(i, 1);
                if (string.Equals(h, "#"))
                {
                    hard[i] = -1;
                }
                else
                {
                    hard[i] = Int32.Parse(h);
                }
            }

            string crazyStr = _UnionCrazy();
            for (int i = 0; i < crazy.Length; i++)
            {
                string c = crazyStr.Substring(i, 1);
                if (string.Equals(c, "#"))
                {
                    crazy[i] = -1;
                }
                else
                {
                    crazy[i]= Int32.Parse(c);
                }
            }

            init = true;
        }
        catch (System.Exception ex)
        {
            GameClient.SetRspDataParseError("DataMissionPass.FillDataFromRsp", require, ex.Message, ex.StackTrace);
        }
    }

    /// <summary>
    /// Opens the next mission (sets it to 0) after every mission with at least one star, up to
    /// misssionLength. The loop runs forward and 0 is not above 0, so opening does not cascade.
    /// Normal mission 1 is always open.
    /// </summary>
    public void Check()
    {
        for (int i = 0; i < normal.Length; i++)
        {
            if (normal[i]> 0 && i+ 1< VSMissionDefine.misssionLength && normal[i + 1] < 0)
                normal[i + 1] = 0;
        }
        if(normal[1] < 0)
        {
            normal[1] = 0;
        }
       
        for (int i = 0; i < hard.Length; i++)
        {
            if (hard[i] >0 && i + 1 < VSMissionDefine.misssionLength && hard[i + 1] < 0)
                hard[i + 1] = 0;
        }
        for (int i = 0; i < crazy.Length; i++)
        {
            if (crazy[i] > 0 && i + 1 < VSMissionDefine.misssionLength && crazy[i + 1] < 0)
                crazy[i + 1] = 0;
        }
    }

    /// <summary>
    /// Id 0 is refused, and -1 for difficulty means the difficulty currently shown. Nothing changes
    /// unless the new count beats the stored one, yet true is returned either way.
    /// </summary>
    public bool AS_SetStar(int id, int diffcult, int starNew, JSONObject data)
    {
        if (id == 0) return false;
        if (diffcult == -1) diffcult = (int)(VSSetting.diffcultShown);
        int[] list = _GetStars(diffcult);
        string diffcultName = string.Empty;
        if (starNew > list[id])
        {
            _GetDiffcultAndStr(diffcult, id, out diffcultName);
            JSONObject section = new JSONObject(JSONObject.Type.OBJECT);
            data.AddField("missionPassStar", section);
            section.AddField("diffcult", diffcultName);
            // For hard mission 130, the segment is "hard2"; its old string is written before the
            // array is updated and rebuilt.
            section.AddField("old", dataFields[diffcultName]);
            list[id] = starNew;
            // Check runs before the segment string is rebuilt, so a mission opened by this pass is
            // written as 0 instead of '#'.
            Check();
            dataFields[diffcultName] = _StarToString(list, id);
            section.AddField("value", dataFields[diffcultName]);
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the segment holding levelId: 121 characters for the first segment and 120 for the
    /// others, matching the widths that the _Union methods read. A levelId above 360 yields an
    /// empty string.
    /// </summary>
    private string _StarToString(int[] stars, int levelId)
    {
        string starNew = string.Empty;
        if (levelId <= 120)
        {
            for (int i = 0; i <= 120; i++)
            {
                if (stars[i] < 0)
                {
                    starNew += "#";
                }
                else
                {
                    // Only the first digit is kept, so a value of 10 would be written as "1".
                    starNew += stars[i].ToString().Substring(0, 1);
                }
            }
        }
        else if (levelId <= 240)
        {
            for (int i = 121; i <= 240; i++)
            {
                if (stars[i] < 0)
                {
                    starNew += "#";
                }
                else
                {
                    starNew += stars[i].ToString().Substring(0, 1);
                }
            }
        }
        else if (levelId <= 360)
        {
            for (int i = 241; i <= 360; i++)
            {
                if (stars[i] < 0)
                {
                    starNew += "#";
                }
                else
                {
                    starNew += stars[i].ToString().Substring(0, 1);
                }
            }
        }
        return starNew;
    }

    /// <summary>
    /// 2 is crazy, 1 is hard, and any other value falls back to normal.
    /// </summary>
    private int[] _GetStars(int diffcult)
    {
        if(diffcult == 2)
        {
            return crazy;
        }
        else if (diffcult == 1)
        {
            return hard;
        }
        else//Normal
        {
            return normal;
        }
    }

    /// <summary>
    /// PadLeft fills a short segment with '#' on the left, so a one-character "3" lands at index
    /// 120; Substring cuts a long one to its width.
    /// </summary>
    private string _UnionNormal()
    {
        string normal_1 = dataFields["normal1"].PadLeft(121, '#').Substring(0, 121);
        string normal_2  = dataFields["normal2"].PadLeft(120, '#').Substring(0, 120);
        string normal_3 = dataFields["normal3"].PadLeft(120, '#').Substring(0, 120);
        return normal_1 + normal_2 + normal_3;
    }

    private string _UnionHard()
    {
        string hard1 = dataFields["hard1"].PadLeft(121, '#').Substring(0, 121);
        string hard2 = dataFields["hard2"].PadLeft(120, '#').Substring(0, 120);
        string hard3 = dataFields["hard3"].PadLeft(120, '#').Substring(0, 120);
        return hard1 + hard2 + hard3;
    }

    private string _UnionCrazy()
    {
        string crazy1 = dataFields["crazy1"].PadLeft(121, '#').Substring(0, 121);
        string crazy2 = dataFields["crazy2"].PadLeft(120, '#').Substring(0, 120);
        string crazy3 = dataFields["crazy3"].PadLeft(120, '#').Substring(0, 120);
        return crazy1 + crazy2 + crazy3;
    }

    /// <summary>
    /// 0 maps to "normal", 1 to "hard" and any other value to "crazy". The suffix 1, 2 or 3 comes
    /// from the same ranges as the segments.
    /// </summary>
    private void _GetDiffcultAndStr(int diffcult, int levelId, out string diffcultName)
    {
        diffcultName = string.Empty;
        if (diffcult == 0) diffcultName = "normal";
        else if (diffcult == 1) diffcultName = "hard";
        else diffcultName = "crazy";

        if (levelId <= 120) //1~120
        {
            diffcultName = diffcultName + "1";
        }
        else if (levelId > 120 && levelId <= 240) //121~240
        {
            diffcultName = diffcultName + "2";
        }
        else if (levelId > 240) //241~360
        {
            diffcultName = diffcultName + "3";
        }
    }
    
    /// <summary>
    /// Passed means at least one star; an out-of-range id is false.
    /// </summary>
    public bool IsPass(int id, int diffcult = -1)
    {
        if (diffcult == -1) diffcult = (int)(VSSetting.diffcultShown);
        int[] list = _GetStars(diffcult);
        if (id < 0 || id > list.Length - 1) return false;
        return list[id] >= 1;
    }

    /// <summary>
    /// Open means any value other than -1, including 0 for unplayed.
    /// </summary>
    public bool IsOpen(int id, int diffcult = -1)
    {
        if (diffcult == -1) diffcult = (int)(VSSetting.diffcultShown);
        int[] list = _GetStars(diffcult);
        if (id < 0 || id > list.Length - 1) return false;
        return list[id] >= 0;
    }

    public int GetStarCount(int id, int diffcult = -1)
    {
        if (id == 0) return 0;
        if (diffcult == -1) diffcult = (int)(VSSetting.diffcultShown);
        int[] list = _GetStars(diffcult);
        return list[id];
    }

    public bool IsEndlessModeOpen()
    {
        return IsPass((int)ConfigMisc._.EndlessModeOpenCondition, 0);
    }

    public bool IsPirateModeOpen()
    {
        return IsPass((int)ConfigMisc._.PirateModeOpenCondition, 0);
    }

    /// <summary>
    /// Checks every third mission (3, 6, 9 and so on) through normal, then hard, then crazy, and
    /// returns the first with one or two stars. The first unplayed or unopened checkpoint ends the
    /// search with false. The out values are reset before each difficulty, so on false they hold
    /// the difficulty where the search stopped and mission 1.
    /// </summary>
    public bool GetFirstNo3Star(out int diffcult, out int missionId)
    {
        diffcult = 0;
        missionId = 1;

        int[] guanqiZhaolei = normal;
        for (int i = 3; i < VSMissionDefine.misssionLength; i = i + 3)
        {
            if (guanqiZhaolei[i] < 3 && guanqiZhaolei[i] > 0)
            {
                missionId = i;
                return true;
            }
            else if (guanqiZhaolei[i] <= 0)
            {
                return false;
            }
        }

        diffcult = 1;
        missionId = 1;
        guanqiZhaolei = hard;
        for (int i = 3; i < VSMissionDefine.misssionLength; i = i + 3)
        {
            if (guanqiZhaolei[i] < 3 && guanqiZhaolei[i] > 0)
            {
                missionId = i;
                return true;
            }
            else if (guanqiZhaolei[i] <= 0)
            {
                return false;
            }
        }

        diffcult = 2;
        missionId = 1;
        guanqiZhaolei = crazy;
        for (int i = 3; i < VSMissionDefine.misssionLength; i = i + 3)
        {
            if (guanqiZhaolei[i] < 3 && guanqiZhaolei[i] > 0)
            {
                missionId = i;
                return true;
            }
            else if (guanqiZhaolei[i] <= 0)
            {
                return false;
            }
        }     
        return false;
    }

    /// <summary>
    /// Puts the three difficulties end to end, dropping index 0, so position p is mission p+1
    /// within difficulty p / misssionCount.
    /// </summary>
    public bool GetMaxPass(out int diffcult, out int missionId, out int diffcultRandom, out int missionIdRandom, int range = 0)
    {
        int[] guanqiZhaolei = new int[VSMissionDefine.misssionCount * 3];
        Array.Copy(normal, 1, guanqiZhaolei, 0, VSMissionDefine.misssionCount);
        Array.Copy(hard, 1, guanqiZhaolei, VSMissionDefine.misssionCount, VSMissionDefine.misssionCount);
        Array.Copy(crazy, 1, guanqiZhaolei, VSMissionDefine.misssionCount * 2, VSMissionDefine.misssionCount);

        int maxIndex = 0;
        // Scans positions 3, 6, 9 and so on for the first one with no stars; if every scanned
        // position has stars, maxIndex stays 0 and false is returned.
        for (int i = 3; i < guanqiZhaolei.Length; i = i + 3)
        {
            if (guanqiZhaolei[i] <= 0)
            {
                maxIndex = i;
                break;
            }
        }

        if (maxIndex == 0)
        {
            diffcult = 0;
            missionId = 0;
            diffcultRandom = 0;
            missionIdRandom = 0;
            return false;
        }
        // The position just before the first unpassed checkpoint. If that checkpoint is position 9
        // (normal mission 10), maxVal is 8, which is normal mission 9.
        int maxVal = maxIndex - 1;

        int rangeVal = maxVal - range;
        if (rangeVal < 1)
        {
            rangeVal = 1;
        }
        // The low end is maxVal - range, raised to 1 if lower; with maxVal 8 and range 5 it is 3.
        // CibaRandom.Range gets maxVal + 1 as its upper bound.
        int randomVal = CibaRandom.Range(rangeVal, maxVal + 1);
        // Maps the random position back to a difficulty and a one-based mission, e.g. position
        // 2·misssionCount + 4 becomes crazy mission 5.
        if (randomVal >= VSMissionDefine.misssionCount * 2)
        {
            diffcultRandom = 2;
            missionIdRandom = randomVal - VSMissionDefine.misssionCount * 2 + 1;
        }
        else if (randomVal >= VSMissionDefine.misssionCount)
        {
            diffcultRandom = 1;
            missionIdRandom = randomVal - VSMissionDefine.misssionCount + 1;

        }
        else
        {
            diffcultRandom = 0;
            missionIdRandom = randomVal + 1;
        }


        // The same mapping applied to maxVal itself gives the non-random result.
        randomVal = maxVal;
        if (randomVal >= VSMissionDefine.misssionCount * 2)
        {
            diffcult = 2;
            missionId = randomVal - VSMissionDefine.misssionCount * 2 + 1;
        }
        else if (randomVal >= VSMissionDefine.misssionCount)
        {
            diffcult = 1;
            missionId = randomVal - VSMissionDefine.misssionCount + 1;
        }
        else
        {
            diffcult = 0;
            missionId = randomVal + 1;
        }

        return true;
    }

    /// <summary>
    /// Moves to the next id only while it stays below misssionLength; otherwise missionId is left
    /// as it was.
    /// </summary>
    public bool GetNextMission(ref int missionId)
    {
        int val = missionId;
        val++;
        if (val >= VSMissionDefine.misssionLength)
        {
            return false;
        }
        else
        {
            missionId = val;
            return true;
        }
    }

    /// <summary>
    /// Finds the last checkpoint in an unbroken run of passed checkpoints (every third mission) in
    /// the shown difficulty; every 60 missions form one chapter.
    /// </summary>
    public int GetChapter()
    {
        int missionId = 0;
        for (int i = 3; i < VSMissionDefine.misssionLength; i += 3)
        {
            if (IsPass(i))
            {
                missionId = i;
            }
            else
            {
                break;
            }
        }
        // Mission 0 or 60 gives chapter 1 and mission 63 gives chapter 2, because C# integer
        // division truncates -1/60 to 0.
        return (missionId - 1) / 60 + 1;
    }
}
