/*
 * Staggers the show and hide animations of the page-label buttons found among this object's
 * children. Each button's duration is the total time split evenly across the buttons, then
 * clamped. Delays grow toward the first button, so the last button animates first.
 * SPageLabelButtonInfo carries a label name, a click action and an optional to-do check.
 */
using System.Collections.Generic;
using UnityEngine;

public class LobbyPageLabelBar : MonoBehaviour
{
	private LobbyPageLabelButton[]	_buttons;
	private bool					_start = false;
	private float					_height = 180f;

	void Awake()
	{
		_buttons = GetComponentsInChildren<LobbyPageLabelButton>();
	}

	void Start()
	{
		var t = transform as RectTransform;
		_height = t.sizeDelta.y;
		_start = true;
	}

	public void Show(List<SPageLabelButtonInfo> infos, float totalTime, float delay = 0)
	{
		float t = totalTime / _buttons.Length;
		if (t > 0.2f)
		{
			t = 0.2f;
		}
		if (t < 0.1f)
		{
			t = 0.1f;
		}

		int i = 0;
		for (i = 0; i < infos.Count; i++)
		{
			// infos.Count must not exceed the child button count, because each entry indexes
			// _buttons directly. Example: t = 0.2 with 3 infos gives extra delays of 0.55, 0.275
			// and 0.
			_buttons[i].Show(infos[i], t, delay + (t + 0.075f) * (infos.Count - i - 1));
		}
	}

	public void Hide(float totalTime, float delay)
	{
		// Hide is ignored until Start has run.
		if (!_start)
		{
			return;
		}

		float t = totalTime / _buttons.Length;
		if (t > 0.15f)
		{
			t = 0.15f;
		}
		if (t < 0.05f)
		{
			t = 0.05f;
		}

		int i = 0;
		for (i = 0; i < _buttons.Length; i++)
		{
			// Example: totalTime 0.4 over 4 buttons gives t = 0.1 and extra delays of 0.3, 0.2,
			// 0.1 and 0.
			_buttons[i].Hide(t, delay + t * (_buttons.Length - i - 1));
		}
	}
}

public struct SPageLabelButtonInfo
{
	public System.Action onClick;
	public string name;
	public System.Func<ToDoTipsType> onCheckToDo;

	public SPageLabelButtonInfo(string name, System.Action onClick, System.Func<ToDoTipsType> onCheckToDo = null)
	{
		this.name = name;
		this.onClick = onClick;
		this.onCheckToDo = onCheckToDo;
	}
}
