/*
 * Tabbed panel listing the cruise shops, where each tab is a scroll view named after a product
 * showColumn and is filled once with one item per shop. InitPage switches tab and can scroll to a
 * product by name. A full-screen block covers the panel while a purchase flow is pending.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using AlviTec;


public class VSShopCruiseMainPanel : CibaMultiPageFrame
{
    public GameObject[] prefabShopItem;
    public CibaFullScreenBlock iapWaitingScreen;

    private bool _init = false;
    /// <summary>
    /// Products whose showColumn names no tab are skipped. The item prefab is the product's own
    /// itemPanelName when it loads, else the default prefab at the tab's index, so prefabShopItem
    /// must line up with panelSub.
    /// </summary>
    private void _Init()
    {
        ShopMain.shopCruiseList.ForEach(delegate (Shop shop)
        {
            string showColumn = shop.infoShopProduct.showColumn.ToString();
            int i = Array.FindIndex(panelSub, a => a.name == showColumn);
            if (i >= 0)
            {
                GameObject item;
                if (shop.infoShopProduct.itemPanelName != string.Empty)
                {
                    GameObject go = CibaResourceManager.instance.LoadAsset<GameObject>("GUI/Prefab", shop.infoShopProduct.itemPanelName);
                    if (go != null)
                        item = GameObject.Instantiate(go);
                    else
                        item = GameObject.Instantiate(prefabShopItem[i]);
                }
                else
                    item = GameObject.Instantiate(prefabShopItem[i]);

                // Items go under the tab's first child, the layout content; a normalizedPosition
                // of (1,1) later puts each scroll view at its top.
                item.transform.SetParent(panelSub[i].transform.GetChild(0));
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.one;

                item.GetComponent<VSShopItemPanel>().Init(shop);
            }
        });

        for (int i = 0; i < panelSub.Length; i++)
        {
            panelSub[i].GetComponent<ScrollRect>().normalizedPosition = new Vector2(1, 1);
        }

        _init = true;
    }
    /// <summary>
    /// Start and InitPage each build the items on first use, whichever runs first.
    /// </summary>
    protected void Start()
    {
        if (!_init)
        {
            _Init();
        }
    }

    public void InitPage(string typeName, object data = null)
    {
        if (!_init)
        {
            _Init();
        }

        int i = Array.FindIndex(panelSub, a => a.name == typeName);
        if (i >= 0)
        {
            InitPage(i);

            if (data != null)//直接定位到某个商品
            {
                // data must be the product name as a string. The heights of the items before the
                // match, plus spacing, add up: two 200-high items with spacing 10 give 420. The
                // content's anchored y is set to that total, and nothing moves if no item matches.
                var id = (string)data;
                var layoutGroup = panelSub[currentSelect].transform.GetChild(0);
                float space = layoutGroup.GetComponent<VerticalLayoutGroup>().spacing;
                int targetId = -1;
                float locationHeight = 0f;
                for (int index = 0; index < layoutGroup.childCount; index++)
                {
                    var panel = layoutGroup.GetChild(index).GetComponent<VSShopItemPanel>();
                    if (panel!=null && panel.shop.infoShopProduct.name == id)
                    {
                        targetId = index;
                        break;
                    }
                    else
                    {
                        locationHeight += (space + panel.transform.GetComponent<RectTransform>().rect.height);
                    }
                }
                if (targetId >= 0)
                {
                    var bg = layoutGroup.transform as RectTransform;
                        bg.anchoredPosition = new Vector2(bg.anchoredPosition.x, locationHeight);
                }

            }
            else
                panelSub[currentSelect].GetComponent<ScrollRect>().normalizedPosition = new Vector2(1, 1);
        }
    }

    /// <summary>
    /// Only the first active toggle is checked, and clicking the current tab does nothing. Choosing
    /// a new tab switches to it, scrolls it to the top and plays a click.
    /// </summary>
    protected override void OnToggleValueChange(bool b)
    {
        foreach (Toggle t in toggleGroup.ActiveToggles())
        {
            for (int i = 0; i < toggle.Length; i++)
            {
                if (toggle[i] == t && currentSelect != i)
                {
                    panelSub[currentSelect].ChangeTo(panelSub[i]);
                    panelSub[i].GetComponent<ScrollRect>().normalizedPosition = new Vector2(1, 1);
                    currentSelect = i;
                    VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
                }
            }
            break;
        }
    }

    /// <summary>
    /// Covers the panel whenever Shop.inIAP is set, which includes video waits and server
    /// confirmations as well as store purchases.
    /// </summary>
    private void Update()
    {
        if (Shop.inIAP)
            iapWaitingScreen.Show();
        else
            iapWaitingScreen.Hide();
    }
}
