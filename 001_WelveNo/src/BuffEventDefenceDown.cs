/*
 * Subtracts an amount fixed at init from the unit's defence bonus on start and adds it back on
 * cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffEventDefenceDown : Buff
{
    public int defenceDown;

    public override void OnInit()
    {
        defenceDown = unitOn.defence * 0;
    }

    public override void OnCancel()
    {
        unitOn.defenceBuffAdd += defenceDown;
    }

    public override void OnStart()
    {
        unitOn.defenceBuffAdd -= defenceDown;
    }
}
