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
		for (int i = base.transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(base.transform.GetChild(i).gameObject);
		}
		rewards.ForEach(delegate(IReward r)
		{
			GameObject gameObject = Object.Instantiate(prefabGrid);
			gameObject.transform.SetParent(base.transform);
			gameObject.transform.localScale = Vector3.one;
			RewardGridPanel component = gameObject.GetComponent<RewardGridPanel>();
			component.Show(r);
			grids.Add(component);
		});
	}

	public void Add(IReward r)
	{
		GameObject gameObject = Object.Instantiate(prefabGrid);
		gameObject.transform.SetParent(base.transform);
		gameObject.transform.localScale = Vector3.one;
		RewardGridPanel component = gameObject.GetComponent<RewardGridPanel>();
		component.Show(r);
		grids.Add(component);
	}

	public void Clear()
	{
		grids.Clear();
		for (int num = base.transform.childCount - 1; num >= 0; num--)
		{
			Object.Destroy(base.transform.GetChild(num).gameObject);
		}
	}
}
