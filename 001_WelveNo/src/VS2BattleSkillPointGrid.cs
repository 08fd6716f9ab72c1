/*
 * Shows the building's skill points as coloured pips. Held points come first in `colorHold`, then
 * usable points in `colorUserable`, and every remaining child is hidden. The layout is rebuilt
 * only when either count changes. Both counts start at -1, so the first frame always builds it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

class VS2BattleSkillPointGrid : MonoBehaviour
{
    public Color colorUserable;
    public Color colorHold;

    private int curCountUserable = -1;
    private int curCountHold = -1;

    void Update()
    {
        if (VS2BattleMain.instance.player0Building == null) return;

        var building = VS2BattleMain.instance.player0Building;

        if (building.skillPoint == curCountUserable
            && building.skillPointHold == curCountHold)
            return;

        int i = 0;
        int j = 0;

        // Child 0 is cloned until the total of held and usable points fits, so at least one child
        // must exist.
        while (transform.childCount < building.skillPoint + building.skillPointHold)
        {
            var gameobject = Instantiate(transform.GetChild(0).gameObject);
            gameobject.transform.SetParent(transform);
        }

        for (i = 0; i < building.skillPointHold; ++i)
        {
            if (!transform.GetChild(i).gameObject.activeSelf)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }

            transform.GetChild(i).GetComponent<Image>().color = colorHold;
        }

        // With 2 held and 3 usable points, children 0 and 1 get the hold colour, 2 to 4 get the
        // usable colour, and children from 5 onward are hidden.
        j = building.skillPointHold;

        for (i = 0; i < building.skillPoint; ++i)
        {
            if (!transform.GetChild(j + i).gameObject.activeSelf)
            {
                transform.GetChild(j + i).gameObject.SetActive(true);
            }

            transform.GetChild(j + i).GetComponent<Image>().color = colorUserable;
        }
        j += building.skillPoint;

        for (i = j; i < transform.childCount; ++i)
        {
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        curCountUserable = building.skillPoint;
        curCountHold = building.skillPointHold;
    }
}
