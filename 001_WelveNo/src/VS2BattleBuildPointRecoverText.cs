/*
 * Draws the player building's total build-point recovery speed as a row of bar characters,
 * refreshed every frame once the building exists.
 */
using UnityEngine;
using UnityEngine.UI;

class VS2BattleBuildPointRecoverText : MonoBehaviour
{
    void Update()
    {
        if (VS2BattleMain.instance.player0Building == null)
        {
            return;
        }
        var z = VS2BattleMain.instance.player0Building.recoverSpeed + VS2BattleMain.instance.player0Building.techSkillRecoverSpeedAdd;
        var z2 = VS2BattleMain.instance.player0Building.captureRecoverSpeedAdd + VS2BattleMain.instance.player0Building.buffRecoverSpeedAdd;
        // The four speeds are summed, and 2.5 maps to 36 bars. A total of 1.25 gives 18 bars, and
        // a negative total gives none.
        int barCount = (int)((z + z2) / 2.5f * 36);
        string text = string.Empty;
        for (int i = 0; i < barCount; i++)
        {
            text += "|";
        }
        GetComponent<Text>().text = text;
    }
}
