/*
 * Holds the currently shown source and pushes it to every child component through MC_Show
 * broadcasts. Show first rebuilds the operation buttons and then broadcasts; Refresh re-sends the
 * same source, for example after a level-up, without touching the buttons.
 */
using UnityEngine;
using UnityEngine.UI;


// 在VS2Scene_Fleet.cs里管理
public class VS2GenericInfoMainPanel : MonoBehaviour
{
    public VS2GenericOperButtonList buttonList;

    [HideInInspector]
    public VS2GenericSource source;

    public void Show(VS2GenericSource source, OperButtonInfo[] buttonInfos)
    {
        this.source = source;

        // Both branches rebuild the buttons the same way and differ only in the broadcast payload.
        // For CustomUnit the payload is source.unit cast with as, which is null when the unit is
        // not an AssembleUnit.
        if (source.type != GenericType.CustomUnit)
        {
            if (buttonList != null)
                buttonList.Show(this, buttonInfos);

            // DontRequireReceiver lets children without an MC_Show method be skipped without an
            // error.
            BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (buttonList != null)
                buttonList.Show(this, buttonInfos);

            BroadcastMessage("MC_Show", source.unit as AssembleUnit, SendMessageOptions.DontRequireReceiver);
        }
    }

    // 刷新！
    public void Refresh()
    {
        if (source.type != GenericType.CustomUnit)
        {
            BroadcastMessage("MC_Show", source, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            BroadcastMessage("MC_Show", source.unit as AssembleUnit, SendMessageOptions.DontRequireReceiver);
        }
    }
}
