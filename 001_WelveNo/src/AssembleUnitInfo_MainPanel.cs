/*
 * Hands one unit to MC_Show on this object and every descendant, and objects without that method
 * are skipped.
 */
using UnityEngine;
public class AssembleUnitInfo_MainPanel : MonoBehaviour
{
    public void Show(AssembleUnit unit)
    {
        BroadcastMessage("MC_Show", unit, SendMessageOptions.DontRequireReceiver);
    }
}
