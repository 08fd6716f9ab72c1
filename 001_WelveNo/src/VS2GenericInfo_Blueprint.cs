/*
 * Shows blueprint status for skills, turrets and units: a plain blueprint count when the source is
 * in the fleet, otherwise the player's research progress, coloured green when the unit is ready to
 * unlock and red when it is not.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VS2GenericInfo_Blueprint : MonoBehaviour
{
    public bool showLabel;
    private Text textName;

    void Awake()
    {
        textName = GetComponent<Text>();
    }

    public void MC_Show(VS2GenericSource source)
    {
        if (source.type == GenericType.BaseSkill || source.type == GenericType.Turret || source.type == GenericType.Unit)
        {

            if (source.isInFleet)
            {
                int count = source.blueprintCount;

                if (showLabel)
                    textName.text = CibaLocalization.Get("Blueprint") + " " + ConfigInlineIcon.Get("Blueprint") + " " + count.ToString();
                else
                    textName.text = count.ToString();
            }
            else
            {
                string str = string.Empty;
                // Readiness comes from the global WorldData.units, while the progress shown below
                // comes from the source's player.
                bool isReady = WorldData.units.Get(source.name).isReadyForUnlock;
                if (showLabel)
                    str += CibaLocalization.Get("Blueprint") + " ";

                if (isReady)
                {
                    str += "<color=#00FF00FF>" + source.player.units.Get(source.name).researchProgress + "</color>";
                }
                else
                {
                    str += "<color=#FF0000FF>" + source.player.units.Get(source.name).researchProgress + "</color>";
                }

                textName.text = str;
            }
        }
        else
        {
            // Every other source type gets a single space rather than an empty string.
            textName.text = " ";
        }
    }
}
