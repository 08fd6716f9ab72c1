/*
 * Shows an unlock hint only for a non-empty item outside the fleet whose player unit data reports
 * it ready to unlock.
 */
using UnityEngine;
using UnityEngine.UI;


public class VS2GenericInfo_UnlockTips : MonoBehaviour
{
    public GameObject tips;

    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty || source.isInFleet)
        {
            tips.SetActive(false);
            return;
        }

        // Assumes the player has unit data under the source name.
        var ready = source.player.units.Get(source.name).isReadyForUnlock;
        tips.SetActive(ready);
	}
}
