/*
 * Draws the player building's total skill-point recovery speed as a row of bar characters each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

class VS2BattleSkillPointRecoverText : MonoBehaviour
{
    void Update()
    {
        var z = VS2BattleMain.instance.player0Building.skillRecoverSpeed + VS2BattleMain.instance.player0Building.techSkillRecoverSpeedAdd;
        var z2 = VS2BattleMain.instance.player0Building.captureSkillRecoverSpeedAdd + VS2BattleMain.instance.player0Building.buffSkillRecoverSpeedAdd;
        // The four speeds are summed, and each 1.0 of speed gives 36 bars. A total of 0.5 gives 18
        // bars, and a negative total gives none.
        int barCount = (int)((z + z2) / 1f * 36);
        string text = string.Empty;
        for (int i = 0; i < barCount; i++)
        {
            text += "|";
        }
        GetComponent<Text>().text = text;
    }
}
