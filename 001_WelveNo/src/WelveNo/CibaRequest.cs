/*
 * One request to the game server. Start sends the message and its JSON through GameClient's
 * WelveNoClient; the reply { code, data } sets rspCode and dataRsp and runs the success callbacks
 * (code 0) or the failure callbacks. A request that gets no reply ends in the Error state with a
 * client code (RspCode, negative). Callbacks stay for every later Start of the same request; one
 * added after the request has answered runs at once.
 */
namespace WelveNo
{
	using System;

	public class CibaRequest
	{
		public string api { get; protected set; }
		public JSONObject dataReq { get; protected set; }
		/// <summary>
		/// 回复的数据 (回复中的 data)
		/// </summary>
		public JSONObject dataRsp { get; protected set; }
		public int rspCode { get; protected set; }
		public RspState rspState { get; protected set; }
		public DateTime timeReq { get; protected set; }
		public DateTime timeRsp { get; protected set; }

		public bool isRsp { get { return rspState == RspState.RspSucc || rspState == RspState.RspFail || rspState == RspState.Error; } }
		public bool isRspFailOrError { get { return rspState == RspState.RspFail || rspState == RspState.Error; } }
		public bool isWaitingOrNoStart { get { return rspState == RspState.Waiting || rspState == RspState.NoStart; } }

		private Action<CibaRequest> _onRspSucc;
		private Action<CibaRequest> _onRspFail;

		public CibaRequest()
		{
			rspState = RspState.NoStart;
			rspCode = -1;
			dataRsp = JSONObject.obj;
		}

		public CibaRequest AddRspSucc(Action<CibaRequest> onRsp)
		{
			_onRspSucc += onRsp;
			if (rspState == RspState.RspSucc)
			{
				onRsp(this);
			}
			return this;
		}

		public CibaRequest AddRspFail(Action<CibaRequest> onRsp)
		{
			_onRspFail += onRsp;
			if (isRspFailOrError)
			{
				onRsp(this);
			}
			return this;
		}

		public virtual CibaRequest Start(string api, JSONObject json)
		{
			Begin(api, json);
			Send();
			return this;
		}

		// 进入等待状态，还未发出
		internal void Begin(string api, JSONObject json)
		{
			this.api = api;
			dataReq = json;
			dataRsp = JSONObject.obj;
			rspCode = -1;
			rspState = RspState.Waiting;
			timeReq = DateTime.Now;
		}

		internal void Send()
		{
			timeReq = DateTime.Now;
			GameClient.IOClient.Request(this);
		}

		// 服务器的回复: { code, data }
		internal void OnRsp(JSONObject rsp)
		{
			JSONObject code = rsp.GetField("code");
			if (code == null)
			{
				OnError(RspCode.RspDataParseError);
				return;
			}
			timeRsp = DateTime.Now;
			rspCode = (int)code.n;
			JSONObject data = rsp.GetField("data");
			dataRsp = data != null ? data : JSONObject.obj;
			if (rspCode == RspCode.Succ)
			{
				rspState = RspState.RspSucc;
				if (_onRspSucc != null)
				{
					_onRspSucc(this);
				}
			}
			else
			{
				rspState = RspState.RspFail;
				if (_onRspFail != null)
				{
					_onRspFail(this);
				}
			}
		}

		// 没有回复 (超时，断线): 客户端的错误码
		internal void OnError(int code)
		{
			timeRsp = DateTime.Now;
			rspCode = code;
			rspState = RspState.Error;
			if (_onRspFail != null)
			{
				_onRspFail(this);
			}
		}

		public override string ToString()
		{
			return api + " [" + rspState + " " + rspCode + "] " + dataRsp.ToString();
		}
	}
}
