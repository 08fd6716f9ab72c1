/*
 * Looks up the source's unit by name and hands each driver slot index to the child grid at that
 * index, so the panel needs one child per slot; an unknown unit leaves it untouched.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 单位的驾驶员列表展示
/// </summary>
public class GenericUnitDriverListView : MonoBehaviour
{
    public Transform drvierGridPanel; // 包括孩子 GenericUnitDriverListViewGrid

    public void Init(VS2GenericSource source)
    {
        var unit = source.player.units.Get(source.name);
        if (unit == null)
        {
            return;
        }

        for (int i = 0; i < unit.driverInstall.Count; ++i)
        {
            drvierGridPanel.GetChild(i).GetComponent<GenericUnitDriverListViewGrid>().Init(unit, i);
        }
    }
}
