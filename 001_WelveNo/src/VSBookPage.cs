/*
 * Lobby page that runs the base page setup first and then hands its sub label to the book panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSBookPage : LobbyPagePanel
{
    public BookMainPanel mainPanel;

    public override void Show(string subLabel, object data, bool newOpenOrGoBack)
    {
        base.Show(subLabel, data, newOpenOrGoBack);
        mainPanel.Show(subLabel);
    }
}
