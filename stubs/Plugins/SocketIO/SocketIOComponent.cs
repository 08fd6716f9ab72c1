// Stand-in for the SocketIO Unity plug-in's socket component: a socket.io client over the NuGet
// package SocketIOClient. JSON data goes out and comes back as JSONObject. The connection events
// are "open", "close" (data: { reason }) and "error"; they and the acks arrive on SocketIOClient's
// threads and run on the loop thread (UnityPlayerLoop.Post). After a connection is lost or fails,
// it connects again every reconnectDelay seconds until Close.
namespace SocketIO
{
	using System;
	using System.Collections.Generic;
	using System.Text.Json;
	using System.Threading.Tasks;
	using UnityEngine;
	using SocketIOClient;
	using SocketIOClient.Common;

	public class SocketIOComponent : MonoBehaviour
	{
		public string url;
		public float reconnectDelay = 5.0f;

		public bool IsConnected { get; private set; }

		private SocketIOClient.SocketIO _socket;
		private bool _keepConnected;
		private float _reconnectTimer;
		private Dictionary<string, Action<SocketIOEvent>> _handlers = new Dictionary<string, Action<SocketIOEvent>>();

		public void On(string ev, Action<SocketIOEvent> callback)
		{
			Action<SocketIOEvent> handler;
			_handlers.TryGetValue(ev, out handler);
			_handlers[ev] = handler + callback;
		}

		public void Connect()
		{
			_keepConnected = true;
			if (_socket != null)
			{
				return;
			}
			SocketIOClient.SocketIO socket = new SocketIOClient.SocketIO(new Uri(url), new SocketIOOptions
			{
				Reconnection = false,
				Transport = TransportProtocol.WebSocket,
			});
			_socket = socket;
			socket.OnConnected += (sender, e) => UnityPlayerLoop.Post(() =>
			{
				if (socket == _socket)
				{
					IsConnected = true;
					Raise("open", null);
				}
			});
			socket.OnDisconnected += (sender, reason) => UnityPlayerLoop.Post(() => Lost(socket, reason));
			socket.OnError += (sender, msg) => UnityPlayerLoop.Post(() =>
			{
				if (socket == _socket)
				{
					Raise("error", null);
				}
			});
			socket.ConnectAsync().ContinueWith(t =>
			{
				if (t.IsFaulted)
				{
					UnityPlayerLoop.Post(() =>
					{
						if (socket == _socket)
						{
							Debug.LogWarning("SocketIO: connect to " + url + " failed: " + t.Exception.InnerException.Message);
							Raise("error", null);
							Lost(socket, "connect failed");
						}
					});
				}
			});
		}

		public void Close()
		{
			_keepConnected = false;
			if (_socket != null)
			{
				Lost(_socket, "io client disconnect");
			}
		}

		public void Emit(string ev, JSONObject data)
		{
			Watch(_socket.EmitAsync(ev, new object[] { ToJson(data) }));
		}

		public void Emit(string ev, JSONObject data, Action<JSONObject> action)
		{
			Watch(_socket.EmitAsync(ev, new object[] { ToJson(data) }, ack =>
			{
				string text = ack.GetValue<JsonElement>(0).GetRawText();
				UnityPlayerLoop.Post(() => action(new JSONObject(text)));
				return Task.CompletedTask;
			}));
		}

		void Lost(SocketIOClient.SocketIO socket, string reason)
		{
			if (socket != _socket)
			{
				return;
			}
			_socket = null;
			bool wasConnected = IsConnected;
			IsConnected = false;
			socket.DisconnectAsync().ContinueWith(t => socket.Dispose());
			_reconnectTimer = reconnectDelay;
			if (wasConnected)
			{
				JSONObject data = JSONObject.obj;
				data.AddField("reason", reason);
				Raise("close", data);
			}
		}

		void Raise(string ev, JSONObject data)
		{
			Action<SocketIOEvent> handler;
			if (_handlers.TryGetValue(ev, out handler) && handler != null)
			{
				handler(new SocketIOEvent(ev, data));
			}
		}

		static JsonElement ToJson(JSONObject data)
		{
			using (JsonDocument doc = JsonDocument.Parse(data.ToString()))
			{
				return doc.RootElement.Clone();
			}
		}

		void Watch(Task emit)
		{
			emit.ContinueWith(t => UnityPlayerLoop.Post(() => Debug.LogWarning("SocketIO: emit failed: " + t.Exception.InnerException.Message)), TaskContinuationOptions.OnlyOnFaulted);
		}

		void Update()
		{
			if (_keepConnected && _socket == null)
			{
				_reconnectTimer -= Time.unscaledDeltaTime;
				if (_reconnectTimer <= 0.0f)
				{
					Connect();
				}
			}
		}

		void OnDestroy()
		{
			Close();
		}
	}
}
