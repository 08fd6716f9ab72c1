/*
 * Shows one message popup at a screen point, sized to its text plus padding and kept inside its
 * parent's rectangle. Awake stores the component in a static field and hides it, so the static
 * ShowMsg and HideMsg only work after that Awake has run. Show starts a 0.25 second iTween on
 * unscaled time whose completion calls _EnableClose, and from then on Update hides the popup on
 * any touch.
 */
using UnityEngine;
using UnityEngine.UI;

public class CibaPopupFixWidthWindow : MonoBehaviour
{
    private static CibaPopupFixWidthWindow inst;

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
            // A touch during the first 0.25 seconds after Show is ignored, because enableClose is
            // still false then.
            if(Input.touches.Length > 0)
            {
                Hide();
            }
        }
    }

    public static void ShowMsg(string msg, Vector2 position)
    {
        inst.Show(msg, position);
    }
    public static void HideMsg()
    {
        inst.Hide();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
        inShown = false;
        enableClose = false;
        value = 0;
    }

    private void _ClampToWindow()
    {
        RectTransform rt = GetComponent<RectTransform>();

        Vector3 pos = rt.localPosition;
        // These limits keep the popup's rect inside the parent's rect: with a parent rect min of
        // (-500,-300) and a popup rect min of (-150,-80), localPosition may not go below
        // (-350,-220).
        Vector3 minPosition = this.transform.parent.GetComponent<RectTransform>().rect.min - rt.rect.min;
        Vector3 maxPosition = this.transform.parent.GetComponent<RectTransform>().rect.max - rt.rect.max;

        pos.x = Mathf.Clamp(rt.localPosition.x, minPosition.x, maxPosition.x);
        pos.y = Mathf.Clamp(rt.localPosition.y, minPosition.y, maxPosition.y);

        rt.localPosition = pos;
    }
    public void Show(string msg, Vector2 position)
    {
        this.gameObject.SetActive(true);

        inShown = true;

        textMsg.text = msg;
        // Forces the fitter to resize the text now, so the sizeDelta read below already matches
        // the new message.
        textMsg.GetComponent<ContentSizeFitter>().SetLayoutHorizontal();
        textMsg.GetComponent<ContentSizeFitter>().SetLayoutVertical();

        Vector2 localPoint;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), position, null, out localPoint);

        RectTransform rt = GetComponent<RectTransform>();
        RectTransform rt_textMsg = textMsg.GetComponent<RectTransform>();
        // The position is offset by half the text size, so a 200 by 40 text moves the popup 100
        // right and 20 up from the point; the popup is then made 100 wider and 60 taller than the
        // text.
        rt.localPosition = localPoint + (rt_textMsg.sizeDelta / 2);
        rt.sizeDelta = new Vector2(rt_textMsg.sizeDelta.x+100, rt_textMsg.sizeDelta.y+60);

        _ClampToWindow();

        //time
        this.enableClose = false;
        // Stopping earlier tweens keeps a completion left from a previous Show from enabling
        // closing too soon.
        iTween.Stop(this.gameObject);
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0f,
            "to", 1f,
            "time", 0.25f,
            "ignoretimescale", true,
            "onupdate", "_OnUpdate",
            "oncomplete", "_EnableClose"
            ));
    }
    private void _EnableClose()
    {
        this.enableClose = true;
    }
    private void _OnUpdate(float v)
    {

    }
}
