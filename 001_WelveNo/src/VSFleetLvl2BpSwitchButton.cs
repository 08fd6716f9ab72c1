/*
 * Toggle button that flips the persisted fleetShowLevelOrBlueprint option. It shows the level
 * sprite while the option is true and the blueprint sprite otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSFleetLvl2BpSwitchButton : MonoBehaviour
{
    public Image imageIcon;
    public Sprite spriteBlueprint;
    public Sprite spriteLevel;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnEnable()
    {
        // Re-syncs the icon on each enable, in case the option changed while the button was
        // inactive.
        if (VSOption.fleetShowLevelOrBlueprint)
        {
            imageIcon.sprite = spriteLevel;
        }
        else
        {
            imageIcon.sprite = spriteBlueprint;
        }
    }


    void OnClick()
    {
        // The option is read as a bool but written through .value, which stores the flipped
        // setting on the option object.
        VSOption.fleetShowLevelOrBlueprint.value = !VSOption.fleetShowLevelOrBlueprint;
        
        if (VSOption.fleetShowLevelOrBlueprint)
        {
            imageIcon.sprite = spriteLevel;
        }
        else
        {
            imageIcon.sprite = spriteBlueprint;
        }
    }
}
