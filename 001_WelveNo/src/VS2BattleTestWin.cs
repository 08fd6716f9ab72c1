/*
 * Debug button that forces a win by calling BaseDestroy(1) on the versus battle and GameWin(2f) on
 * the cruise battle, for whichever of them exists.
 */
using UnityEngine;
using UnityEngine.UI;

internal class VS2BattleTestWin : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(this.OnClick);
    }

    private void OnClick()
    {
        if (VS2BattleMain.instance != null)
        {
            VS2BattleMain.instance.BaseDestroy(1);
        }
        if (VSBattleCruiseMain.instance != null)
        {
            VSBattleCruiseMain.instance.GameWin(2f);
        }
    }
}
