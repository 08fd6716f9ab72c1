/*
 * Lowers the unit's defence by a percentage of its base defence for effectTime and restores it on
 * cancel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffDefenceDown : Buff
{
    public int defenceDown;

    public override void OnInit()
    {
        float defenceDownPercent = srcSkill.attr.Get("defenceDownPercent");
        duration = srcSkill.attr.Get("effectTime");
        // Example: defence 80 at 25 percent gives 20, which is subtracted on start and added back
        // on cancel.
        defenceDown = (int)(unitOn.defence * defenceDownPercent / 100f);
    }

    public override void OnCancel()
    {
        unitOn.defenceBuffAdd += defenceDown;
    }

    public override void OnStart()
    {
        unitOn.defenceBuffAdd -= defenceDown;
        BattleTextPopManager.DrawBadState(CibaLocalization.GetScene("DefenceBroker"), unitOn.faction, unitOn.transform.position + new Vector3(0f, unitOn.boundRadius * 2f, 0f), showOutline: true, unitOn.boundRadius);
    }
}
