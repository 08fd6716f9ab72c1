/*
 * Answers a short tap (clickTimer at most 0.5 s and drift under 3 pixels, compared squared) with a
 * click sound and the localized "Settlement" text popup at the tap position, passing 3 to ShowMsg.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VSSettlementFlag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    bool clickStart;
    float clickTimer;
    private int _missionId;
    private bool _isHardMode;

    public void OnPointerDown(PointerEventData data)
    {
        clickStart = true;
        clickTimer = 0;
    }

    public void OnPointerUp(PointerEventData data)
    {
        string scaleName = transform.parent.name;
        if (clickTimer > 0.5f)
            return;

        if ((data.position - data.pressPosition).sqrMagnitude > 3 * 3)
            return;

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);

        CibaPopupTextWindow.ShowMsg(CibaLocalization.GetScene("Settlement"), data.position, 3);
    }
}
