/*
 * Keeps a unit passive: its move tick never moves, aims or fires it.
 */
using UnityEngine;

public class VSUnitAI_Stone : VSUnitAI
{
    public VSUnitAI_Stone()
    {
    }

    protected override bool CmdUpdate_VSMove(Cmd cmd, bool firstIn)
	{
        
		return true;
    }
}
