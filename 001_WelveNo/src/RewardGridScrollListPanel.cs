/*
 * Scrollable reward grid list: grids are created under gridsNode and tracked in grids. Show fills
 * everything at once. The private ShowOneByOne coroutine adds one grid every 0.1 seconds of real
 * time with a sound, keeping scrollRect at its (0,0) normalized position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardGridScrollListPanel : MonoBehaviour
{
	public GameObject prefabGrid;

	public Transform gridsNode;

	public ScrollRect scrollRect;

	[HideInInspector]
	public List<RewardGridPanel> grids;

	public void Show(List<IReward> rewards)
	{
		grids.Clear();
		// Walks backwards so each index stays valid; destroyed children go away at the end of the
		// frame.
		for (int i = gridsNode.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(gridsNode.GetChild(i).gameObject);
		}
		rewards.ForEach(delegate(IReward r)
		{
			GameObject gridObject = Object.Instantiate(prefabGrid);
			gridObject.transform.SetParent(gridsNode);
			gridObject.transform.localScale = Vector3.one;
			RewardGridPanel grid = gridObject.GetComponent<RewardGridPanel>();
			grid.Show(r);
			grids.Add(grid);
		});
	}

	private IEnumerator ShowOneByOne(List<IReward> rewards)
	{
		grids.Clear();
		for (int i = gridsNode.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(gridsNode.GetChild(i).gameObject);
		}
		// Real-time waits keep the sequence running even when the time scale is zero.
		yield return new WaitForSecondsRealtime(0.05f);
		for (int i = 0; i < rewards.Count; i++)
		{
			VSAudioPlayer.PlayOneShot(VSAudio.UIGetItem);
			GameObject grid = Object.Instantiate(prefabGrid);
			grid.transform.SetParent(gridsNode);
			grid.transform.localScale = Vector3.one;
			RewardGridPanel rg = grid.GetComponent<RewardGridPanel>();
			rg.Show(rewards[i]);
			grids.Add(rg);
			// Resets the scroll after each grid, and once more after the loop when the final grid
			// is in place.
			scrollRect.normalizedPosition = new Vector2(0f, 0f);
			yield return new WaitForSecondsRealtime(0.1f);
		}
		scrollRect.normalizedPosition = new Vector2(0f, 0f);
	}

	public void Add(IReward r)
	{
		GameObject gridObject = Object.Instantiate(prefabGrid);
		gridObject.transform.SetParent(gridsNode);
		gridObject.transform.localScale = Vector3.one;
		RewardGridPanel grid = gridObject.GetComponent<RewardGridPanel>();
		grid.Show(r);
		grids.Add(grid);
	}

	public void Clear()
	{
		grids.Clear();
		for (int i = gridsNode.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(gridsNode.GetChild(i).gameObject);
		}
	}
}
