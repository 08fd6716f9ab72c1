// Stand-in for the SocketIO Unity plug-in's event: its name and its data (may be null).
namespace SocketIO
{
	public class SocketIOEvent
	{
		public string name { get; private set; }
		public JSONObject data { get; private set; }

		public SocketIOEvent(string name, JSONObject data)
		{
			this.name = name;
			this.data = data;
		}
	}
}
