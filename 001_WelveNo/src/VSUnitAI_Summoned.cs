/*
 * Base for summoned units: Init caches the summoner's VSUnitAI_Summoner before base Init, so
 * summoner must be non-null.
 */
using UnityEngine;

public class VSUnitAI_Summoned : VSUnitAI
{
    protected VSUnitAI_Summoner _summoner;

    public VSUnitAI_Summoned()
    {
    }

    public override void Init(Unit enemyBase, int player, int chl, Unit summoner)
    {
        _summoner = summoner.GetComponent<VSUnitAI_Summoner>();
        base.Init(enemyBase, player, chl, summoner);
    }
}
