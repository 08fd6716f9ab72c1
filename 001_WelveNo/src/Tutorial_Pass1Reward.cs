/*
 * On enable, marks the first reward as received and saves progress, once only.
 */
using UnityEngine;

public class Tutorial_Pass1Reward : MonoBehaviour {

	private const int reward = 7000;

	void OnEnable()
	{
		if (VSProgressSetting.instance.getFirstReward) {
			return;
		}
		VSProgressSetting.instance.getFirstReward = true;
		VSProgressSetting.Save ();
	}
}
