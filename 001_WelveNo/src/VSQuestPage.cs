/*
 * The lobby's quest page: a list per quest category (the major and random quests, the daily quests
 * with their progress-reward chest); each item shows a quest's text, progress and rewards, and its
 * claim button claims it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VSQuestItemPanel : MonoBehaviour
{
	public Text textDesc;
	public Text textProgress;
	public RewardGridListPanel rewardList;
	public Button buttonClaim;

	[HideInInspector]
	public DataQuestBase dataQuest;
	IQuestListPanel listPanel;

	void Awake()
	{
		buttonClaim.onClick.AddListener(OnClickClaim);
	}

	public void Show(DataQuestBase dataQuest, IQuestListPanel listPanel)
	{
		this.dataQuest = dataQuest;
		this.listPanel = listPanel;

		textDesc.text = dataQuest.info.GetDesc(string.Empty);
		textProgress.text = dataQuest.progress + "/" + dataQuest.info.count;
		rewardList.Show(dataQuest.info.rewards.ConvertAll(RewardFactory.CreateFromQuest));
		buttonClaim.interactable = dataQuest.isComplete;
	}

	void OnClickClaim()
	{
		List<IReward> rewards;
		if (dataQuest.dtrl.Claim(out rewards))
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem, 1);
			listPanel.Refresh();
		}
	}
}

/// <summary>
/// The list of the major and random quests (Normal); its items come from the prefab Prefab/UI/Quest/QuestItem.
/// </summary>
public class VSQuestListPanel : MonoBehaviour, IQuestListPanel
{
	public const string prefabItemName = "Prefab/UI/Quest/QuestItem";

	public Transform nodeList;

	public virtual QuestCategory category { get { return QuestCategory.Normal; } }

	public virtual void Refresh()
	{
		for (int i = nodeList.childCount - 1; i >= 0; i--)
		{
			Destroy(nodeList.GetChild(i).gameObject);
		}
		nodeList.DetachChildren();

		List<DataQuestBase> quests = category == QuestCategory.Daily ? VSWorldData.dailyQuests.GetQuestList() : VSWorldData.normalQuests.GetQuestList();
		GameObject prefab = CibaResourceLoad.LoadAsset<GameObject>(prefabItemName);
		for (int i = 0; i < quests.Count; i++)
		{
			GameObject g = Instantiate(prefab);
			g.transform.SetParent(nodeList, false);
			g.GetComponent<VSQuestItemPanel>().Show(quests[i], this);
		}
	}
}

/// <summary>
/// The list of the daily quests, with the chest of the first progress reward not yet claimed.
/// </summary>
public class VSQuestDailyListPanel : VSQuestListPanel
{
	public Text textChestProgress;
	public RewardGridListPanel chestRewardList;
	public Button buttonChest;

	int progressId;

	public override QuestCategory category { get { return QuestCategory.Daily; } }

	void Awake()
	{
		buttonChest.onClick.AddListener(OnClickChest);
	}

	public override void Refresh()
	{
		base.Refresh();

		List<InfoDailyProgressReward> progressRewards = InfoDailyQuestList.GetProgressRewards();
		progressId = 0;
		while (progressId < progressRewards.Count - 1 && VSWorldData.dailyQuests.IsProgressRewardClaimed(progressId))
		{
			progressId++;
		}
		InfoDailyProgressReward progressReward = progressRewards[progressId];
		int completeCount = VSWorldData.dailyQuests.completeCount;
		textChestProgress.text = CibaLocalization.FormatUIType("Quest", "ChestProgress", completeCount, progressReward.count);
		chestRewardList.Show(new List<IReward> { RewardFactory.CreateFromQuest(progressReward.reward) });
		buttonChest.interactable = completeCount >= progressReward.count && !VSWorldData.dailyQuests.IsProgressRewardClaimed(progressId);
	}

	void OnClickChest()
	{
		List<IReward> rewards;
		if (VSWorldData.dailyQuests.ProgressRewardClaim(progressId, out rewards))
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem, 1);
			Refresh();
		}
	}
}

public class VSQuestPage : LobbyPagePanel
{
	public VSQuestListPanel normalList;
	public VSQuestDailyListPanel dailyList;

	public override void Show(string subLabel, object data, bool newOpenOrGoBack)
	{
		base.Show(subLabel, data, newOpenOrGoBack);

		normalList.Refresh();
		dailyList.Refresh();
	}
}
