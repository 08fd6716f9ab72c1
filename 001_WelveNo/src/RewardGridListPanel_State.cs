/*
 * Grid list variant that chooses, per call, between the normal prefab and prefabGridStateOff, so a
 * whole list or a single added reward is drawn in an on or off look.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardGridListPanel_State : RewardGridListPanel
{
	public GameObject prefabGridStateOff;

	public void Show(List<IReward> rewards, bool state)
	{
		grids.Clear();
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(base.transform.GetChild(i).gameObject);
		}
		rewards.ForEach(delegate(IReward r)
		{
			// The delegate captures state, so every grid created in one Show call uses the same
			// prefab.
			GameObject gridObject = Object.Instantiate(state ? prefabGrid : prefabGridStateOff);
			gridObject.transform.SetParent(base.transform);
			gridObject.transform.localScale = Vector3.one;
			RewardGridPanel grid = gridObject.GetComponent<RewardGridPanel>();
			grid.Show(r);
			grids.Add(grid);
		});
	}

	public void Add(IReward r, bool state)
	{
		GameObject gridObject = Object.Instantiate(state ? prefabGrid : prefabGridStateOff);
		gridObject.transform.SetParent(base.transform);
		gridObject.transform.localScale = Vector3.one;
		RewardGridPanel grid = gridObject.GetComponent<RewardGridPanel>();
		grid.Show(r);
		grids.Add(grid);
	}
}
