/*
 * Applies the assigned main adjuster's sizing to this object's camera on Awake.
 */
using UnityEngine;
[ExecuteInEditMode]
public class VSBattleCameraAdjustFollower : MonoBehaviour
{
    public VSBattleCameraAdjust main;
    void Awake()
    {
        main.Set(GetComponent<Camera>());
    }
}
