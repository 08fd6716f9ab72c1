/*
 * Writes the base's experience level-up text into this Text for Base sources, optionally prefixed
 * with the localized label, and clears the text for any other source type.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_BaseExpText : MonoBehaviour
{
    public bool showLabel;

    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.Base)
        {
            if (showLabel)
            {
                GetComponent<Text>().text = CibaLocalization.Get("BaseExperience") + " " + source.player.playerBase.GetExpLevelUpText();
            }
            else
            {
                GetComponent<Text>().text = source.player.playerBase.GetExpLevelUpText();
            }
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
    }
}
