using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ToDoTipsPoint : MonoBehaviour
{
	public GameObject goPoint;

	public Image imageTypeIcon;

	public SpriteRenderer spriteRendererTypeIcon;

	public Image imageCircle;

	public SpriteRenderer spriteRendererCircle;

	private Sprite spriteNormal;

	private Sprite spriteNew;

	private Sprite spriteShop;

	private Sprite spriteWarn;

	/// <summary>
	/// Both icon targets share this value; if an Image and a SpriteRenderer are both assigned, the
	/// SpriteRenderer's color is kept because it is read second.
	/// </summary>
	private Color orignColor;

	private Color orignColorCircle;

	private bool shown;

	/// <summary>
	/// The last state applied by _Set. _NoInit is a sentinel that makes the next polled value
	/// differ, so the first value is applied even when it is None.
	/// </summary>
	private ToDoTipsType curType;

	private Func<ToDoTipsType> checkFunc;

	private void Awake()
	{
		if (imageTypeIcon != null)
		{
			orignColor = imageTypeIcon.color;
		}
		if (spriteRendererTypeIcon != null)
		{
			orignColor = spriteRendererTypeIcon.color;
		}
		if (imageCircle != null)
		{
			orignColorCircle = imageCircle.color;
		}
		if (spriteRendererCircle != null)
		{
			orignColorCircle = spriteRendererCircle.color;
		}
	}

	public void Start()
	{
		// Sprites load in Start, after Awake. They are only assigned when a state is applied, from
		// Update or Hide.
		spriteNormal = CibaResourceLoad.LoadAsset<Sprite>("GUI/ToDoTipsPoint/Normal");
		spriteNew = CibaResourceLoad.LoadAsset<Sprite>("GUI/ToDoTipsPoint/New");
		spriteShop = CibaResourceLoad.LoadAsset<Sprite>("GUI/ToDoTipsPoint/Shop");
		spriteWarn = CibaResourceLoad.LoadAsset<Sprite>("GUI/ToDoTipsPoint/Warn");
	}

	public void Show(Func<ToDoTipsType> checkFunc)
	{
		curType = ToDoTipsType._NoInit;
		this.checkFunc = checkFunc;
		// With no callback the marker is hidden at once, and Update will not poll.
		if (checkFunc == null)
		{
			curType = ToDoTipsType.None;
			goPoint.SetActive(value: false);
		}
	}

	private void _Set()
	{
		switch (curType)
		{
		case ToDoTipsType._NoInit:
			// Kills any Warn blink loop before changing the look, since those tweens loop forever.
			DOTween.Kill(this);
			goPoint.SetActive(value: false);
			break;
		case ToDoTipsType.None:
			DOTween.Kill(this);
			goPoint.SetActive(value: false);
			break;
		case ToDoTipsType.Normal:
			DOTween.Kill(this);
			goPoint.SetActive(value: true);
			if (imageTypeIcon != null)
			{
				imageTypeIcon.sprite = spriteNormal;
			}
			if (spriteRendererTypeIcon != null)
			{
				spriteRendererTypeIcon.sprite = spriteNormal;
			}
			if (imageTypeIcon != null)
			{
				imageTypeIcon.color = orignColor;
			}
			if (spriteRendererTypeIcon != null)
			{
				spriteRendererTypeIcon.color = orignColor;
			}
			if (imageCircle != null)
			{
				imageCircle.color = orignColorCircle;
			}
			if (spriteRendererCircle != null)
			{
				spriteRendererCircle.color = orignColorCircle;
			}
			break;
		case ToDoTipsType.New:
			DOTween.Kill(this);
			goPoint.SetActive(value: true);
			if (imageTypeIcon != null)
			{
				imageTypeIcon.sprite = spriteNew;
			}
			if (spriteRendererTypeIcon != null)
			{
				spriteRendererTypeIcon.sprite = spriteNew;
			}
			if (imageTypeIcon != null)
			{
				imageTypeIcon.color = orignColor;
			}
			if (spriteRendererTypeIcon != null)
			{
				spriteRendererTypeIcon.color = orignColor;
			}
			if (imageCircle != null)
			{
				imageCircle.color = orignColorCircle;
			}
			if (spriteRendererCircle != null)
			{
				spriteRendererCircle.color = orignColorCircle;
			}
			break;
		case ToDoTipsType.Shop:
			DOTween.Kill(this);
			goPoint.SetActive(value: true);
			if (imageTypeIcon != null)
			{
				imageTypeIcon.sprite = spriteShop;
			}
			if (spriteRendererTypeIcon != null)
			{
				spriteRendererTypeIcon.sprite = spriteShop;
			}
			if (imageTypeIcon != null)
			{
				imageTypeIcon.color = orignColor;
			}
			if (spriteRendererTypeIcon != null)
			{
				spriteRendererTypeIcon.color = orignColor;
			}
			if (imageCircle != null)
			{
				imageCircle.color = orignColorCircle;
			}
			if (spriteRendererCircle != null)
			{
				spriteRendererCircle.color = orignColorCircle;
			}
			break;
		case ToDoTipsType.Warn:
			DOTween.Kill(this);
			goPoint.SetActive(value: true);
			if (imageCircle != null)
			{
				imageCircle.color = orignColorCircle;
				// Blinks between the original color and red every 0.25 seconds, without end. The
				// id lets DOTween.Kill(this) stop it on the next state change.
				imageCircle.DOColor(Color.red, 0.25f).SetLoops(-1, LoopType.Yoyo).SetId(this);
			}
			if (spriteRendererCircle != null)
			{
				spriteRendererCircle.color = orignColorCircle;
				spriteRendererCircle.DOColor(Color.red, 0.25f).SetLoops(-1, LoopType.Yoyo).SetId(this);
			}
			if (imageTypeIcon != null)
			{
				imageTypeIcon.color = orignColor;
				imageTypeIcon.DOColor(Color.red, 0.25f).SetLoops(-1, LoopType.Yoyo).SetId(this);
				imageTypeIcon.sprite = spriteWarn;
			}
			if (spriteRendererTypeIcon != null)
			{
				spriteRendererTypeIcon.color = orignColor;
				spriteRendererTypeIcon.DOColor(Color.red, 0.25f).SetLoops(-1, LoopType.Yoyo).SetId(this);
				spriteRendererTypeIcon.sprite = spriteWarn;
			}
			break;
		}
	}

	public void Hide()
	{
		checkFunc = null;
		curType = ToDoTipsType.None;
		// Calls _Set directly because Update stops polling once checkFunc is null.
		_Set();
	}

	private void Update()
	{
		if (checkFunc != null)
		{
			ToDoTipsType toDoTipsType = checkFunc();
			// Comparing against curType means the sprite swap and tween restart happen only on a
			// change, not on every frame.
			if (toDoTipsType != curType)
			{
				curType = toDoTipsType;
				_Set();
			}
		}
	}
}
