/*
 * Adds an optional lock to a button: after a click handler runs, the button enters a waiting state
 * until a timer ends, a request answers, or ManualRsp is called. While waiting, Update and
 * UpdateState skip the base logic and the Unity Button is not interactable. A child named "Wait",
 * if present, is shown in place of the icon and texts. Leaving the wait calls the response
 * handler, re-runs the check handler, then unlocks. A ClickRspMode_ setter must be called before
 * the click for the matching wait to start.
 */
namespace WelveNo
{
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using AlviTec;
	using DG.Tweening;

	[RequireComponent(typeof(Button))]
	public class CibaNetButton : CibaButton
	{
		/// <summary>
		/// The selected mode decides which branch of OnClick starts a wait and what ends it.
		/// </summary>
		private enum ClickRspMode
		{
			Request = 0,	//请求模式，通过CibaRequest的发送或接收成功状态进行改变
			Manual = 1,		//手动模式，由代码修改按钮状态
			Time = 2,		//时间模式，由等待时间修改按钮状态
			No = 3,			//不处理，按钮可频繁操作

		}
		/// <summary>
		/// Set in Awake from a child named "Wait"; when absent, the button still locks but its
		/// visuals are not swapped.
		/// </summary>
		private GameObject goWaitingState;
		CibaRequest waitRequest;
		float waitTime;
		ClickRspMode waitMode = ClickRspMode.No;
		/// <summary>
		/// Set only by Enter/LeaveWaitingState and reset in Awake and OnEnable; while true,
		/// per-frame base updates are skipped.
		/// </summary>
		public bool inWaiting{get;protected set;}
		public void ClickRspMode_No()
		{
			this.waitMode = ClickRspMode.No;
			this.waitRequest = null;
			this.waitTime = 0f;
		}
		public void ClickRspMode_Time(float time)
		{
			this.waitMode = ClickRspMode.Time;
			this.waitRequest = null;
			this.waitTime = time;
		}
		public void ClickRspMode_Request(CibaRequest request)
		{
			this.waitMode = ClickRspMode.Request;
			this.waitRequest = request;
			this.waitTime = 0f;
		}
		/// <summary>
		/// In this mode the wait ends only when ManualRsp is called.
		/// </summary>
		public void ClickRspMode_Manual(CibaRequest request)
		{
			this.waitMode = ClickRspMode.Manual;
			this.waitRequest = request;
			this.waitTime = 0f;
		}
		/// <summary>
		/// Ends a Manual wait through the same path as a timer, so onClickRsp receives a null
		/// request.
		/// </summary>
		public void ManualRsp()
		{
			OnOtherRsp();
		}
	#region 废弃模式接口
		public void NoticeMode()
		{
			this.ClickRspMode_No();
		}
		public void NoticeMode(float time)
		{
			this.ClickRspMode_Time(time);
		}
		public void RTRequestMode(CibaRequest request)
		{
			this.ClickRspMode_Request(request);
		}
		public void ANRequestMode()
		{
			this.ClickRspMode_No();
		}
		public void ANRequestMode(float time)
		{
			this.ClickRspMode_Time(time);
		}

		public void ANRequestMode(CibaRequest request)
		{
			this.ClickRspMode_Request(request);
		}
	#endregion

		public override void UpdateState()
		{
			// Skipping the base update keeps it from changing the button while it is locked.
			if (inWaiting) return;
			base.UpdateState();
		}

		protected Action<CibaButton, CibaRequest> _onClickRsp;
		/// <summary>
		/// Replaces all four handlers, so any argument left null clears the earlier one.
		/// </summary>
		public void AddListener(
			Action<CibaButton> onClick, 
			Action<CibaButton, CibaRequest> onClickRsp, 
			Func<CibaButton, bool> onCheck = null, 
			Action<CibaButton> onClickError = null)
		{
			this._onClick = onClick;
			this._onClickRsp = onClickRsp;
			this._onCheck = onCheck;
			this._onClickError = onClickError;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// Re-enabling always starts unlocked with normal visuals, even if a wait was pending
			// when disabled.
			this.inWaiting = false;

			this.GetComponent<Button>().interactable = true;
			if (goWaitingState!= null) goWaitingState.SetActive(false);
			if (imageIcon != null) imageIcon.gameObject.SetActive(true);
			if (textTips != null) textTips.gameObject.SetActive(true);
			if (textTitle != null) textTitle.gameObject.SetActive(true);
		}
		protected override void Awake()
		{
			var goTran = this.transform.Find("Wait");
			if (goTran != null)
			{
				this.goWaitingState = goTran.gameObject;
				this.goWaitingState.SetActive(false);
			}

			this.inWaiting = false;
			base.Awake();
		}

		protected override void Update()
		{
			if (this.inWaiting)
				return;
			base.Update();
		}

		protected override void OnClick()
		{
			// A wait can start only when _onClick is set.
			if (this.interactable)
			{
				PlayClickSound();
				if (_onClick != null)
				{
					_onClick(this);
					if (this.waitMode == ClickRspMode.Time && this.waitTime > 0)
					{
						this.EnterWaitingState();
						// Kills any earlier delayed call with this id; SetUpdate(true) times it
						// independently of timeScale, so waitTime 2 locks for about 2 real
						// seconds.
						DOTween.Kill(this, false);
						DOVirtual.DelayedCall(waitTime, OnOtherRsp, true).SetUpdate(true).SetId(this);
					}
					else if (this.waitMode == ClickRspMode.Request && this.waitRequest != null && this.waitRequest.isWaitingOrNoStart)
					{
						this.EnterWaitingState();
						this.waitRequest.AddRspSucc(this.OnRequestRsp);
						this.waitRequest.AddRspFail(this.OnRequestRsp);
					}
					else if(this.waitMode == ClickRspMode.Manual)
					{
						this.EnterWaitingState();
					}
					else if (_onCheck != null) 
					{
						this.interactable = _onCheck(this);
					}
				}
			}
			else
			{
				PlayErrorSound();
				if(this._onClickError != null)
				{
					this._onClickError(this);
				}
			}
		}

		void OnOtherRsp()
		{
			// Handlers are skipped when the object is destroyed or inactive, but the lock is still
			// released below.
			if (this.gameObject && this.gameObject.activeInHierarchy)
			{
				if (this._onClickRsp != null)
				{
					this._onClickRsp(this, null);
				}
				//检测有效状态（不应遮挡了接收到的信息）
				if (this._onCheck != null)
				{
					this.interactable = this._onCheck(this);
				}
			}
			LeaveWaitingState();
		}

		void OnRequestRsp(CibaRequest require)
		{
			if (this.gameObject && this.gameObject.activeInHierarchy)
			{
				if (this._onClickRsp != null)
				{
					this._onClickRsp(this, require);
				}
				//检测有效状态（不应遮挡了接收到的信息
				if (this._onCheck != null)
				{
					this.interactable = this._onCheck(this);
				}
			}
			LeaveWaitingState();
		}

		protected virtual void EnterWaitingState()
		{
			// The guard keeps a second entry from repeating the visual swap.
			if (this.gameObject && !this.inWaiting)
			{
				this.inWaiting = true;
				this.GetComponent<Button>().interactable = false;
				if (goWaitingState != null)
				{
					goWaitingState.SetActive(true);
					if (imageIcon != null) imageIcon.gameObject.SetActive(false);
					if (textTips != null) textTips.gameObject.SetActive(false);
					if (textTitle != null) textTitle.gameObject.SetActive(false);
				}
			}
		}
		protected virtual void LeaveWaitingState()
		{
			// Undoes each step of EnterWaitingState; does nothing when not waiting.
			if (this.gameObject && this.inWaiting)
			{
				this.inWaiting = false;
				this.GetComponent<Button>().interactable = true;
				if (goWaitingState != null)
				{
					goWaitingState.SetActive(false);
					if (imageIcon != null) imageIcon.gameObject.SetActive(true);
					if (textTips != null) textTips.gameObject.SetActive(true);
					if (textTitle != null) textTitle.gameObject.SetActive(true);
				}
			}
		}
	}
}
