/*
 * Holds the player's VIP level, top-up points and the state of two contracts, each with an active
 * flag, a can-sign flag, points and an end time. Pull sends a topUp.pull request with
 * FillDataFromRsp as the callback, which copies each field from the topUp object and sets init.
 * Refresh then updates the contract flags locally against network time between pulls.
 */
using WelveNo;
using System;

public class DataTopUp
{
    public int vipLevel;
    public int topUpPoint;
    public bool contract1;
    public bool contract2;
    public bool contract1CanSign;
    public bool contract2CanSign;
    public DateTime contract1End;
    public DateTime contract2End;
    public int contract1Point;
    public int contract2Point;

	public const string dataTarget = "topUp";
	public bool init;
		
#region Data
	public DataTopUp()
	{
	}	

	public void FillDataFromRsp(CibaRequest require)
	{
		try
		{
			// Without topUp all fields stay as they were; an exception part way through keeps the
			// fields already read and leaves init unchanged.
			if(!require.dataRsp.HasField(DataTopUp.dataTarget))
				return;
            vipLevel = (int)require.dataRsp[dataTarget]["vipLevel"].n;
            topUpPoint = (int)require.dataRsp[dataTarget]["topUpPoint"].n;
            contract1 = require.dataRsp[dataTarget]["contract1"].b;
            contract2 = require.dataRsp[dataTarget]["contract2"].b;
            contract1CanSign = require.dataRsp[dataTarget]["contract1CanSign"].b;
            contract2CanSign = require.dataRsp[dataTarget]["contract2CanSign"].b;
            contract1Point = (int)require.dataRsp[dataTarget]["contract1Point"].n;
            contract2Point = (int)require.dataRsp[dataTarget]["contract2Point"].n;
            contract1End = CibaDateTime.TimestampToDateTime(require.dataRsp[dataTarget]["contract1EndTS"].str);
            contract2End = CibaDateTime.TimestampToDateTime(require.dataRsp[dataTarget]["contract2EndTS"].str);
			init = true;
		}
		catch(Exception e)
		{	
			GameClient.SetRspDataParseError("DataTopUp.FillDataFromRsp", require, e.Message, e.StackTrace);	
		}
	}

	public CibaRequest Pull()
	{
		return GameClient.ANRequestManager.Add("topUp.pull", GameClient.GenReqJson(), FillDataFromRsp);
	}
#endregion

#region Update
    public void Refresh()
    {
        // Without a valid network time no flag changes.
        if (!CibaNetworkTime.isStateOK)
            return;

        if (contract1)
        {
            // An unset or passed end time ends the contract; an end on day 30 checked on day 31
            // clears contract1.
            if (CibaDateTime.IsNoInitTime(contract1End) || CibaNetworkTime.time > contract1End)
            {
                contract1 = false;
            }
            // Signing opens ContractExtensionAdvanceDay days before the end: with 3 days and an
            // end on day 30 it opens after day 27. Refresh only turns this flag on.
            DateTime dateAdvance = contract1End.AddDays(-ConfigTopUp._.ContractExtensionAdvanceDay);
            if(!contract1CanSign && CibaNetworkTime.time > dateAdvance){
                contract1CanSign = true;
            }
        }
        // Contract 2 follows the same rules on its own fields.
        if (contract2)
        {
            if (CibaDateTime.IsNoInitTime(contract2End) || CibaNetworkTime.time > contract2End)
            {
                contract2 = false;
            }
            DateTime dateAdvance = contract2End.AddDays(-ConfigTopUp._.ContractExtensionAdvanceDay);
            if (!contract2CanSign && CibaNetworkTime.time > dateAdvance)
            {
                contract2CanSign = true;
            }
        }
    }
#endregion
	
}
