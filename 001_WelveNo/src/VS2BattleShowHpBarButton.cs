/*
 * A toggle button for showing health bars. Start registers the click and shows the highlight if
 * the option is on. A click plays the button sound, flips the option and updates the highlight to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

class VS2BattleShowHpBarButton : MonoBehaviour
{
    public UnityEngine.UI.Image highlight;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
        highlight.enabled = VSOption.battleShowHpBar;
    }

    void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1);
        VSOption.battleShowHpBar.Set(!VSOption.battleShowHpBar);
        highlight.enabled = VSOption.battleShowHpBar;
    }
}
