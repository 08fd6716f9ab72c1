/*
 * Toggles game sound on each click and keeps the highlight image enabled exactly when
 * VSOption.soundEnable is true.
 */
using UnityEngine;
using UnityEngine.UI;

internal class VS2BattleSoundButton : MonoBehaviour
{
    public Image highlight;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(this.OnClick);
        highlight.enabled = (bool)VSOption.soundEnable;
    }

    private void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        // The click sound plays before the toggle, and the highlight is then re-read from the
        // option instead of being inverted locally.
        VSAudioPlayer.EnableSound(!(bool)VSOption.soundEnable);
        highlight.enabled = (bool)VSOption.soundEnable;
    }
}
