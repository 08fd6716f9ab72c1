/*
 * Item page frame that resets each tab's scroll to normalized position (1,1) on Show and on every
 * tab switch, then fills the common list.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;
using WelveNo;
using LuaInterface;

public class ItemMainPanel : CibaMultiPageFrame
{
    public ItemListPanel commonList;

    public void Show()
    {
        for (var i = 0; i < panelSub.Length; ++i)
        {
            panelSub[i].GetComponent<ScrollRect>().normalizedPosition = new Vector2(1f, 1f);
        }

        commonList.Show();
    }

    protected override void OnToggleValueChange(bool b)
    {
        foreach (var toggleIter in toggleGroup.ActiveToggles())
        {
            for (var i = 0; i < toggle.Length; ++i)
            {
                if (toggle[i] == toggleIter && currentSelect != i)
                {
                    // The old panel transitions to the new one before currentSelect moves on.
                    panelSub[currentSelect].ChangeTo(panelSub[i]);

                    panelSub[i].GetComponent<ScrollRect>().normalizedPosition = new Vector2(1f, 1f);

                    currentSelect = i;
                    AlviTecSoundPlayer.Play(AlviTecSoundPlayer.AlviTecSound.TabSwitch);
                }
            }
            // Only the first active toggle is handled; if it is already current nothing changes
            // and no sound plays.
            break;
        }
    }
}
