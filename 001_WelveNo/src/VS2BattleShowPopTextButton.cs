/*
 * A toggle button for showing pop-up text. Start registers the click and shows the highlight if
 * the option is on. A click plays the button sound, flips the option and updates the highlight to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

class VS2BattleShowPopTextButton : MonoBehaviour
{
    public UnityEngine.UI.Image highlight;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        highlight.enabled = VSOption.battleShowPopText;
    }

    void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1);
        VSOption.battleShowPopText.Set(!VSOption.battleShowPopText);
        highlight.enabled = VSOption.battleShowPopText;
    }
}
