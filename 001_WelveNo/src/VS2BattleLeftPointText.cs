/*
 * Shows the player building's point value as text every frame, once the building exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

class VS2BattleLeftPointText : MonoBehaviour
{
    private bool start;

    void Update()
    {
        if (VS2BattleMain.instance.player0Building != null)
        {
            GetComponent<Text>().text = VS2BattleMain.instance.player0Building.point.ToString();
        }
    }
}
