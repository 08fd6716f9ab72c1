using System.Collections.Generic;
using UnityEngine;

public class RewardGridListPanel_State : RewardGridListPanel
{
	public GameObject prefabGridStateOff;

	public void Show(List<IReward> rewards, bool state)
	{
		grids.Clear();
		for (int num = base.transform.childCount - 1; num >= 0; num--)
		{
			Object.Destroy(base.transform.GetChild(num).gameObject);
		}
		rewards.ForEach(delegate(IReward r)
		{
			GameObject obj = Object.Instantiate(state ? prefabGrid : prefabGridStateOff);
			obj.transform.SetParent(base.transform);
			obj.transform.localScale = Vector3.one;
			RewardGridPanel component = obj.GetComponent<RewardGridPanel>();
			component.Show(r);
			grids.Add(component);
		});
	}

	public void Add(IReward r, bool state)
	{
		GameObject obj = Object.Instantiate(state ? prefabGrid : prefabGridStateOff);
		obj.transform.SetParent(base.transform);
		obj.transform.localScale = Vector3.one;
		RewardGridPanel component = obj.GetComponent<RewardGridPanel>();
		component.Show(r);
		grids.Add(component);
	}
}
