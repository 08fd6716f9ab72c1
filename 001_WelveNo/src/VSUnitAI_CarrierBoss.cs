/*
 * Summoning boss that releases fire and advances toward moveEndPosY while inside the 150-unit VS
 * start band. Everywhere else it uses the inherited VSUnitAI_Summoner movement, so summoning and
 * targeting follow that class.
 */
using UnityEngine;

public class VSUnitAI_CarrierBoss : VSUnitAI_Summoner
{
    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
    {
        bool hit = false;

        if(VSBattle.isBattleVS)
        {
            if(moveEndPosY > 0 && unit.position.y < -VSConst.battleVSStartPosY + 150)
            {
                hit = true;
            }
            else if(moveEndPosY < 0 && unit.position.y > VSConst.battleVSStartPosY - 150)
            {
                hit = true;
            }
        }

        if(hit)
        {
            unit.Fire(FireControl.Release);
            unit.MoveTo(new Vector3(unit.transform.position.x, moveEndPosY, 1));
            return true;
        }

        return base.CmdUpdate_VSMove(cmd, firstIn);
    }
}
