using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CibaLibs;
using AlviTec;
using CibaGUI;
using WelveNo;
using VSCore;

public class VSItemPage : LobbyPagePanel
{
	public ItemMainPanel mainPanel;

	public override void Show(string subLabel, object data, bool newOpenOrGoBack)
	{
		base.Show(subLabel, data, newOpenOrGoBack);

		mainPanel.Show();
	}
}
