/*
 * Keeps a button's label and breathing light in step with Button.interactable by polling it every
 * frame. Awake caches the first child's Text, the Image on a VSBreathLight below the button, and
 * their starting colours, which _State restores when the button is interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSButtonState : MonoBehaviour
{
    Image light;
    Text text;


    Color _colorOldLight;
    Color _colorOldText;

    void _State()
    {
        if (GetComponent<Button>().interactable)
        {
            if (light)
            {
                light.color = _colorOldLight;
                light.GetComponent<VSBreathLight>().enabled = true;
            }
            if (text)
            {
                text.color = _colorOldText;
            }
        }
        else
        {
            if (light)
            {
                // Disabled tint: the light becomes (0.63, 0.9, 0.63) with alpha 0.9, since Color
                // multiplication also scales alpha; the text's alpha drops to 70% in the same way.
                light.color = new Color(0.7f, 1f, 0.7f) * 0.9f;
                light.GetComponent<VSBreathLight>().enabled = false;
            }
            if (text)
            {
                text.color = _colorOldText * 0.7f;
            }
        }
    }
    void Awake()
    {
        text = transform.GetChild(0).GetComponent<Text>();
        // Searches inactive children too, so the light is found even when its object starts
        // hidden.
        VSBreathLight breath = GetComponentInChildren<VSBreathLight>(true);
        if (breath)
        {
            light = breath.GetComponent<Image>();
        }
        if (text)
        {
            _colorOldText = text.color;
        }
        if (light)
        {
            _colorOldLight = light.color;
        }
        _State();
    }
    void Update()
    {
        _State();
    }
}
