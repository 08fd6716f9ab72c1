/*
 * Raises defence by twice its base value while active. The stored amount is negative, so
 * subtracting it adds defence.
 */
using UnityEngine;

public class BuffEventDefenceUp : Buff
{
    public int defenceDown;

    public override void OnInit()
    {
        // Example: defence 50 stores -100. Start adds 100 and cancel removes it.
        defenceDown = -unitOn.defence * 2;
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
