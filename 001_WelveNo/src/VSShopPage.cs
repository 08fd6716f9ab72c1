/*
 * Lobby shop page that passes a non-empty sub label and its data to the main panel to open that
 * tab.
 */
using WelveNo;
using UnityEngine;
using UnityEngine.UI;

public class VSShopPage : LobbyPagePanel
{
    public VSShopMainPanel mainPanel; 

    public override void Show(string subLabel, object data, bool newOpenOrGoBack)
    {
        base.Show(subLabel, data, newOpenOrGoBack);
        if (subLabel != string.Empty) {
            mainPanel.InitPage(subLabel, data);
        }
    }
}
