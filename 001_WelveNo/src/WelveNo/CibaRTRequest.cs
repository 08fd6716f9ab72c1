/*
 * A request handed out by CibaRTRequestManager.Get. Sent at Start when immediatelySend, otherwise
 * with the manager's next Update; the manager keeps its waiting and error state.
 */
namespace WelveNo
{
	using System;

	public class CibaRTRequest : CibaRequest
	{
		private CibaRTRequestManager _manager;
		public bool immediatelySend { get; private set; }

		internal CibaRTRequest(CibaRTRequestManager manager, bool immediatelySend)
		{
			_manager = manager;
			this.immediatelySend = immediatelySend;
		}

		public override CibaRequest Start(string api, JSONObject json)
		{
			Begin(api, json);
			_manager.OnStart(this);
			return this;
		}
	}
}
