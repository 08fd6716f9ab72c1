/*
 * Shop record for the VIP product, driven by the topUp.contract1 flag rather than by stored data.
 * Once the flag is set the product shows a bought text, is disabled and cannot be bought.
 */
using UnityEngine;
using System;
using WelveNo;

public class RecordVip : ShopRecordController
{
    public override string GetStateDesc()
	{
        if (VSWorldData.topUp.contract1) {
			return CibaLocalization.Get(5, "Default", "Bought");
		}
		
		return string.Empty;
	}
	
	public override bool IsShow()
	{
		return true;
	}
	
	public override bool IsEnable()
    {
		if (VSWorldData.topUp.contract1) {
			return false;
		}
		
		return true;
    }
	
    public override bool IsReady(out string errorMsg)
    {
        if (VSWorldData.topUp.contract1) {
            errorMsg = CibaLocalization.Get(5, "Default", "Bought");
            return false;
        }

        errorMsg = string.Empty;
        return true;
    }

    /// <summary>
    /// Empty, since nothing here depends on time.
    /// </summary>
    public override void OnTimeUpdate(DateTime time)
    {
    }
}
