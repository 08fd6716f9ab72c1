/*
 * Rebuilds the item list on every Show: old rows are destroyed, all known items are sorted by
 * their sort key, and a row is created for each item that is not auto-hidden or has a count above
 * zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AlviTec;

public class ItemListPanel : MonoBehaviour
{
    public GameObject prefabItemInfo;
    public Transform nodeList;

    public void Show()
    {
        int count;
        for (count = nodeList.childCount - 1; count >= 0; count--)
        {
            Destroy(nodeList.GetChild(count).gameObject);
        }

        var wordItemList = new List<InfoPlayerItem>(InfoPlayerItem.itemDict.Values);
        wordItemList.Sort((a, b) => a.sort.CompareTo(b.sort));
        wordItemList.ForEach(i =>
        {
            if (i.autoHide == false || WorldData.items[i.name] > 0)
            {
                var o = Instantiate(prefabItemInfo);
                // SetParent keeps world position, so the scale is reset to one under the list
                // node.
                o.transform.SetParent(nodeList);
                o.transform.localScale = Vector3.one;
                o.GetComponent<ItemInfoPanel>().Show(i.name, this);
            }
        });
    }

    public void Refresh()
    {
        Show();
    }
}
