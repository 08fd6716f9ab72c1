/*
 * Writes a score number into a Text on each MC_Show. For a computer player's Unit, the score is
 * recomputed from the count that unit has in cruise fleet 1; otherwise, or when that gives 0, the
 * source's own score is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class VS2GenericInfoComputer_ScoreText : MonoBehaviour
{
    public Text text;

    void Awake()
    {
        // A Text assigned in the inspector wins, and only when none is set is one taken from this
        // object; if that is also missing, MC_Show does nothing.
        if (text == null)
        {
            text = GetComponent<Text>();
        }
    }

    // 消息来自面板总刷新
    public void MC_Show(VS2GenericSource source)
    {
        if (source.isEmpty || text == null)
            return;

        var score = 0;
        if (source.player.playerType == PlayerType.Computer && source.player.cruiseFleets.Get(1) != null && source.type == GenericType.Unit)
        {
            var df = source.player.cruiseFleets.Get(1);
            // units and counts are read as parallel lists, so the count for units[i] is counts[i].
            // For example, units ["A","B"], counts [0,4] and name "B" give GetScore(player, 4),
            // while a name not in the list leaves score at 0.
            for (int i = 0; i < df.units.Count; ++i)
            {
                if (df.units[i] == source.name)
                {
                    if (df.counts != null && df.counts[i] > 0 && source.player.units.Get(source.name) != null)
                    {
                        score = source.player.units.Get(source.name).GetScore(source.player, df.counts[i]);
                    }
                    else
                    {
                        score = source.score;
                    }
                    break;
                }
            }
            // A result of 0, whether from no match or from GetScore, falls back to the source
            // score.
            if (score == 0)
                score = source.score;
        }
        else
        {
            score = source.score;
        }
        text.text = score.ToString();
    }
}
