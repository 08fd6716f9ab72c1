/*
 * Hides this object once the mission whose id is its own name has been passed.
 */
using UnityEngine;

public class VSMissionIcon_Front : MonoBehaviour
{
    private void Start()
    {
        if (VSWorldData.missionPass.IsPass(int.Parse(this.name)))
            this.gameObject.SetActive(false);
    }
}
