/*
 * Lobby page for the cruise shop; a non-empty sub-label opens that tab in the panel and passes
 * data through.
 */
using UnityEngine;
using UnityEngine.UI;
using WelveNo;

public class VSShopCriusesPage : LobbyPagePanel
{
    public VSShopCruiseMainPanel mainPanel;

    public override void Show(string subLabel, object data, bool newOpenOrGoBack)
    {

        base.Show(subLabel, data, newOpenOrGoBack);
        if (subLabel != string.Empty)
        {
            mainPanel.InitPage(subLabel, data);
        }
    }

}
