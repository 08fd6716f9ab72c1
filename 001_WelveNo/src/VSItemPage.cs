/*
 * Lobby page that runs the base page display and then shows its item main panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AlviTec;
using WelveNo;

public class VSItemPage : LobbyPagePanel
{
	public ItemMainPanel mainPanel;

	public override void Show(string subLabel, object data, bool newOpenOrGoBack)
	{
		base.Show(subLabel, data, newOpenOrGoBack);

		mainPanel.Show();
	}
}
