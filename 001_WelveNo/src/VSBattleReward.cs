/*
 * Turns the loot recorded in VSBattle.loot into reward entries, sends them to the server through
 * DataAPI, and keeps a matching list for display. MissionComplete is the entry point. It stores
 * mode, mission, difficulty and stars, then runs GetRewards to roll parts, blueprints, money,
 * bill, token and base experience. It sends a win request when star is above 0 and a fail request
 * otherwise. GetDoubleReward reuses those stored fields and amounts, so MissionComplete must run
 * first. missionDropReward is only read here and is included whenever it is not null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class VSBattleReward
{
    public List<IReward> totalRewardList;
    public List<RewardPart> rewardParts = new List<RewardPart>();
    public List<RewardBlueprint> rewardBlueprints = new List<RewardBlueprint>();
    public RewardAccount rewardMissionMoney = new RewardAccount();
    public RewardAccount rewardLootMoney = new RewardAccount();
    public RewardAccount rewardBill = new RewardAccount();
    public RewardPlayerItem rewardFastFightToken = new RewardPlayerItem();
    public RewardPlayerBaseExp rewardBaseExp = new RewardPlayerBaseExp();
    public IReward missionDropReward;
    public IReward vidoeChestReward;
    public string missionIdStr;
    public VSGameMode mode;
    public int missionId;
    public int diffcult;
    public int star;
    /// <summary>
    /// Rolls one part for each partBattleGet from the normal drop table and one for each
    /// hqPartBattleGet from the boss table. Each roll picks a quality, then a part name for that
    /// quality and CLevel. Blueprints are rolled the same way from both tables, with the number of
    /// distinct entries capped by dropBlueprintTypeMaxCount.
    /// </summary>
    protected void GetRewards()
    {
        var loot = VSBattle.loot;
        for (int i = 0; i < loot.partBattleGet; ++i)
        {
            var quality = loot.dropLootRandom.GetInCatagory("Part", loot.MFLevel, loot.CLevel).quality;
            var partName = PartRandom.Pick(quality, loot.CLevel);
            var partData = new RewardPart();
            partData.Init_Random(quality, partName, loot.CLevel, PartRType._Error);
            this.rewardParts.Add(partData);
        }
        for (int i = 0; i < loot.hqPartBattleGet; ++i)
        {
            var quality = loot.bossDropLootRandom.GetInCatagory("Part", loot.MFLevel, loot.CLevel).quality;
            var partName = PartRandom.Pick(quality, loot.CLevel);
            var partData = new RewardPart();
            partData.Init_Random(quality, partName, loot.CLevel, PartRType._Error);
            this.rewardParts.Add(partData);
        }
        this.rewardBaseExp.Init(loot.playerBaseExpReward);

        this.rewardMissionMoney.Init(AccountType.Money, loot.moneyQuest, -1);
        this.rewardMissionMoney.userNameText = CibaLocalization.GetUI("MissionRewardMoney");
        this.rewardLootMoney.Init(AccountType.Money, loot.moneyBattleGet, -1);
        this.rewardLootMoney.userNameText = CibaLocalization.GetUI("BattleLootMoney");
        this.rewardFastFightToken.Init("FastFightToken", VSBattle.loot.fastFightTokenGet, -1);
        this.rewardBill.Init(AccountType.Bill, VSBattle.loot.billBattleGet, 1);

        var maxCount = loot.dropBlueprintTypeMaxCount;
        // Emptied first, so merging by name only sees blueprints from this call.
        this.rewardBlueprints.Clear();
        for (int i = 0; i < loot.blueprintBattleGet; ++i)
        {
            var catagory = loot.dropLootRandom.GetInCatagory("Blueprint", loot.MFLevel, loot.CLevel);
            int reward = 0;
            // If min or max is zero or negative, the count falls back to the config default for
            // the quality and level.
            if (catagory.min <= 0 || catagory.max <= 0)
            {
                reward = ConfigBlueprintRandom.RandomGet_RewardCount(catagory.quality, loot.CLevel);
            }
            else/*读取奖励最小最大值*/
            {
                reward = ConfigBlueprintRandom.RandomGet_RewardCount(catagory.quality, loot.CLevel, (int)catagory.min, (int)catagory.max);
            }
            // New entries are made while the list is under the cap, and always for quality 1 and
            // above; a roll whose name already exists is merged into that entry. Past the cap, a
            // lower-quality roll only adds its count to a random existing entry. With cap 3 and
            // three entries, a quality 0 roll of 5 adds 5 to one of them.
            if (this.rewardBlueprints.Count < maxCount || catagory.quality >= 1)
            {
                var reward_ = new RewardBlueprint();
                reward_.InitRandom(reward, catagory.quality);
                int index = this.rewardBlueprints.FindIndex(b => { return b.name == reward_.name; });
                if (index >= 0)
                {
                    this.rewardBlueprints[index] = this.rewardBlueprints[index].Merge(reward_);
                }
                else
                {
                    this.rewardBlueprints.Add(reward_);
                }
            }
            else
            {
                var rndIdx = CibaRandom.Range(0, this.rewardBlueprints.Count);
                this.rewardBlueprints[rndIdx] = this.rewardBlueprints[rndIdx].Add(reward);
            }
        }
        // Boss blueprint rolls share the list and cap with the normal rolls, which run first and
        // may already have filled the cap.
        for (int i = 0; i < loot.hqBlueprintBattleGet; ++i)
        {
            var catagory = loot.bossDropLootRandom.GetInCatagory("Blueprint", loot.MFLevel, loot.CLevel);
            int reward = 0;
            if (catagory.min <= 0 || catagory.max <= 0)
            {
                reward = ConfigBlueprintRandom.RandomGet_RewardCount(catagory.quality, loot.CLevel);
            }
            else/*读取奖励最小最大值*/
            {
                reward = ConfigBlueprintRandom.RandomGet_RewardCount(catagory.quality, loot.CLevel, (int)catagory.min, (int)catagory.max);
            }
            if (this.rewardBlueprints.Count < maxCount || catagory.quality >= 1)
            {
                var reward_ = new RewardBlueprint();
                reward_.InitRandom(reward, catagory.quality);
                int index = this.rewardBlueprints.FindIndex(b => { return b.name == reward_.name; });
                if (index >= 0)
                {
                    this.rewardBlueprints[index] = this.rewardBlueprints[index].Merge(reward_);
                }
                else
                {
                    this.rewardBlueprints.Add(reward_);
                }
            }
            else
            {
                var rndIdx = CibaRandom.Range(0, this.rewardBlueprints.Count);
                this.rewardBlueprints[rndIdx] = this.rewardBlueprints[rndIdx].Add(reward);
            }
        }
    }
    /// <summary>
    /// A star value above 0 counts as a win. GetRewards must run before the request is built,
    /// because both request helpers read the lists it fills.
    /// </summary>
    public WelveNo.CibaRequest MissionComplete(VSGameMode mode, int missionId, int diffcult, int star)
    {
        this.star = star;
        this.mode = mode;
        this.missionId = missionId;
        this.diffcult = diffcult;
        missionIdStr = VSUtils.GetMissionStr(mode, diffcult, missionId);
        GetRewards();
        WelveNo.CibaRequest d = null;
        if (star > 0)
        {
            d = _MissionComplete_GetReward();
        }
        else
        {
            d = _MissionFail_GetReward();
        }
        // The display list follows the same rules as the request. Experience and mission money
        // appear only on a win, the other accounts only with a positive amount. The drop reward
        // follows if set, then all blueprints and all parts.
        totalRewardList = new List<IReward>();
        if (star > 0)
        {
            totalRewardList.Add(this.rewardBaseExp);
        }
        if (star > 0)
        {
            totalRewardList.Add(this.rewardMissionMoney);
        }
        if (this.rewardLootMoney.amount > 0)
        {
            totalRewardList.Add(this.rewardLootMoney);
        }
        if (this.rewardBill.amount > 0)
        {
            totalRewardList.Add(this.rewardBill);
        }
        if (this.rewardFastFightToken.amount > 0)
        {
            totalRewardList.Add(this.rewardFastFightToken);
        }
        if (missionDropReward != null)
        {
            totalRewardList.Add(missionDropReward);
        }
        for (int i = 0; i < this.rewardBlueprints.Count; ++i)
        {
            totalRewardList.Add(this.rewardBlueprints[i]);
        }
        for (int i = 0; i < this.rewardParts.Count; ++i)
        {
            totalRewardList.Add(this.rewardParts[i]);
        }
        return d;
    }
    /// <summary>
    /// Tags the doubled accounts and blueprints with the localized double label and the chest with
    /// the chest label. It sends the chest, every blueprint and only the accounts with a positive
    /// amount; base experience and parts are not sent. vidoeChestReward must not be null, because
    /// its label is set directly.
    /// </summary>
    public WelveNo.CibaRequest GetDoubleReward(IReward vidoeChestReward)
    {
        this.vidoeChestReward = vidoeChestReward;
        var MultiplyText = CibaLocalization.GetUI("VideoReward_Double");
        var VedioText = CibaLocalization.GetUI("VideoReward_Chest");
        this.rewardMissionMoney.userOtherInfo = MultiplyText;
        this.rewardLootMoney.userOtherInfo = MultiplyText;
        this.rewardBill.userOtherInfo = MultiplyText;
        this.rewardFastFightToken.userOtherInfo = MultiplyText;
        this.vidoeChestReward.userOtherInfo = VedioText;
        List<IReward> rList = new List<IReward>();
        if (rewardMissionMoney.amount > 0)
            rList.Add(this.rewardMissionMoney);
        if (this.rewardLootMoney.amount > 0)
            rList.Add(this.rewardLootMoney);
        if (this.rewardBill.amount > 0)
            rList.Add(this.rewardBill);
        if (rewardFastFightToken.amount > 0)
            rList.Add(this.rewardFastFightToken);
        rList.Add(this.vidoeChestReward);
        this.rewardBlueprints.ForEach(i => {
            i.userOtherInfo = MultiplyText;
            rList.Add(i);
        });
        return DataAPI.Mission_DoubleReward(this.mode, this.missionId, this.diffcult, this.missionIdStr, rList);
    }
    /// <summary>
    /// Builds the win request: experience and mission money are always sent, the other entries only
    /// when present.
    /// </summary>
    private WelveNo.CibaRequest _MissionComplete_GetReward()
    {
        List<IReward> rList = new List<IReward>();
        rList.Add(this.rewardBaseExp);
        rList.Add(this.rewardMissionMoney);
        if (this.rewardLootMoney.amount > 0)
        {
            rList.Add(this.rewardLootMoney);
        }
        if (this.rewardBill.amount > 0)
        {
            rList.Add(this.rewardBill);
        }
        if (this.rewardFastFightToken.amount > 0)
        {
            rList.Add(this.rewardFastFightToken);
        }
        if (missionDropReward != null)
        {
            rList.Add(missionDropReward);
        }
        this.rewardBlueprints.ForEach(i => {
            rList.Add(i);
        });
        this.rewardParts.ForEach(i => {
            rList.Add(i);
        });

        WelveNo.CibaRequest d = null;
        // Cruise battles also send the player's fleet, the win points from WinPointRewardList for
        // the enemy mode, the opponent's user and fleet ids, and the pvp record id.
        if (VSBattle.isBattleVS)
        {
            d = DataAPI.Mission_Complete(this.mode, this.missionId, this.diffcult, this.star, this.missionIdStr, rList);
        }
        else
        {
            d = DataAPI.Mission_Complete(this.mode, this.missionId, this.diffcult, this.star, this.missionIdStr, rList, 
                WorldData.player.cruiseFleets.Get(VSSettingBattleCruise.player0FleetId),
                (int)ConfigCruise._.WinPointRewardList[(int)VSSettingBattleCruise.enemyInfo.mode],
                VSSettingBattleCruise.enemyInfo.mode,
                VSSettingBattleCruise.player1UserId,
                VSSettingBattleCruise.player1FleetId,
                VSSettingBattleCruise.pvpRecordId
                );
        }
        // Runs only when the server reports success. Endless mode generates its next level, and
        // Pirate mode rebuilds mission data for the player's base level. The win is then recorded
        // locally with the same rList that was sent.
        d.AddRspSucc(r => {
            if (mode == VSGameMode.Endless)
            {
                VSWorldData.endless.GenNextLevel();
            }
            else if (mode == VSGameMode.Pirate)
            {
                VSMissionDefine.missionData.CreateRandom(3, VSWorldData.playerBase.level);
            }
            VSWorldData.OnGameWin(mode, diffcult, missionId, star, 1, rList);
        });
        return d;
    }
    /// <summary>
    /// Builds the fail request, which has no base experience or mission money; in cruise battles it
    /// also has no win-point value.
    /// </summary>
    private WelveNo.CibaRequest _MissionFail_GetReward()
    {
        List<IReward> rList = new List<IReward>();
        if (this.rewardLootMoney.amount > 0)
        {
            rList.Add(this.rewardLootMoney);
        }
        if (this.rewardBill.amount > 0)
        {
            rList.Add(this.rewardBill);
        }
        if (this.rewardFastFightToken.amount > 0)
        {
            rList.Add(this.rewardFastFightToken);
        }
        if (missionDropReward != null)
        {
            rList.Add(missionDropReward);
        }
        this.rewardBlueprints.ForEach(i => {
            rList.Add(i);
        });
        this.rewardParts.ForEach(i => {
            rList.Add(i);
        });
        var fleet = WorldData.player.cruiseFleets.Get(VSSettingBattleCruise.player0FleetId);
        WelveNo.CibaRequest d = null;
        if (VSBattle.isBattleVS)
        {
            d = DataAPI.Mission_Fail(this.mode, this.missionId, this.diffcult, this.star, this.missionIdStr, rList);
        }
        else
        {
            d = DataAPI.Mission_Fail(this.mode, this.missionId, this.diffcult, this.star, this.missionIdStr, rList,
                fleet,
                VSSettingBattleCruise.enemyInfo.mode,
                VSSettingBattleCruise.player1UserId,
                VSSettingBattleCruise.player1FleetId,
                VSSettingBattleCruise.pvpRecordId
                );
        }
        return d;
    }
}
