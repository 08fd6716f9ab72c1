/*
 * Fills the endless status panel from the endless data: planet agent, level id, an info text, the
 * remaining battle count and the best level. With no battles left, the info shows a loss message
 * and the counter is hidden. Otherwise the info lists localized enemy messages and mission events.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSEndlessPlanetState : MonoBehaviour
{
    public CibaTextLocalize     textPlanetAgentName;
    public CibaTextLocalize     textPlanetId;
    public Text                 textInfo;
    public Text                 textCounter;
    public Text                 textBestLevel;

    public void Show()
    {
        textPlanetAgentName.Refresh(VSWorldData.endless.plantAgentId.ToString());
        textPlanetId.Refresh(VSWorldData.endless.levelId.ToString());

        if (VSWorldData.endless.battleCounter <= 0)
        {
            textInfo.text = CibaLocalization.GetUI("Endless", "BattleLose");
            textCounter.gameObject.SetActive(false);
        }
        else
        {
            textInfo.text = CibaLocalization.GetUI("Endless", "EnemyMsg");
            // enemyMsgList holds semicolon-separated keys, and blank entries are skipped. Each key
            // is localized and wrapped in newlines, so consecutive entries end up separated by a
            // blank line.
            string[] arr = VSWorldData.endless.enemyMsgList.Split(';');
            foreach (string s in arr)
            {
                if (s.Trim() != string.Empty)
                {
                    textInfo.text += "\n" + CibaLocalization.GetUI("Endless", s) + "\n";
                }
            }

            arr = VSWorldData.endless.mission.eventList.Split(';');
            foreach (string s in arr)
            {
                // Only events that start with "MEEn" are shown, and only the text before the first
                // comma is used as the lookup key.
                if (s.StartsWith("MEEn"))
                {
                    string[] arr_ = s.Split(',');
                    textInfo.text += CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", arr_[0]);
                }
            }

            textCounter.gameObject.SetActive(true);
            textCounter.text = VSWorldData.endless.battleCounter.ToString();
        }

        // A best level of 0 or less counts as no record.
        if (VSWorldData.endless.bestLevel > 0)
        {
            textBestLevel.text = CibaLocalization.FormatUIType("Endless", "LevelId", new object[] { VSWorldData.endless.bestLevel });
        }
        else
        {
            textBestLevel.text = CibaLocalization.GetUI("Endless", "NoRecord");
        }
    }
}
