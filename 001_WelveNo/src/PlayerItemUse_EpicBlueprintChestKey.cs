/*
 * Epic blueprint chest key: always usable; using it opens the shop's Chest tab at the epic
 * blueprint chest.
 */
using AlviTec;
using WelveNo;

public class PlayerItemUse_EpicBlueprintChestKey : IPlayerItemUse
{
    public void Use(CibaNetButton button)
    {
        VSLobbyMain.instance.ui.pageManager.Show("Shop", "Chest", "Chest_EpicBlueprint");
    }

    public bool UseCheck(CibaNetButton button)
    {
        return true;
    }
}
