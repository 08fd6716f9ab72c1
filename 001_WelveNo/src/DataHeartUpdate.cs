/*
 * Stores the new-mail and PvP defence notice counts from each heartbeat response. A parse failure
 * is reported through GameClient instead of thrown.
 */
using System;
using WelveNo;


public class DataHeartUpdate
{
	public int newMailCount = 0;
	public int pvpDefenceNoticeCount = 0;
	public void OnHeart(CibaRequest require)
	{
		try
		{
			this.newMailCount = (int)require.dataRsp["newMailCount"].n;
			this.pvpDefenceNoticeCount = (int)require.dataRsp["pvpDefenceNoticeCount"].n;
		}
		catch(Exception e)
		{
			GameClient.SetRspDataParseError("DataHeartUpdate.FillDataFromRsp", require, e.Message, e.StackTrace);
		}
	}
}
