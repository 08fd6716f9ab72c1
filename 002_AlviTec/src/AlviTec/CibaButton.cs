/*
 * Wraps a Unity UI Button with its own enabled flag, click and error sounds, and optional check
 * and async-result callbacks. Clicks always reach OnClick; when the flag is off, the click plays
 * the error sound and calls the error callback instead of the click one. A check callback, run
 * after clicks or every 0.1 s with autoCheck, sets the flag and tints the child Text, Icon and
 * Light found in Awake. In async mode a click disables the Unity Button until ClickAsyncResult is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace AlviTec
{
	[RequireComponent(typeof(UnityEngine.UI.Button))]
	public class CibaButton : MonoBehaviour
	{
		/// <summary>
		/// Fallback used only when the clip and the name are both unset; Start fills it with the
		/// default click type if it is still null.
		/// </summary>
		[HideInInspector]public System.Enum clickAudio;
		public string clickAudioName;
		public AudioClip clickAudioClip;
		[HideInInspector]public System.Enum errorAudio;
		public string errorAudioName;
		public AudioClip errorAudioClip;
		[HideInInspector]public System.Enum clickAsyncResultAudio;
		public string clickAsyncResultAudioName;
		public AudioClip clickAsyncResultAudioClip;

		/// <summary>
		/// When set, a click leaves the button waiting for ClickAsyncResult before it works again.
		/// </summary>
		[HideInInspector]public bool isClickAsyncResult;

		[HideInInspector] public string errorMsg = string.Empty;

		[HideInInspector]public Text textTitle;
		[HideInInspector]public Text textTips;
		[HideInInspector]public Image imageIcon;
		[HideInInspector]public Image imageLight;
		[HideInInspector] public bool autoCheck = false;
		private float _autoCheckTimer = 0.0f;

		protected Action<CibaButton> _onClick = null;
		protected Action<CibaButton> _onClickError = null;
		protected Func<CibaButton, bool> _onCheck = null;
		protected Action<CibaButton, object> _onClickAsyncResult = null;

		public bool inWaitingAsyncResult { get; protected set; }
		private bool _interactable = true;
		/// <summary>
		/// Separate from the Unity Button's interactable: when false, the button still takes
		/// clicks, which then play the error sound. A disabled title turns red; the icon and light
		/// are scaled to 0.3 of their original colors, with the original alpha passed to Alpha.
		/// </summary>
		public bool interactable
		{
			get{
				return _interactable;
			}
			set{
				_interactable = value;
				if(textTitle != null)
				{
					if(_interactable)
						textTitle.color = _orginTitleColor;
					else
						textTitle.color = Color.red;
				}
				if(imageIcon != null)
				{
					if(_interactable)
						imageIcon.color = _orignIconColor;
					else
						imageIcon.color = (_orignIconColor * 0.3f).Alpha(_orignIconColor.a);
				}
				if(imageLight != null)
				{
					if(_interactable)
						imageLight.color = _orignLightColor;
					else
						imageLight.color = (_orignLightColor * 0.3f).Alpha(_orignLightColor.a);
				}
			}
		}

		/// <summary>
		/// These stay white when Awake finds no such child, so enabling restores white.
		/// </summary>
		private Color _orginTitleColor = Color.white;
		private Color _orignIconColor = Color.white;
		private Color _orignLightColor = Color.white;

		/// <summary>
		/// Call this once per async click; until then Update skips the auto check and the Unity
		/// Button stays disabled.
		/// </summary>
		public void ClickAsyncResult(object data)
		{
			if(_onClickAsyncResult != null) 
				_onClickAsyncResult(this, data);
			inWaitingAsyncResult = false;
			GetComponent<Button>().interactable = true;
			PlayClickAsyncResultSound();
			if(_onCheck != null) 
				interactable = _onCheck(this);
		}

		/// <summary>
		/// Children are found by exact name under this transform, and their colors at this point
		/// are the ones restored when interactable turns true.
		/// </summary>
		protected virtual void Awake()
		{
			var t = this.transform.Find("Text");
			if(t != null)
			{
				textTitle = t.GetComponent<Text>();
				_orginTitleColor = textTitle.color;
			}
			t = this.transform.Find("Tips");
			if(t != null)
			{
				textTips = t.GetComponent<Text>();
			}
			t = this.transform.Find("Icon");
			if(t != null)
			{
				imageIcon = t.GetComponent<Image>();
				_orignIconColor = imageIcon.color;
			}
			t = this.transform.Find("Light");
			if(t != null)
			{
				imageLight = t.GetComponent<Image>();
				_orignLightColor = imageLight.color;
			}
			GetComponent<Button>().onClick.AddListener(OnClick);
		}

		protected virtual void Start()
		{
			if(clickAudio == null)
				clickAudio = AlviTecSoundPlayer.GetAudioType(AlviTecSoundLib.SoundType.BUTTON_CLICK_1);
			if(errorAudio == null)
				errorAudio = AlviTecSoundPlayer.GetAudioType(AlviTecSoundLib.SoundType.BUTTON_ERROR_1);
		}

		protected virtual void OnEnable()
		{
			// Refreshes the state at once when autoCheck is set, and drops any pending async wait.
			if(autoCheck)
				UpdateState();
			inWaitingAsyncResult=false;
		}

		/// <summary>
		/// Each call replaces all earlier callbacks; this overload also clears the async result
		/// callback.
		/// </summary>
		public void AddListener(Action<CibaButton> onClick,Func<CibaButton,bool> onCheck = null,Action<CibaButton> onClickError = null)
		{
			this._onClick = onClick;
			this._onClickAsyncResult = null;
			this._onCheck = onCheck;
			this._onClickError = onClickError;
		}

		public void AddListener(Action<CibaButton> onClick,Action<CibaButton,object> onClickAsyncResult,Func<CibaButton,bool> onCheck = null,Action<CibaButton> onClickError = null)
		{
			this._onClick = onClick;
			this._onClickAsyncResult = onClickAsyncResult;
			this._onCheck = onCheck;
			this._onClickError = onClickError;
		}

		/// <summary>
		/// Priority is clip, then name, then enum; the other two sound methods keep the same order.
		/// </summary>
		public void PlayClickSound()
		{
			if(clickAudioClip != null)
				AlviTecSoundPlayer.Play(clickAudioClip);
			else if(clickAudioName != string.Empty)
				AlviTecSoundPlayer.Play(clickAudioName);
			else if(clickAudio != null)
				AlviTecSoundPlayer.Play(clickAudio);
		}

		public void PlayClickAsyncResultSound()
		{
			if(clickAsyncResultAudioClip != null)
				AlviTecSoundPlayer.Play(clickAsyncResultAudioClip);
			else if(clickAsyncResultAudioName != string.Empty)
				AlviTecSoundPlayer.Play(clickAsyncResultAudioName);
			else if(clickAsyncResultAudio != null)
				AlviTecSoundPlayer.Play(clickAsyncResultAudio);
		}

		public void PlayErrorSound()
		{
			if(errorAudioClip != null)
				AlviTecSoundPlayer.Play(errorAudioClip);
			else if(errorAudioName != string.Empty)
				AlviTecSoundPlayer.Play(errorAudioName);
			else if(errorAudio != null)
				AlviTecSoundPlayer.Play(errorAudio);
		}

		protected virtual void OnClick()
		{
			if(interactable)
			{
				PlayClickSound();
				if(_onClick != null) 
					_onClick(this);
				// Async mode skips the check here, and ClickAsyncResult runs it once the result
				// arrives.
				if(isClickAsyncResult)
				{
					inWaitingAsyncResult = true;
					GetComponent<Button>().interactable = false;
				}
				else
				{
					if(_onCheck != null) 
						interactable = _onCheck(this);
				}
			}
			else
			{
				PlayErrorSound();
				if(_onClickError != null)
					_onClickError(this);
			}
		}

		/// <summary>
		/// With no check callback the button is forced back to interactable.
		/// </summary>
		public virtual void UpdateState()
		{
			if(_onCheck != null) 
				interactable = _onCheck(this);
			else interactable = true;
		}

		protected virtual void Update()
		{
			// While an async result is pending, the auto check is paused.
			if(isClickAsyncResult && inWaitingAsyncResult) return;
			if(autoCheck)
			{
				// Uses unscaled time, so the check still runs while Time.timeScale is 0.
				_autoCheckTimer += Time.unscaledDeltaTime;
				if(_autoCheckTimer > 0.1f)
				{
					UpdateState();
					_autoCheckTimer = 0.0f;
				}
			}
		}
	}
}
