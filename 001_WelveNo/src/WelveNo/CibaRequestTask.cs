/*
 * One step of a CibaRequestTaskList (the login and its pulls): the message, the function that makes
 * its JSON when the step starts (so it carries what the steps before have set, e.g. the token),
 * and its callbacks.
 */
namespace WelveNo
{
	using System;

	public class CibaRequestTask : CibaRequest
	{
		private string _api;
		private Func<JSONObject> _genReq;

		public CibaRequestTask(string api, Func<JSONObject> genReq, Action<CibaRequest> onRspSucc = null, Action<CibaRequest> onRspFail = null)
		{
			_api = api;
			_genReq = genReq;
			if (onRspSucc != null)
			{
				AddRspSucc(onRspSucc);
			}
			if (onRspFail != null)
			{
				AddRspFail(onRspFail);
			}
		}

		public CibaRequest Start()
		{
			return Start(_api, _genReq());
		}
	}
}
