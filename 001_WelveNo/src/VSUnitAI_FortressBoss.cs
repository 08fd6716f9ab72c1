/*
 * During a VS battle, keeps a boss fortress in its advancing, non-firing form while it is within
 * 150 units of the battleVSStartPosY edge on the side it moves away from. Otherwise the normal
 * fortress behaviour applies.
 */
using UnityEngine;
public class VSUnitAI_FortressBoss : VSUnitAI_Fortress
{
    protected override bool CmdUpdate_VSMove(VSUnitAI.Cmd cmd, bool firstIn)
    {
	    bool needhide = false;
	    if (VSBattle.isBattleVS)
	    {
		    if (this.moveEndPosY > 0f && unit.position.y < -VSConst.battleVSStartPosY + 150f)
		    {
			    needhide = true;
		    }
		    else if (this.moveEndPosY < 0f && unit.position.y > VSConst.battleVSStartPosY - 150f)
		    {
			    needhide = true;
		    }
	    }

	    if (needhide)
	    {
		    unit.Fire(FireControl.Release);
		    this.unit.MoveTo(new Vector3(this.unit.transform.position.x, this.moveEndPosY, 1f));
		    return true;
	    }
	    
	    // firstIn is forwarded only on frames that are not hidden, so the base class's first-entry
	    // setup runs only when the first frame is not a hidden one.
	    return base.CmdUpdate_VSMove(cmd, firstIn);
    }
}
