/*
 * The socket to the game server (socket.io through the SocketIO plug-in). The address is the
 * setting GameServer.URL of the server INI (Data/Net/Server). Requests are sent with an ack; the
 * ack is the reply. Requests made before the connection is open wait for it. A request that gets
 * no reply within reqAckTimeout fails with RspCode.RspTimeout; ClearReqAck fails the waiting ones
 * (after a disconnect). Before the application quits, onBeforQuitClose runs and the socket closes.
 */
namespace WelveNo
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using SocketIO;

	public class WelveNoClient : MonoBehaviour
	{
		public const float reqAckTimeout = 30.0f;

		public Action onConnected;
		public Action onDisconnected;
		public Action onPingTimeout;
		public Action onBeforQuitClose;
		public Action onError;

		public bool isConnetOK { get { return _socket != null && _socket.IsConnected; } }

		private SocketIOComponent _socket;
		// 已发出，等待回复的请求
		private List<CibaRequest> _reqAck = new List<CibaRequest>();
		// 等待连接后发出的请求
		private List<CibaRequest> _reqQueue = new List<CibaRequest>();

		public static WelveNoClient Create(bool autoConnect, GameObject go)
		{
			WelveNoClient client = go.AddComponent<WelveNoClient>();
			client._socket = go.AddComponent<SocketIOComponent>();
			client._socket.url = CibaServerINI.instance.Get("GameServer.URL", string.Empty);
			client._socket.On("open", client.OnOpen);
			client._socket.On("close", client.OnClose);
			client._socket.On("error", client.OnSocketError);
			if (autoConnect)
			{
				client._socket.Connect();
			}
			return client;
		}

		// 不需要回复的消息
		public void Notice(string api, JSONObject json)
		{
			if (isConnetOK)
			{
				_socket.Emit(api, json);
			}
		}

		internal void Request(CibaRequest request)
		{
			if (!isConnetOK)
			{
				_reqQueue.Add(request);
				return;
			}
			_reqAck.Add(request);
			_socket.Emit(request.api, request.dataReq, rsp =>
			{
				if (_reqAck.Remove(request))
				{
					request.OnRsp(rsp);
				}
			});
		}

		public void ClearReqAck(bool clearReqQueue)
		{
			List<CibaRequest> failed = new List<CibaRequest>(_reqAck);
			_reqAck.Clear();
			failed.ForEach(r => r.OnError(RspCode.Disconnected));
			if (clearReqQueue)
			{
				failed = new List<CibaRequest>(_reqQueue);
				_reqQueue.Clear();
				failed.ForEach(r => r.OnError(RspCode.ReqNotSent));
			}
		}

		public void Close()
		{
			_socket.Close();
		}

		void OnOpen(SocketIOEvent e)
		{
			if (onConnected != null)
			{
				onConnected();
			}
			List<CibaRequest> queue = new List<CibaRequest>(_reqQueue);
			_reqQueue.Clear();
			queue.ForEach(Request);
		}

		void OnClose(SocketIOEvent e)
		{
			if (e.data != null && e.data["reason"] != null && e.data["reason"].str == "ping timeout" && onPingTimeout != null)
			{
				onPingTimeout();
			}
			if (onDisconnected != null)
			{
				onDisconnected();
			}
		}

		void OnSocketError(SocketIOEvent e)
		{
			if (onError != null)
			{
				onError();
			}
		}

		void Update()
		{
			DateTime now = DateTime.Now;
			List<CibaRequest> timeout = _reqAck.FindAll(r => (now - r.timeReq).TotalSeconds > reqAckTimeout);
			timeout.ForEach(r =>
			{
				_reqAck.Remove(r);
				r.OnError(RspCode.RspTimeout);
			});
		}

		void OnApplicationQuit()
		{
			if (isConnetOK)
			{
				if (onBeforQuitClose != null)
				{
					onBeforQuitClose();
				}
				Close();
			}
		}
	}
}
