/*
 * Refill-based chest purchases are refused while part storage is full; this check runs before the
 * network and charge checks.
 */
using UnityEngine;
using WelveNo;

public class RecordCountRecoverChest : RecordCountRecover
{
    public override bool IsReady(out string errorMsg)
    {
        if (WorldData.parts.isFull) {
            errorMsg = CibaLocalization.GetScene("Msg", "PartCapacityLimit");
            return false;
        }

        return base.IsReady(out errorMsg);
    }
}
