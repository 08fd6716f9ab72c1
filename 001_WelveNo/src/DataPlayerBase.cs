/*
 * Holds the player's level, experience and talent points in CibaTPInt wrappers. It fills them from
 * the "playerBase" field of a server response and compares the level in later responses. The AS_
 * methods change the local values and record old and new values in a request object. CheckLevelUp
 * works out how many levels the stored exp pays for and hands that to DataAPI. The remaining
 * getters read the requirement for the current level from ConfigCommon for display.
 */
using System;
using UnityEngine;

public class DataPlayerBase : ICibaTPCheckable
{
    public int star;
    public bool init = false;
    public string nickName;
    public string name = "Human_Base";

    public CibaTPInt _exp = new CibaTPInt(0);

    public CibaTPInt _level = new CibaTPInt(0);

    public CibaTPInt _talentTechPoint = new CibaTPInt(0);

    /// <summary>
    /// Stored points plus one per level; 3 stored points at level 10 give 13.
    /// </summary>
    public int totalTalentTechPoint
    {
        get { return talentTechPoint + level; }
    }

    public int talentTechPoint
    {
        get { return _talentTechPoint.value; }
        set { _talentTechPoint.value = value; }
    }

    public int level
    {
        get { return _level.value; }
        set { _level.value = value; }
    }

    public int exp
    {
        get { return _exp.value; }
        set { _exp.value = value; }
    }

    public DataPlayerBase()
    {
        level = 1;
        exp = 0;
        talentTechPoint = 0;
    }

    public void TP_Check()
    {
        _exp.TP_Check();
        _level.TP_Check();
        _talentTechPoint.TP_Check();
    }

    public void FillData(JSONObject data)
    {
        try
        {
            if (data.HasField("playerBase"))
            {
                JSONObject jo = data["playerBase"];
                // level and exp are required; talentTechPoint and nickName fall back to 0 and an
                // empty string when absent.
                level = (int) jo["level"].n;
                exp = (int) jo["exp"].n;
                if (jo.HasField("talentTechPoint"))
                {
                    talentTechPoint = (int) jo["talentTechPoint"].n;
                }
                else
                {
                    talentTechPoint = 0;
                }

                if (jo.HasField("nickName"))
                {
                    nickName = jo["nickName"].str;
                }
                else
                {
                    nickName = string.Empty;
                }

                init = true;
            }
        }
        catch (Exception ex)
        {
            GameClient.SetRspDataParseError("DataPlayerBase.FillData", data, ex.Message, ex.StackTrace);
        }
    }

    public void FillData(WelveNo.CibaRequest require)
    {
        FillData(require.dataRsp);
    }

    /// <summary>
    /// Only the level is compared; a mismatch is reported as a client logic error and the local
    /// values are left as they are.
    /// </summary>
    public void CheckData(WelveNo.CibaRequest require)
    {
        try
        {
            if (require.dataRsp.HasField("playerBase"))
            {
                TP_Check();
                int levelCheck = (int) require.dataRsp["playerBase"]["level"].n;
                if (levelCheck != level)
                {
                    GameClient.SetClientDataLogicError("DataPlayerBase.CheckData: check fail, levelCheck=" + levelCheck +
                                                       "&&level=" + level + "&&rsp=" + require.dataRsp.ToString());
                }
            }
        }
        catch (Exception ex)
        {
            GameClient.SetRspDataParseError("DataPlayerBase.CheckData", require, ex.Message, ex.StackTrace);
        }
    }

    public bool AS_ExpAdd(int expAdd, JSONObject reqData)
    {
        // Non-positive gains and players at PlayerBaseMaxLevel are rejected before anything is
        // written to the request.
        if (expAdd <= 0)
        {
            return false;
        }

        if (level >= ConfigCommon._.PlayerBaseMaxLevel)
        {
            return false;
        }

        JSONObject jo = JSONObject.obj;
        // oldExp is recorded before the gain is applied.
        jo.AddField("oldExp", exp);
        exp += expAdd;
        jo.AddField("expAdd", expAdd);
        reqData.SetField("playerBaseExpAdd", jo);
        return true;
    }

    public bool AS_LevelUp(int levelAdd, int newExp, JSONObject reqData)
    {
        // A levelAdd of 0 or less counts as success and leaves both the player and the request
        // unchanged.
        if (levelAdd <= 0)
        {
            return true;
        }

        JSONObject jo = JSONObject.obj;
        jo.AddField("oldExp", exp);
        jo.AddField("oldLevel", level);
        level += levelAdd;
        // exp is replaced rather than added to, because newExp is what is left after paying for
        // the gained levels.
        exp = newExp;
        jo.AddField("levelAdd", levelAdd);
        jo.AddField("exp", exp);
        reqData.SetField("playerBaseLevelUp", jo);
        return true;
    }

    public bool CheckLevelUp()
    {
        if (WorldData.playerBase.level >= ConfigCommon._.PlayerBaseMaxLevel)
        {
            return false;
        }

        // Spends exp one level's requirement at a time and never goes past PlayerBaseMaxLevel. At
        // level 1 with 250 exp and requirements of 100 and 120, it pays both, leaving 30 exp and a
        // levelUp of 2, unless the next requirement is 30 or less.
        int require = ConfigCommon._.PlayerBaseLevelExpRequire.GetInt(WorldData.playerBase.level);
        int levelUp = 0;

        int exp = this.exp;
        while (exp >= require && levelUp + WorldData.playerBase.level < ConfigCommon._.PlayerBaseMaxLevel)
        {
            exp -= require;
            levelUp++;
            require = ConfigCommon._.PlayerBaseLevelExpRequire.GetInt(levelUp + WorldData.playerBase.level);
        }

        if (levelUp > 0)
        {
            // The remaining exp is passed along with the level count, so the new level starts with
            // it.
            DataAPI.PlayerBase_LevelUp(levelUp, exp);
            return true;
        }

        return false;
    }

    public int GetLevelUpExpRequire()
    {
        return ConfigCommon._.PlayerBaseLevelExpRequire.GetInt(WorldData.playerBase.level);
    }

    public string GetLevelUpExpRequireText()
    {
        int require = ConfigCommon._.PlayerBaseLevelExpRequire.GetInt(WorldData.playerBase.level);
        return new CibaAmount(require).Abbreviate().ToString();
    }

    public float GetExpLevelUpRate()
    {
        int require = ConfigCommon._.PlayerBaseLevelExpRequire.GetInt(WorldData.playerBase.level);
        // Clamped to 1 so the rate never exceeds a full bar when exp is above the requirement.
        return Mathf.Min(1, (float) exp / require);
    }

    public string GetExpLevelUpText()
    {
        int require = ConfigCommon._.PlayerBaseLevelExpRequire.GetInt(WorldData.playerBase.level);
        return new CibaAmount(exp).Abbreviate().ToString() + "/" + new CibaAmount(require).Abbreviate().ToString();
    }
}
