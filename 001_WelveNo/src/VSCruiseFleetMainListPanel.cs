/*
 * Slides the fleet list in and out horizontally and coordinates its fleet cards. Show places the
 * panel at x = -1080 and, after waiting the given time, a coroutine moves it to 0. Hide tweens it
 * to x = 1080 and then deactivates the object. Init numbers the child cards, and MinAll collapses
 * expanded cards on their behalf.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class VSCruiseFleetMainListPanel : MonoBehaviour
{
	public RectTransform mainPanel;

	VSCruiseFleetMainGridPanel[] grids;
	bool	_shown = true;

	public void Show(float time = 0.25f)
	{
		if (_shown)
		{
			return;
		}
		gameObject.SetActive(true);

		_shown = true;

		// Stops a running hide tween, whose completion would otherwise deactivate the panel that
		// was just shown.
		DOTween.Kill(mainPanel, false);
		if (time > 0f)
		{
			mainPanel.transform.localPosition = new Vector3(-1080f, mainPanel.transform.localPosition.y, 0f);
			StartCoroutine(StartMove(time));
		}
		else
		{
			mainPanel.transform.localPosition = new Vector3(0f, mainPanel.transform.localPosition.y, 0f);
		}
	}

	IEnumerator StartMove(float duration)
	{
		yield return new WaitForSecondsRealtime(duration);
		while (true)
		{
			var pos = mainPanel.transform.localPosition;
			var x = pos.x;
			// Unscaled delta keeps the slide moving while the game is paused. A zero delta falls
			// back to 1/30 s so the loop still advances. The step rate is 4320 units per second,
			// so 1080 units take 0.25 s.
			float delay = Time.unscaledDeltaTime;
			if (delay <= 0f)
			{
				delay = 1f / 30f;
			}
			x = Mathf.MoveTowards(x, 0f, delay * 1080f * 4f);
			mainPanel.transform.localPosition = new Vector3(x, mainPanel.transform.localPosition.y, 0f);
			// MoveTowards lands exactly on its target, so this equality test ends the loop.
			if (x == 0f)
			{
				yield break;
			}
			yield return null;
		}
	}

	public void Hide(float time = 0.25f)
	{
		if (!_shown)
		{
			return;
		}
		_shown = false;

		if (time > 0f)
		{
			mainPanel.localPosition = Vector3.zero;
			mainPanel.DOLocalMoveX(1080f, time, false).SetUpdate(true).OnComplete(() =>
				{
					gameObject.SetActive(false);
				});
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	void Awake()
	{
		if (grids == null)
		{
			grids = GetComponentsInChildren<VSCruiseFleetMainGridPanel>();
		}
	}

	public void Init()
	{
		if (grids == null)
		{
			grids = GetComponentsInChildren<VSCruiseFleetMainGridPanel>();
		}
		for (int i = 0; i < grids.Length; ++i)
		{
			// Fleet ids start at 1, in child order: the first card gets fleet 1.
			grids[i].Init(i + 1, WorldData.player, this);
		}
	}

	public bool MinAll(VSCruiseFleetMainGridPanel but)
	{
		bool any = false;
		for (int i = 0; i < grids.Length; ++i)
		{
			// The excluded card fails the first test, so Min is never called on it and it stays
			// expanded.
			if (but != grids[i] && grids[i].Min())
			{
				any = true;
			}
		}
		return any;
	}

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
