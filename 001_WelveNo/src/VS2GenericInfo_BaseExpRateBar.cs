/*
 * Sets this Image's fill to the player base's experience level-up rate, but only for Base sources;
 * other types leave the fill unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class VS2GenericInfo_BaseExpRateBar : MonoBehaviour
{
    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.Base)
        {
            // The rate is read from the global WorldData.playerBase, not from the source's player.
            GetComponent<Image>().fillAmount = WorldData.playerBase.GetExpLevelUpRate();
        }
    }
}
