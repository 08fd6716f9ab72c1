/*
 * Drives a set of stat rows. Awake gathers the direct children that carry a row component, and
 * Show or MC_Show passes one unit to every row.
 */
using UnityEngine;
using System.Collections.Generic;

public class VS2GenericInfo_CharInfoPanel : MonoBehaviour
{
    private List<VS2GenericInfo_CharInfoItem> items = new List<VS2GenericInfo_CharInfoItem>();

    void Awake()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            VS2GenericInfo_CharInfoItem item = transform.GetChild(i).GetComponent<VS2GenericInfo_CharInfoItem>();
            if (item)
            {
                items.Add(item);
            }
        }
    }

    public void Show(Unit unit)
    {
        items.ForEach(x => x.Show(unit));
    }

    public void MC_Show(VS2GenericSource source)
    {
        // Base skills have no unit stats, so every row is hidden.
        if (source.type == GenericType.BaseSkill)
        {
            items.ForEach(x => x.DisableItem());
        }
        else
        {
            // The second argument is true only for Base and Turret sources.
            items.ForEach(x => x.Show(source.unit, source.type == GenericType.Base || source.type == GenericType.Turret));
        }
    }
}
