/*
 * The queue of the AN requests, the ones that carry the client's changes: sent one after another
 * in the order they were added, each once the one before has answered. Any failure puts the
 * manager in the error state that GameClient reads and holds the rest of the queue until Clear.
 */
namespace WelveNo
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class CibaANRequestManager : MonoBehaviour
	{
		public static CibaANRequestManager instance { get; private set; }

		private Queue<CibaRequest> _queue = new Queue<CibaRequest>();
		// 已发出，等待回复的请求
		private CibaRequest _sending;

		public bool rspError { get; private set; }
		public int rspCode { get; private set; }
		public string errorMsg { get; private set; }
		public bool inRspWaiting { get { return _sending != null; } }
		public bool inBusy { get { return _sending != null || _queue.Count > 0; } }
		public bool isReady { get { return !inBusy && !rspError; } }

		public static CibaANRequestManager Create(GameObject go)
		{
			instance = go.AddComponent<CibaANRequestManager>();
			return instance;
		}

		public CibaRequest Add(string api, JSONObject json, Action<CibaRequest> onRsp = null)
		{
			CibaRequest request = new CibaRequest();
			request.Begin(api, json);
			if (onRsp != null)
			{
				request.AddRspSucc(onRsp);
			}
			request.AddRspSucc(OnRspSucc);
			request.AddRspFail(OnRspFail);
			_queue.Enqueue(request);
			_SendNext();
			return request;
		}

		public void Clear()
		{
			_queue.Clear();
			_sending = null;
			rspError = false;
			rspCode = -1;
			errorMsg = string.Empty;
		}

		void _SendNext()
		{
			if (_sending != null || rspError || _queue.Count == 0)
			{
				return;
			}
			_sending = _queue.Dequeue();
			_sending.Send();
		}

		void OnRspSucc(CibaRequest request)
		{
			if (request != _sending)
			{
				return;
			}
			_sending = null;
			_SendNext();
		}

		void OnRspFail(CibaRequest request)
		{
			if (request != _sending)
			{
				return;
			}
			_sending = null;
			if (!rspError)
			{
				rspError = true;
				rspCode = request.rspCode;
				errorMsg = RspCode.GetMsg(rspCode) + " (" + request.api + ")";
			}
		}
	}
}
