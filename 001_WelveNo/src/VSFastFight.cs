/*
 * Static helpers for fast fights. GetFastFightCount limits how many can run. GenRecordReward rolls
 * per-fight rewards into recordRewardShow and collects the item rewards, plus summed experience
 * and money, in totalRewardList.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using WelveNo;

public class VSFastFight
{
	public static int GetFastFightCount (int maxCount)
	{
		// Uses integer division per resource, so fuel 50 at cost 10 and 3 tokens at cost 1 give
		// min(5, 3) = 3 before the maxCount cap.
		int fightCount = Mathf.Min (
			WorldData.playerInfo.fuel / ConfigMisc.instance.BattleFuelCost,
			WorldData.items["FastFightToken"] / ConfigMisc.instance.BattleFastFightTokenCost
		);
		if(fightCount > maxCount){
			fightCount = maxCount;
		}

		return fightCount;
	}

	//CAUTION:fastFightCount count by the gameplay rule
	public static void GenRecordReward (BattleEnterInfo data, int fightCount,  
	                                         ref List<List<IReward>> recordRewardShow,
		ref List<IReward> totalRewardList)
	{
		int moneyReward = ConfigBattleDrop.GetMoneyRewardBase (data.mode, data.diffcult, data.id);
		int expReward = (int)ConfigBattleDrop.instance.BaseExpReward;
		RewardPlayerBaseExp rewardExp = new RewardPlayerBaseExp ();
		rewardExp.Init ((int)ConfigBattleDrop.instance.BaseExpReward);

		if (totalRewardList == null) {
			totalRewardList = new List<IReward> ();
		}
		// Both lists are cleared, so the caller's previous contents are discarded on every call.
		totalRewardList.Clear ();

		InfoReward missionReward = (data.mode != VSGameMode.Mission) ? null : 
                           InfoMissionDrop.GetReward(data.diffcult, data.id);

		//GenerateItem
		recordRewardShow.Clear ();

		int totalMoney = 0;


		int totalExp = expReward * fightCount;
		for(int i = 0 ; i < fightCount ; i++)
		{
			
			List<IReward> recordReward = new List<IReward>();

			// The same experience reward object is added to every fight's record.
			recordReward.Add(rewardExp);
			
			int realMoneyReward = moneyReward;

			// A first roll doubles the money; otherwise a second roll multiplies it by 1.5 and
			// truncates, so 75 becomes 112.
			if (CibaProbability.FastNewAndTest (
				33, 100)) {
				realMoneyReward *= 2;
			} else {
				if(CibaProbability.FastTest (
					33))
				{
					realMoneyReward = (int)(realMoneyReward * 1.5f);
				}
			}

			RewardAccount rewardAccount = new RewardAccount();
			rewardAccount.Init(
				AccountType.Money,
				realMoneyReward,
				-1
			);

			totalMoney += realMoneyReward;

			recordReward.Add(rewardAccount);
			
			bool isMissionDrop = false;
			if(missionReward != null)
			{
				if (CibaProbabilityFloat.FastNewAndTest(
					ConfigBattleDrop.instance.MissionDropRewardProb,
					100.0f
				)) {
					
					IReward mR = RewardFactory.CreateFromQuest(missionReward);

					recordReward.Add(mR);
					totalRewardList.Add(mR);
					
					isMissionDrop = true;
				}
			}
			
			// Each fight yields exactly one extra reward: the mission drop if its roll passed,
			// otherwise a random item.
			if(!isMissionDrop)
			{
				int rewardLevel = ConfigCLevel.RandomByMaxPass();
				
				rewardLevel += WorldData.player.GetCLevelAdd();

				int rewardMFLevel =  WorldData.player.GetMFLevelAdd();
				
				string catagory = ConfigBattleDrop.instance.FastRewardRandom.GetCatagory(rewardMFLevel, rewardLevel);

				ConfigRewardRandomItem itemRandom = 
					ConfigCruiseDrop.instance.FastRewardRandom.GetInCatagory(catagory,rewardMFLevel,rewardLevel);
				
				
				// The item uses the base money reward, not the rolled one.
				IReward reward = itemRandom.Create (catagory, rewardLevel, moneyReward);
				recordReward.Add(reward);
				totalRewardList.Add(reward);
			}

			recordRewardShow.Add(recordReward);
		
			
		}

		
		// Per-fight experience and money stay only in the records; the totals are appended once at
		// the end.
		RewardPlayerBaseExp allExp = new RewardPlayerBaseExp ();
		allExp.Init (totalExp);
		
		totalRewardList.Add (allExp);
		
		RewardAccount allMoney = new RewardAccount();
		allMoney.Init(
			AccountType.Money,
			totalMoney,
			-1
		);
		
		totalRewardList.Add (allMoney);
	}	
}
