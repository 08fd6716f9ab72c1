/// <summary>
/// Lobby page that runs the base page setup, then shows its settlement panel for the given
/// sub-label.
/// </summary>
public class VSSettlementPage : LobbyPagePanel
{
	public VSSettlementPanel mainPanel;

	public override void Show(string subLabel, object data, bool newOpenOrGoBack)
	{
		base.Show(subLabel, data, newOpenOrGoBack);
		mainPanel.Show(subLabel);
	}
}
