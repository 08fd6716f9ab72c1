/*
 * One numbered row of the cruise fast fight results. Init fixes the #number title, Show activates
 * the row with the enemy fleet's localized name and reward grid, and ShowStop only activates it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class VSCruiseFastFightRecordPanel : MonoBehaviour
{
    public Text textTitle;
    public Text textFleetName;
    public RewardGridListPanel panelRewardList;

    public void Init(int idx)
    {
        textTitle.text = "#" + idx;
    }

    public void ShowStop()
    {
        gameObject.SetActive(true);
    }

    public void Show(List<IReward> list, string nameKey)
    {
        gameObject.SetActive(true);
        textFleetName.text = CibaLocalization.Get("CruiseFleetPVETypeName", nameKey);
        panelRewardList.Show(list);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
