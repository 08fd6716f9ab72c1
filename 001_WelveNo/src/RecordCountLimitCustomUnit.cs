/*
 * Adds a custom unit capacity check on top of the lifetime purchase limit. Buying is refused when
 * the player already owns as many custom units as the capacity allows.
 */
using UnityEngine;
using WelveNo;

public class RecordCountLimitCustomUnit : RecordCountLimit
{
    public override bool IsReady(out string errorMsg)
    {
        // The count limit is checked first, so its error message is the one returned when both
        // checks fail.
        if (!base.IsReady(out errorMsg)) {
            return false;
        }

        if (WorldData.customUnits.count >= WorldData.playerInfo.customUnitCapacity) {
            errorMsg = CibaLocalization.FormatSceneType("Msg", "CustomUnitCapacityLimit", WorldData.playerInfo.customUnitCapacity);
            return false;
        }

        errorMsg = string.Empty;
        return true;
    }
}
