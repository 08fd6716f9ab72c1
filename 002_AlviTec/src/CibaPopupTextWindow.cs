/*
 * Shows a text popup near a screen point that closes on a touch after 0.25 seconds, or by itself
 * after showTime seconds, both timed on unscaled time with DOTween. The static helpers look a
 * message up by key in the Msg scene of CibaLocalization and choose where to show it; Awake
 * registers the single static instance and hides it. Show sizes the window to the text plus
 * padding, puts it above the point and clamps it into the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using DG.Tweening;

public class CibaPopupTextWindow : MonoBehaviour
{
    private static CibaPopupTextWindow inst;

    public Text textMsg;
    private float value;

    private bool inShown = false;
    private bool enableClose = false;

    private void Awake()
    {
        inst = this;
        this.gameObject.SetActive(false);
    }

    private void Update()
    {
        if(inShown && enableClose)
        {
            if(Input.touches.Length > 0)
            {
                Hide();
            }
        }
    }

    public static void HideMsg()
    {
        inst.Hide();
    }
    public static void ShowMsg(string msg, Vector2 position, float showTime = 3)
    {
        inst.Show(msg, position, showTime);
    }
    public static void ShowMsgWithKey(string msgKey, Vector2 position, float showTime = 3)
    {
        inst.Show(CibaLocalization.GetScene("Msg", msgKey),
            position, showTime);
    }
    public static void ShowMsgWithKey(string msgKey)
    {
        GameObject go = EventSystem.current.currentSelectedGameObject;
        Vector2 point;

        if( go == null )
        {
            // With no selected UI object the popup goes at the horizontal centre, a quarter of the
            // screen height up from the bottom; on a 1080 by 1920 screen that is (540, 480).
            point = new Vector2(Screen.width / 2, Screen.height *  0.25f);
        }
        else if (go.GetComponent<RectTransform>())
        {
            RectTransform rt = go.GetComponent<RectTransform>();
            // The selected object's world position is used directly as the screen point, raised by
            // half its sizeDelta height.
            point = rt.position;
            point.y += rt.sizeDelta.y * 0.5f;
        }
        else
        {
            point = go.transform.position;
        }
        inst.Show(CibaLocalization.GetScene("Msg", msgKey),
            point, 3);
    }
    private static IEnumerator _ShowMsg(string msg)
    {
        // Waits for the end of the frame, then shows the message at the last moving-touch point
        // for the default three seconds.
        yield return new WaitForEndOfFrame();
        inst.Show(msg, CibaPopupWindowHelper.GetLastScreenPoint());
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        inShown = false;
        enableClose = false;
        value = 0;
    }

    public void Show(string msg, Vector2 position, float showTime = 3)
    {
        this.gameObject.SetActive(true);

        inShown = true;

        textMsg.text = msg;
        textMsg.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        textMsg.GetComponent<ContentSizeFitter>().SetLayoutVertical();

        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), position, null, out localPoint);

        RectTransform rt = GetComponent<RectTransform>();
        RectTransform rt_textMsg = textMsg.GetComponent<RectTransform>();
        // Adds 100 by 60 of padding, and the position is raised by half the padded height; a 200
        // by 40 text gives a 300 by 100 window placed 50 units above the point before clamping.
        Vector2 sizeDelta = rt_textMsg.sizeDelta + new Vector2(100, 60);
        rt.localPosition = localPoint + new Vector2(0, sizeDelta.y) / 2;
        rt.sizeDelta = sizeDelta;

        _ClampToWindow();

        //time
        this.enableClose = false;
        // Kills both timers left from an earlier Show, which carry this id, so an old Hide cannot
        // cut the new message short.
        DOTween.Kill(this);
        DOVirtual.DelayedCall(0.25f, ()=>{
            enableClose = true;
        }, true).SetUpdate(true).SetId(this);
        DOVirtual.DelayedCall(showTime, () =>
        {
            Hide();
        }, true).SetUpdate(true).SetId(this);
    }

    private void _ClampToWindow()
    {
		RectTransform rt = GetComponent<RectTransform>();

		Vector3 pos = rt.localPosition;
		Vector3 minPosition = this.transform.parent.GetComponent<RectTransform>().rect.min - rt.rect.min;
		Vector3 maxPosition = this.transform.parent.GetComponent<RectTransform>().rect.max - rt.rect.max;

		pos.x = Mathf.Clamp(rt.localPosition.x, minPosition.x, maxPosition.x);
		pos.y = Mathf.Clamp(rt.localPosition.y, minPosition.y, maxPosition.y);

		rt.localPosition = pos;
    }
}
