/*
 * Each frame, shows player0Building's skill point count in the attached Text, and leaves it
 * unchanged while there is no building.
 */
using UnityEngine;
using UnityEngine.UI;

internal class VS2BattleSkillPointText : MonoBehaviour
{
    private bool start = false;

    private void Update()
    {
        if (VS2BattleMain.instance.player0Building != null)
        {
            GetComponent<Text>().text = VS2BattleMain.instance.player0Building.skillPoint.ToString();
        }
    }
}
