/*
 * Multi-page book panel built on CibaMultiPageFrame. Show scrolls every sub-panel back to (1, 1),
 * the top-right corner in ScrollRect normalized space, and sets the title from the localized
 * VSLobby entry for the sub page. Selecting a toggle switches the visible sub-panel and resets
 * that panel's scroll.
 */
using UnityEngine;
using UnityEngine.UI;
public class BookMainPanel : CibaMultiPageFrame
{
    public Text text;
    public void Show(string subPage)
    {
        for (int i = 0; i < panelSub.Length; i++)
        {
            panelSub[i].GetComponent<ScrollRect>().normalizedPosition = new Vector2(1.0f, 1.0f);
        }
        text.text = CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", subPage);
    }
    protected override void OnToggleValueChange(bool b)
    {
        // Only the first active toggle is handled, because of the break. The panel changes, with
        // its sound, only when that toggle's index differs from currentSelect, so picking the
        // current page again does nothing.
        foreach (Toggle toggleS in toggleGroup.ActiveToggles())
        {
            for (int i = 0; i < toggle.Length; i++)
            {
                if (toggle[i] == toggleS && currentSelect != i)
                {
                    panelSub[currentSelect].ChangeTo(panelSub[i]);
                    panelSub[i].GetComponent<ScrollRect>().normalizedPosition = new Vector2(1.0f, 1.0f);
                    currentSelect = i;
                    AlviTecSoundPlayer.Play(AlviTecSoundPlayer.SoundType.LobbyBottomButton);
                }
            }
            break;
        }
    }
}
