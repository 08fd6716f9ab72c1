/*
 * Driver slot key: always usable; using it opens the Fleet page.
 */
using AlviTec;
using WelveNo;

public class PlayerItemUse_DriverSlotKey : IPlayerItemUse
{
    public void Use(CibaNetButton button)
    {
        VSLobbyMain.instance.ui.pageManager.Show("Fleet");
    }

    public bool UseCheck(CibaNetButton button)
    {
        return true;
    }
}
