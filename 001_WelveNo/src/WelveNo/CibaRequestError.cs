/*
 * A request that failed before it was sent (the data to send did not check out): it is in the
 * Error state from the start, so the failure callbacks added to it run at once.
 */
namespace WelveNo
{
	public class CibaRequestError : CibaRequest
	{
		public CibaRequestError(string errorMsg)
		{
			CibaLog.Warning("CibaRequestError: " + errorMsg);
			api = string.Empty;
			OnError(RspCode.ClientDataCheckError);
		}
	}
}
