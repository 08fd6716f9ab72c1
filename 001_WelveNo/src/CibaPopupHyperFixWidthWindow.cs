/*
 * Shows one shared pop-up with an InlineText message near a screen point and hides it when a later
 * touch lands outside it. Awake stores the instance and deactivates the object, so ShowMsg and
 * HideMsg need Awake to have run first. Show fits the text, then places and pads the window and
 * clamps it inside its parent. It then starts a 0.25 second iTween whose oncomplete sets
 * enableClose, so Update ignores touches until then and the opening tap cannot close the pop-up.
 */
using UnityEngine;
using EmojiText.Taurus;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CibaPopupHyperFixWidthWindow : MonoBehaviour
{
    public static CibaPopupHyperFixWidthWindow inst;
    private float value;

    public InlineText textMsg;
    private bool inShown;
    private bool enableClose;

    public static void ShowMsg(string msg, Vector2 position)
    {
        inst.Show(msg, position);
    }

    public static void HideMsg()
    {
        inst.Hide();
    }

    void Awake()
    {
        inst = this;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// True only when a touch began this frame and no UI raycast hit at that point is this window
    /// or one of its children; mouse clicks and ongoing touches never count.
    /// </summary>
    bool _IsPointerTouchButNotOnButton()
    {
        Vector2 pos = default(Vector2);
        bool got = false;
        if (Input.touches.Length > 0)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    pos = Input.GetTouch(i).position;
                    got = true;
                    break;
                }
            }
        }
        if (!got) return false;

        PointerEventData ped = new PointerEventData(EventSystem.current);
        ped.position = pos;
        bool hit = false;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(ped, results);
        foreach (var result in results)
        {
            if (result.gameObject.transform.IsChildOf(this.transform))
            {
                hit = true;
            }
        }
        return hit == false;
    }

    void Update()
    {
        if (inShown && this.enableClose && _IsPointerTouchButNotOnButton())
        {
            Hide();
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        inShown = false;
        enableClose = false;
        value = 0;
    }

    void _ClampToWindow()
    {

        RectTransform rt = this.GetComponent<RectTransform>();
        Vector3 pos = rt.localPosition;
        // Example: a parent rect with x from -500 to 500 and a window rect with x from -150 to 150
        // allow local x from -350 to 350, which keeps the whole window inside the parent.
        Vector3 minPosition = transform.parent.GetComponent<RectTransform>().rect.min - rt.rect.min;
        Vector3 maxPosition = transform.parent.GetComponent<RectTransform>().rect.max - rt.rect.max;

        pos.x = Mathf.Clamp(rt.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(rt.localPosition.y, minPosition.y, maxPosition.y);

        rt.localPosition = pos;
    }

    public void Show(string msg, Vector2 position)
    {
        gameObject.SetActive(true);
        inShown = true;
        textMsg.text = msg;

        // Resizes the text right away, so the sizeDelta read below already matches the new
        // message.
        textMsg.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        textMsg.GetComponent<ContentSizeFitter>().SetLayoutVertical();

        Vector2 newp;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), position, null, out newp);

        RectTransform rt = this.GetComponent<RectTransform>();
        RectTransform textMsgRt = textMsg.GetComponent<RectTransform>();
        // Puts the window's centre half a text size up and to the right of the tap, and gives the
        // window 100 by 60 of padding around the text.
        rt.localPosition = newp + (textMsgRt.sizeDelta / 2f);
        rt.sizeDelta = new Vector2(textMsgRt.sizeDelta.x + 100, textMsgRt.sizeDelta.y + 60.0f);

        _ClampToWindow();

        this.enableClose = false;
        iTween.Stop(gameObject);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", .25f, "ignoretimescale", true, "onupdate", "_OnUpdate", "oncomplete", "_EnableClose"));

    }

    void _EnableClose()
    {
        enableClose = true;
    }

    void _OnUpdate(float v)
    {
    }
}
