/*
 * Daily-limited part purchases are refused when part storage can't take addCount more parts. This
 * is checked before the network and daily limit checks.
 */
using UnityEngine;
using WelveNo;

public class RecordDailyLimitPart : RecordDailyLimit
{
    public override bool IsReady(out string errorMsg)
    {
        if (WorldData.parts.IsFull(addCount)) {
            errorMsg = CibaLocalization.GetScene("Msg", "PartCapacityLimit");
            return false;
        }

        return base.IsReady(out errorMsg);
    }
}
