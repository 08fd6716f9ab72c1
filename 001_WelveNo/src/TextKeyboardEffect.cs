/*
 * Reveals the text already on the sibling Text component one character at a time, after an
 * optional delay. Show captures the text and resets the counters, and Update advances the reveal
 * each frame using unscaled time, so it keeps running while Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextKeyboardEffect : MonoBehaviour
{
	private Text textContent;

	private int _curLength;

	private float _nextDuration = 0.03f;

	private float _nextAddTimer;

	private string _contextStr = string.Empty;

	private bool _contextAllShown;

	private float _cursorTimer;

	private float delayTimer;

	public void Show(float delay = 0f, float charDuration = 0.03f)
	{
		textContent = GetComponent<Text>();
		_contextStr = textContent.text;
		textContent.text = string.Empty;
		_curLength = 0;
		_nextAddTimer = 0f;
		_contextAllShown = false;
		delayTimer = delay;
		_nextDuration = charDuration;
		if (CibaLocalization.langTypeName == "En")
		{
			_nextDuration = charDuration * 0.33f;
		}
	}

	private void Update()
	{
		if (delayTimer > 0f)
		{
			delayTimer -= Time.unscaledDeltaTime;
			return;
		}
		_cursorTimer = Mathf.Repeat(_cursorTimer + Time.unscaledDeltaTime, 1f);
		if (_contextAllShown)
		{
			textContent.text = _contextStr;
			return;
		}
		_nextAddTimer += Time.unscaledDeltaTime;
		if (_nextAddTimer > _nextDuration)
		{
			_nextAddTimer -= _nextDuration;
			_curLength++;
		}
		if (_curLength >= _contextStr.Length)
		{
			textContent.text = _contextStr;
			_contextAllShown = true;
			return;
		}
		// Hidden characters stay in the string inside a fully transparent color tag, so the line's
		// layout and wrapping do not shift as characters appear.
		string text = _contextStr.Substring(0, _curLength) + "<color=#00000000>" + _contextStr.Substring(_curLength) + " </color>";
		textContent.text = text;
	}
}
