/*
 * A displayable reward: sprites, texts, quality, amount and class, credited from server data
 * through AS_ApplyAdd. It also implements ICibaTPCheckable. The user name, other info and
 * double flag can be set as well as read.
 */
using UnityEngine;

public interface IReward : ICibaTPCheckable
{
	void AS_ApplyAdd(JSONObject data);

	Sprite image { get; }
	Sprite glow { get; }
	Sprite frame { get; }
	Sprite gridBottom { get; }

	string desc { get; }
	string descUser { get; }
	string descInlineIcon { get; }
	string nameText { get; }
	string shortDesc { get; }
	string amountStr { get; }
	string shortDescForDouble { get; }
	string amountStrForDouble { get; }
	string infoDesc { get; }
	
	Color qualityColor { get; }
	int quality { get; }
	int amount { get; }
	RewardClazz clazz { get; }
	string name { get; }
	string userNameText { get; set; }
	string userOtherInfo { get; set; }
	bool showDouble { get; set; }
}
