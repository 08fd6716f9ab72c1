/*
 * One numbered reward row for a fast fight: Init sets the #number title once, Show activates the
 * row with a reward list, and Hide deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class VSFastFightRecordPanel : MonoBehaviour
{
    public Text textTitle;
    public RewardGridListPanel panelRewardList;

    public void Init(int idx)
    {
        textTitle.text = "#" + idx;
    }

    public void Show(List<IReward> list)
    {
        gameObject.SetActive(true);
        panelRewardList.Show(list);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
