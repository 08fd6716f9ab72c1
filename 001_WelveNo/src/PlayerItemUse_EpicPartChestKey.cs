/*
 * Epic part chest key: always usable; using it opens the shop's Chest tab at the epic part chest.
 */
using AlviTec;
using WelveNo;

public class PlayerItemUse_EpicPartChestKey : IPlayerItemUse
{
    public void Use(CibaNetButton button)
    {
        VSLobbyMain.instance.ui.pageManager.Show("Shop", "Chest", "Chest_EpicPart");
    }

    public bool UseCheck(CibaNetButton button)
    {
        return true;
    }
}
