/*
 * Fast fight token: always usable; using it opens BattlePirateInfo on the current chapter's page,
 * so chapter 3 gives the page Chapter3.
 */
using AlviTec;
using WelveNo;

public class PlayerItemUse_FastFightToken : IPlayerItemUse
{
    public void Use(CibaNetButton button)
    {
        var chapter = VSWorldData.missionPass.GetChapter();
        var chapterName = "Chapter" + chapter;

        VSLobbyMain.instance.ui.pageManager.Show(chapterName, "BattlePirateInfo");
    }

    public bool UseCheck(CibaNetButton button)
    {
        return true;
    }
}
