/*
 * Holds quest definitions read from XML and turns game events into progress amounts for them. Each
 * Check method compares an event against the quest's type and target fields and returns the amount
 * to add, or 0 when the event does not count. GetDesc builds the localized display line from the
 * same fields. InfoDailyQuest adds an id and a sort key. InfoDailyQuestList loads the daily quests
 * and progress rewards into one static instance that every static accessor reads, so its Init must
 * succeed before the others are called.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;

using System.Collections.Generic;
/// <summary>
/// A single quest condition shared by daily, major and random-template quests; the quest field
/// selects which Check methods and which GetDesc branch apply.
/// </summary>
[XmlTypeAttribute("Quest")]
public class InfoQuest
{
    [XmlAttributeAttribute]
    public QuestType quest;
    /// <summary>
    /// missionId, count and paramInt keep their values inside CibaTPInt wrappers and are exposed
    /// through properties, so the XML serializer still reads them as plain int attributes.
    /// </summary>
    private CibaTPInt _missionId = new CibaTPInt(0, "InfoQuest.missionId");
    [XmlAttributeAttribute]
    public int missionId { get { return _missionId.value; } set { _missionId.value = value; } }
	[XmlAttributeAttribute]
	public int diffcult = 0;
	[XmlElementAttribute("Loot")]
	public InfoReward loot;
    [XmlAttributeAttribute]
    public string target = string.Empty;
    /// <summary>
    /// Defaults to 1; GetDesc prints it as the quest's amount, and _GetLootDesc as the loot
    /// quantity.
    /// </summary>
    private CibaTPInt _count = new CibaTPInt(1, "InfoQuest.count");
    [XmlAttributeAttribute]
    public int count { get { return _count.value; } set { _count.value = value; } }
    /// <summary>
    /// Extra integer parameter; PlayerBaseLevel quests use it as the base level in GetDesc and in
    /// InfoMajorQuestList.GetBaseLevel.
    /// </summary>
    private CibaTPInt _paramInt = new CibaTPInt(0, "InfoQuest.paramInt");
    [XmlAttributeAttribute]
    public int paramInt { get { return _paramInt.value; } set { _paramInt.value = value; } }
	[XmlElementAttribute("Reward")]
	public List<InfoReward> rewards;
	public InfoQuest()
    {
    }

    /// <summary>
    /// Runs TP_Check on the three wrapped ints and, unless includeRewards is false, on every
    /// reward. A null rewards list is skipped, and the loot reward is not included.
    /// </summary>
    public void TP_Check(bool includeRewards = true)
    {
        _count.TP_Check();
        _missionId.TP_Check();
        _paramInt.TP_Check();
        if (includeRewards && rewards != null)
        {
            rewards.ForEach(r => r.TP_Check());
        }
    }

    /// <summary>
    /// Reads saved mission progress rather than an event. A Mission quest gives 1 if its mission is
    /// passed at this difficulty. A Mission3Star quest gives 1 if its mission has at least 3 stars.
    /// Any other quest type gives 0.
    /// </summary>
    public int MissionPassCheck()
    {
        if (quest == QuestType.Mission)
        {
            return VSWorldData.missionPass.IsPass(missionId, diffcult) ? 1 : 0;
        }
        else if (quest == QuestType.Mission3Star)
        {
            return VSWorldData.missionPass.GetStarCount(missionId, diffcult) >= 3 ? 1 : 0;
        }
		return 0;
	}
    /// <summary>
    /// This and the event checks below pass the caller's count through only when the quest type
    /// matches and, where one is used, the target matches exactly. Otherwise they return 0, so
    /// callers can sum results across all quests.
    /// </summary>
    public int ShopPurchaseCheck(string shopName, int count)
    {
        if (quest == QuestType.ShopPurchase && target == shopName)
        {
            return count;
        }
        return 0;
    }
    public int AccountUseCheck(string name, int count)
    {
        if (quest == QuestType.AccountUse && target == name)
        {
            return count;
        }
        return 0;
    }
    /// <summary>
    /// FuelUse has no target, so every fuel use counts.
    /// </summary>
    public int FuelUseCheck(int count)
    {
        if (quest == QuestType.FuelUse)
        {
            return count;
        }
        return 0;
    }
    public int PlayerItemUseCheck(string name, int count)
    {
        if (quest == QuestType.PlayerItemUse && target == name)
        {
            return count;
        }
        return 0;
    }
    public int PlayerItemGetCheck(string name, int count)
    {
        if (quest == QuestType.PlayerItemGet && target == name)
        {
            return count;
        }
        return 0;
    }
    /// <summary>
    /// An empty target counts any driver; a non-empty one counts only that exact name. For example,
    /// target "" with name "X" and count 2 returns 2, while target "Y" with name "X" returns 0.
    /// </summary>
    public int DriverCreateCheck(string name, int count)
    {
        if (quest == QuestType.DriverCreate)
        {
            if ((target != string.Empty) && (target == name))
            {
                return count;
            }
            if (target == string.Empty)
            {
                return count;
            }
        }
        return 0;
    }
    
	/// <summary>
	/// Turns one battle result into progress for this quest. The diffcult and missionId parameters
	/// shadow the fields, hence this. on the fields. Mission returns 1 whatever winCount is, while
	/// the win types return winCount. The loot types expect loot and loots to be non-null.
	/// </summary>
	public int GameWinCheck(VSGameMode gameMode, int diffcult, int missionId, int star, int winCount, List<IReward> loots)
	{
		if(quest == QuestType.Mission)
		{
			if(gameMode == VSGameMode.Mission && this.diffcult == diffcult && this.missionId == missionId)
			{
				return 1;
			}
		}
		else if(quest == QuestType.Mission3Star)
		{
			if (gameMode == VSGameMode.Mission 
                && star >= 3
                && this.diffcult == diffcult && this.missionId == missionId)
			{
                return winCount;
            }
        }
        else if (quest == QuestType.AnyBattleLoot)
        {
            // Sums the amounts of every drop of the same class, where an empty loot.name matches
            // any name and a negative loot.quality matches any quality. For example, loot Part
            // with an empty name and quality 2, against drops Part q2 x3, Part q1 x5 and Part q2
            // x1, gives 4.
            int count = 0;
            for (int i = 0; i < loots.Count; i++)
            {
                if (loots[i].clazz == this.loot.clazz)
                {
                    if (this.loot.name == string.Empty || this.loot.name == loots[i].name)
                    {
                        if (this.loot.quality < 0 || this.loot.quality == loots[i].quality)
                        {
                            count += loots[i].amount;
                        }
                    }
                }
            }
            return count;
        }
        else if (quest == QuestType.MissionBattleLoot)
        {
            // Only mission battles at this quest's difficulty count. A missionId of 0 or below
            // accepts any mission; a positive one accepts only that mission.
            if (gameMode != VSGameMode.Mission)
            {
                return 0;
            }
            if (this.diffcult != diffcult)
            {
                return 0;
            }
            if (this.missionId > 0 && this.missionId != missionId)
            {
                return 0;
            }

            int count = 0;
            for (int i = 0; i < loots.Count; i++)
            {
                if (loots[i].clazz == this.loot.clazz)
                {
                    if (this.loot.name == string.Empty || this.loot.name == loots[i].name)
                    {
                        if (this.loot.quality < 0 || this.loot.quality == loots[i].quality)
                        {
                            count += loots[i].amount;
                        }
                    }
                }
            }
            return count;
        }
        else if (quest == QuestType.AnyBattleWin)
        {
            // Counts wins from every game mode, with no difficulty or mission filter.
            return winCount;
        }
        else if (quest == QuestType.MissionBattleWin)
        {
            if (gameMode == VSGameMode.Mission
                && this.diffcult == diffcult && this.missionId == missionId)
            {
                return winCount;
            }
        }
        else if (quest == QuestType.AnyMissionBattleWin)
        {
            // Any mission at the matching difficulty counts, unlike MissionBattleWin, which also
            // pins the mission id.
            if (gameMode == VSGameMode.Mission
                && this.diffcult == diffcult)
            {
                return winCount;
            }
        }
        else if (quest == QuestType.PirateBattleWin)
        {
            // Pirate wins count at every difficulty; Endless below also requires the difficulty to
            // match.
            if (gameMode == VSGameMode.Pirate)
            {
                return winCount;
            }
        }
        else if (quest == QuestType.EndlessBattleWin)
        {
            if (gameMode == VSGameMode.Endless
                && this.diffcult == diffcult)
            {
                return winCount;
            }
        }
        return 0;
	}


    // UI
    string _GetLootDesc()
    {
        // Only part loot gets a description. The format fills {0} with the hex of
        // Common.qualityColors indexed by loot.quality, {1} with the localized quality name, {2}
        // with the localized "Part" and {3} with count. Other classes yield the literal
        // "ERROR_ERROR".
        if (loot.clazz == RewardClazz.Part)
        {
            var all = "<color=#{0}>{1}</color>{2}x{3}";
            var who = string.Format(all, CibaColor.ColorToHexStr(Common.qualityColors[loot.quality]), CibaLocalization.Get("Quality", "i" + loot.quality), CibaLocalization.Get("Default", "Part"), count);
            return who;
        }
        return "ERROR_ERROR";
    }

    /// <summary>
    /// Picks a localization key for each quest type and fills it with the quest's numbers and
    /// names; types with no branch return an empty string.
    /// </summary>
    public string GetDesc(string questCategory)
    {
        // An empty category uses the plain "QuestType" table, otherwise a suffixed one; for
        // example, "Daily" reads from "QuestType_Daily".
        var category = questCategory == string.Empty ? "QuestType" : "QuestType_" + questCategory;

        if (quest == QuestType.Mission)
        {
            var mission = VSUtils.GetMissionIdDesc(diffcult, missionId, true);
            return CibaLocalization.FormatSceneType(category, "MissionFirstPass", mission);
        }
        else if (quest == QuestType.Mission3Star)
        {
            int descMissionId = missionId;
            // Mission ids divisible by 3, such as 3 or 6, go through VSUtils.GetFinalMission
            // before being described; 4 is described as is.
            if (descMissionId % 3 == 0)
            {
                descMissionId = VSUtils.GetFinalMission(descMissionId);
            }

            var mission = VSUtils.GetMissionIdDesc(diffcult, descMissionId, true);
            return CibaLocalization.FormatSceneType(category, "Mission3Star", mission);
        }
        else if (quest == QuestType.PlayerBaseLevel)
        {
            return CibaLocalization.FormatSceneType(category, "PlayerBaseLevel", paramInt);
        }
        else if (quest == QuestType.AnyBattleLoot)
        {
            return CibaLocalization.FormatSceneType(category, "AnyBattleLoot", _GetLootDesc());
        }
        else if (quest == QuestType.MissionBattleLoot)
        {
            return CibaLocalization.FormatSceneType(category, "MissionBattleLoot", _GetLootDesc(), VSUtils.GetMissionIdDesc(diffcult, missionId, false));
        }
        else if (quest == QuestType.AnyBattleWin)
        {
            return CibaLocalization.FormatSceneType(category, "AnyBattleWin", count);
        }
        else if (quest == QuestType.MissionBattleWin)
        {
            return CibaLocalization.FormatSceneType(category, "MissionBattleWin", count, VSUtils.GetMissionIdDesc(diffcult, missionId, false));
        }
        else if (quest == QuestType.AnyMissionBattleWin)
        {
            // A difficulty of 0 or below adds no difficulty text.
            string difficultStr = diffcult > 0 ? CibaLocalization.Get("Diffcult", "i" + diffcult) : string.Empty;
            return CibaLocalization.FormatSceneType(category, "AnyMissionBattleWin", count, difficultStr);
        }
        else if (quest == QuestType.PirateBattleWin)
        {
            return CibaLocalization.FormatSceneType(category, "PirateBattleWin", count);
        }
        else if (quest == QuestType.EndlessBattleWin)
        {
            return CibaLocalization.FormatSceneType(category, "EndlessBattleWin", count);
        }
        else if (quest == QuestType.PlayerItemUse || quest == QuestType.PlayerItemGet)
        {
            // A target selects a target-specific key; for example, PlayerItemUse with target
            // "FuelBox" reads "PlayerItemUse_FuelBox", while an empty target uses "PlayerItemUse".
            // The target's localized name is passed either way.
            string key = target != string.Empty ? quest + "_" + target : quest.ToString();
            string usable = CibaLocalization.Get("PlayerItem", target);

            return CibaLocalization.FormatSceneType(category, key, count, usable);
        }
        else if (quest == QuestType.ShopPurchase)
        {
            string key = target != string.Empty ? quest + "_" + target : quest.ToString();
            string shopName = CibaLocalization.Get(LocalizationType.Config, "ShopContent", target);
            return CibaLocalization.FormatSceneType(category, key, count, shopName);
        }
        else if (quest == QuestType.AccountUse)
        {
            string key = target != string.Empty ? quest + "_" + target : quest.ToString();
            string accountName = CibaLocalization.Get("Account", target);
            return CibaLocalization.FormatSceneType(category, key, count, accountName);
        }
        else if (quest == QuestType.FuelUse)
        {
            string fuelText = CibaLocalization.Get("Default", "Fuel");
            return CibaLocalization.FormatSceneType(category, quest.ToString(), count, fuelText);
        }
        else if (quest == QuestType.DriverCreate)
        {
            // Without a target, the generic text takes only count. With one, the "_Target" key
            // also gets the unit name from InfoGenericUnitResearch.
            if (target == string.Empty)
            {
                return CibaLocalization.FormatSceneType(category, quest.ToString(), count);
            }
            else
            {
                string unitName = InfoGenericUnitResearch.GetNameText(target);
                return CibaLocalization.FormatSceneType(category, quest.ToString() + "_Target", count, unitName);
            }
        }
        
        return string.Empty;
    }
}



/// <summary>
/// Daily quest entry; adds the id matched by InfoDailyQuestList.Get and a sort value.
/// </summary>
[XmlTypeAttribute("DailyQuest")]
public class InfoDailyQuest : InfoQuest
{
    [XmlAttributeAttribute]
    public int id;
	[XmlAttributeAttribute]
	public float sort;
	public InfoDailyQuest()
    {
    }

}


/// <summary>
/// A reward tied to daily progress; count defaults to 1.
/// </summary>
[XmlTypeAttribute("ProgressReward")]
public class InfoDailyProgressReward
{
    [XmlAttributeAttribute]
    public int id;
	[XmlElementAttribute("Reward")]
	public InfoReward reward;
	[XmlAttributeAttribute]
    public int count = 1;

    public InfoDailyProgressReward()
    {
    }
}


/// <summary>
/// Root of the daily quest XML; the one loaded instance is kept in _daily.
/// </summary>
[XmlRootAttribute("DailyQuestList")]
public class InfoDailyQuestList
{
	[XmlArrayAttribute("QuestList")]
    public List<InfoDailyQuest> list;
    [XmlArrayAttribute("ProgressRewardList")]
    public List<InfoDailyProgressReward> progressRewardList;

    static InfoDailyQuestList _daily;
    
    
    public InfoDailyQuestList()
    {

    }


    /// <summary>
    /// Loads the file into _daily. A load exception, or a missing or empty quest list or progress
    /// reward list, logs an error and returns false.
    /// </summary>
    public static bool Init()
	{
		try
		{
			_daily = CibaResourceManager.instance.LoadXmlData<InfoDailyQuestList>("Data/Define", "DailyQuest");
		}
		catch (Exception e)
		{
			CibaLog.Error("InfoDailyQuestList Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_daily == null || _daily.list == null || _daily.list.Count == 0 || _daily.progressRewardList == null || _daily.progressRewardList.Count == 0)
		{
			CibaLog.Error("InfoDailyQuestList Init fail(null)"); return false;
		}
		return true;
	}


    /// <summary>
    /// Requires a successful Init and a reward element on every progress reward.
    /// </summary>
    public static void TP_Check()
    {
        _daily.list.ForEach(m => m.TP_Check());
        _daily.progressRewardList.ForEach(m => m.reward.TP_Check());
    }

    public static List<InfoDailyQuest> GetQuests()
    {
        return _daily.list;
    }

    public static List<InfoDailyProgressReward> GetProgressRewards()
    {
        return _daily.progressRewardList;
    }

    /// <summary>
    /// An id above the list's last index returns null without searching. Otherwise it returns the
    /// first quest whose id field equals id, or null.
    /// </summary>
    public static InfoDailyQuest Get(int id)
    {
        if (id > _daily.list.Count - 1)
        {
            return null;
        }
        return _daily.list.Find(i => i.id == id);
    }
}
