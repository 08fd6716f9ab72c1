/*
 * Grid cell for a reward that exposes the reward's description and its quality color looked up in
 * Common.qualityColors.
 */
using UnityEngine;
using UnityEngine.UI;
public class VSChestItem : RewardGridPanel
{
    public string desc => reward.desc;
    public Color color => Common.qualityColors[reward.quality];
}
