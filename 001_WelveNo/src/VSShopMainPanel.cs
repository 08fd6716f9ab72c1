/*
 * Shop window with one scrollable sub-page per product column, filled once with a row for every
 * shop in ShopMain.shopList. _init guards the build, so it happens exactly once, on Start or on
 * the first InitPage, whichever comes first. InitPage can open a named tab and scroll a named
 * product to the top. Update covers the window with a blocking screen while an in-app purchase is
 * running.
 */
using UnityEngine;
using System;
using AlviTec;
using WelveNo;

public class VSShopMainPanel : CibaMultiPageFrame
{
    public GameObject[]         prefabShopItem;
    public CibaFullScreenBlock  iapWaitingScreen;

    bool _init;

    void _Init()
    {
        // Create shop items

        ShopMain.shopList.ForEach(shop => {
            string column = shop.infoShopProduct.showColumn.ToString();
            // A product goes to the sub-page whose name equals its showColumn enum name; products
            // with no matching page get no row.
            int index = Array.FindIndex<CibaMultiPageSub>(this.panelSub, a => a.name == column);
            if (index >= 0) {
                GameObject go;
                // The prefab at the same index as the sub-page is the default. A named
                // itemPanelName is loaded from "GUI/Prefab" instead, falling back to the default
                // when loading fails.
                if (shop.infoShopProduct.itemPanelName == string.Empty) {
                    go = Instantiate(prefabShopItem[index]) as GameObject;
                }
                else {
                    GameObject prefab = CibaResourceManager.instance.LoadAsset<GameObject>("GUI/Prefab", shop.infoShopProduct.itemPanelName);
                    if (prefab != null) {
                        go = Instantiate(prefab) as GameObject;
                    }
                    else {
                        go = Instantiate(prefabShopItem[index]) as GameObject;
                    }
                }
                // Rows go under the sub-page's first child, the content object that InitPage later
                // measures and moves.
                go.transform.SetParent(this.panelSub[index].transform.GetChild(0));
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.one;
                go.GetComponent<VSShopItemPanel>().Init(shop);
            }
        });

        for (int i = 0; i < this.panelSub.Length; i++) {
            // (1,1) is the top-right end of a ScrollRect, so every page starts scrolled to its
            // top.
            this.panelSub[i].GetComponent<UnityEngine.UI.ScrollRect>().normalizedPosition = new Vector2(1, 1);
        }

        _init = true;
    }

    protected void Start()
    {
        if (!_init) {
            _Init();
        }
    }

    public void InitPage(string typeName, object data = null)
    {
        if (!_init) {
            _Init();
        }

        // typeName is matched against sub-page names; an unknown name changes nothing.
        int index = Array.FindIndex(this.panelSub, a => a.name == typeName);
        if (index >= 0) {
            InitPage(index);
            if (data != null) {
                // data must be a product name string. The rows before the matching row are summed
                // as height plus layout spacing, and the content is moved up by that amount.
                // Example: spacing 10 with two 120-high rows before it gives 260.
                string name = (string)data;
                var trans = this.panelSub[currentSelect].transform.GetChild(0);
                float spacing = trans.GetComponent<UnityEngine.UI.VerticalLayoutGroup>().spacing;
                int focus = -1;
                float totalHeight = 0;
                for (int i = 0; i < trans.childCount; i++) {
                    var child = trans.GetChild(i).GetComponent<VSShopItemPanel>();
                    if (child != null && child.shop.infoShopProduct.name == name) {
                        focus = i;
                        break;
                    }
                    totalHeight += spacing + (child.transform as RectTransform).rect.height;
                }
                // If no row matches, the content position is left as it was.
                if (focus >= 0) {
                    RectTransform rect = trans.transform as RectTransform;
                    rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, totalHeight);
                }
            }
            else {
                this.panelSub[currentSelect].GetComponent<UnityEngine.UI.ScrollRect>().normalizedPosition = new Vector2(1, 1);
            }
        }
    }

    protected override void OnToggleValueChange(bool b)
    {
        // Only the first active toggle is handled. Selecting the already current page does
        // nothing, otherwise the panels switch, the new page scrolls to top and the lobby page
        // records the new sub-window name.
        foreach (var t in toggleGroup.ActiveToggles()) {
            for (int i = 0; i < toggle.Length; i++) {
                if (toggle[i] == t && currentSelect != i) {
                    panelSub[currentSelect].ChangeTo(panelSub[i]);
                    panelSub[i].GetComponent<UnityEngine.UI.ScrollRect>().normalizedPosition = new Vector2(1, 1);
                    currentSelect = i;
                    LobbyPageManager.CurPage.ChangeSubWindow(panelSub[i].name, null);
                    VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
                }
            }
            break;
        }
    }

    void Update()
    {
        // Polled every frame, so the blocker follows Shop.inIAP without callbacks.
        if (Shop.inIAP) {
            iapWaitingScreen.Show();
        }
        else {
            iapWaitingScreen.Hide();
        }
    }
}
