/*
 * Fills its own transform with one prefab grid per reward and keeps those grids, in order, in
 * grids. Show and Clear empty both the list and every child object first, while Add only appends.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardGridListPanel : MonoBehaviour
{
	public GameObject prefabGrid;

	[HideInInspector]
	public List<RewardGridPanel> grids;

	public void Show(List<IReward> rewards)
	{
		grids.Clear();
		// Children are walked backwards. Object.Destroy is deferred to the end of the frame, so
		// childCount stays the same during the loop.
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(base.transform.GetChild(i).gameObject);
		}
		rewards.ForEach(delegate(IReward r)
		{
			GameObject gridObject = Object.Instantiate(prefabGrid);
			gridObject.transform.SetParent(base.transform);
			// SetParent keeps world scale, so local scale is reset to one here.
			gridObject.transform.localScale = Vector3.one;
			RewardGridPanel grid = gridObject.GetComponent<RewardGridPanel>();
			grid.Show(r);
			grids.Add(grid);
		});
	}

	public void Add(IReward r)
	{
		GameObject gridObject = Object.Instantiate(prefabGrid);
		gridObject.transform.SetParent(base.transform);
		gridObject.transform.localScale = Vector3.one;
		RewardGridPanel grid = gridObject.GetComponent<RewardGridPanel>();
		grid.Show(r);
		grids.Add(grid);
	}

	public void Clear()
	{
		grids.Clear();
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(base.transform.GetChild(i).gameObject);
		}
	}
}
