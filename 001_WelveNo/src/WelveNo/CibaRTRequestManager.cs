/*
 * Hands out the RT requests (answered at once, the caller handles a failure from the server) and
 * sends those that are not sent immediately with its next Update. A request that gets no reply at
 * all (negative code) puts the manager in the error state that GameClient reads, until Clear.
 */
namespace WelveNo
{
	using System.Collections.Generic;
	using UnityEngine;

	public class CibaRTRequestManager : MonoBehaviour
	{
		// 已开始，还未回复的请求
		private List<CibaRTRequest> _requests = new List<CibaRTRequest>();
		// 下一帧发出的请求
		private List<CibaRTRequest> _sendQueue = new List<CibaRTRequest>();

		public bool rspError { get; private set; }
		public int rspCode { get; private set; }
		public string errorMsg { get; private set; }
		public bool inRspWaiting { get { return _requests.Exists(r => r.rspState == RspState.Waiting); } }

		public static CibaRTRequestManager Create(GameObject go)
		{
			return go.AddComponent<CibaRTRequestManager>();
		}

		public CibaRTRequest Get(bool immediatelySend)
		{
			CibaRTRequest request = new CibaRTRequest(this, immediatelySend);
			request.AddRspFail(OnRspFail);
			return request;
		}

		public void Clear()
		{
			_requests.Clear();
			_sendQueue.Clear();
			rspError = false;
			rspCode = -1;
			errorMsg = string.Empty;
		}

		internal void OnStart(CibaRTRequest request)
		{
			_requests.Add(request);
			if (request.immediatelySend)
			{
				request.Send();
			}
			else
			{
				_sendQueue.Add(request);
			}
		}

		void OnRspFail(CibaRequest request)
		{
			if (request.rspCode < 0 && !rspError)
			{
				rspError = true;
				rspCode = request.rspCode;
				errorMsg = RspCode.GetMsg(rspCode);
			}
		}

		void Update()
		{
			_requests.RemoveAll(r => r.isRsp);
			if (_sendQueue.Count > 0)
			{
				List<CibaRTRequest> sending = new List<CibaRTRequest>(_sendQueue);
				_sendQueue.Clear();
				sending.ForEach(r => r.Send());
			}
		}
	}
}
