/*
 * Keeps one visible lamp per building point. Child 0 is cloned as a template when there are too
 * few children. Children below `point` are enabled and the rest are disabled. The work happens
 * only when `point` differs from the last count seen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

class VS2BattleLeftPointGrid : MonoBehaviour
{
    /// <summary>
    /// Starting at 1 assumes the prefab begins with one active lamp, so a point of 1 at start needs
    /// no change.
    /// </summary>
    private int curCount = 1;

    void Update()
    {
        if (VS2BattleMain.instance.player0Building != null && VS2BattleMain.instance.player0Building.point != curCount)
        {
            int i = 0;

            // For example, a point of 3 with one child clones two more, enables children 0 to 2
            // and disables any beyond. At least one child must exist to serve as the template.
            while(transform.childCount < VS2BattleMain.instance.player0Building.point)
            {
                GameObject gameobject = Instantiate(transform.GetChild(0).gameObject);//增加兵营灯
                gameobject.transform.SetParent(transform);
            }

            for (; i < VS2BattleMain.instance.player0Building.point; ++i)
            {
                if (!transform.GetChild(i).gameObject.activeSelf)
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
            }

            for (; i < transform.childCount; ++i)
            {
                if (transform.GetChild(i).gameObject.activeSelf)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            curCount = VS2BattleMain.instance.player0Building.point;
        }
    }
}
