/*
 * Map marker for the settlement. A short tap opens it if the player has a settlement; otherwise it
 * shows a locked message and plays an error sound. A to-do tip appears while HasMoneyAmount
 * reports true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VSWorldMapSettlement : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
    public ToDoTipsPoint toDoTipsPoint;

    private bool clickStart;

    private float clickTimer;

    private bool _locked;

    private void Update()
    {
        if (clickStart)
        {
            clickTimer += Time.deltaTime;
        }
    }

    private void Start()
    {
        // Passes the check method itself rather than a single result.
        toDoTipsPoint.Show(ToDoCheckSettlement);
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Uses the same tap test as the pirate marker: held for at most 0.5 seconds and moved at
        // most 12 pixels.
        if (!(clickTimer > 0.5f) && !((data.position - data.pressPosition).sqrMagnitude > 144f))
        {
            if (!VSWorldData.settlement.HasSettlement())
            {
                // The locked message is drawn at the pointer position.
                CibaPopupFixWindow.ShowMsg(CibaLocalization.GetScene("SettlementLocked"), data.position);
                VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            }
            else
            {
                VSWorldMapCamera.current.LockForAMoment();
                EnterSettlement();
                VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
            }
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        clickStart = true;
        clickTimer = 0f;
    }

    public static ToDoTipsType ToDoCheckSettlement()
    {
        // Returns None until login completes, before any settlement query is made.
        if (!GameClient.isLoginOK)
        {
            return ToDoTipsType.None;
        }
        if (VSWorldData.settlement.HasMoneyAmount())
        {
            return ToDoTipsType.Normal;
        }
        return ToDoTipsType.None;
    }

    public static void EnterSettlement()
    {
    }
}
