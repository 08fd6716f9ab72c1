/*
 * Shows a message popup with its position set straight to a given screen point, clamped inside the
 * parent's rectangle, without resizing it to the text. Awake stores the single static instance and
 * hides it. Show starts a 0.25 second iTween on unscaled time whose completion calls _EnableClose,
 * and after that any touch seen in Update hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class CibaPopupFixWindow : MonoBehaviour
{
    private static CibaPopupFixWindow inst;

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
        // (-400,-300) and a popup rect min of (-100,-50), localPosition may not go below
        // (-300,-250).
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
        Vector2 localPoint;
        // A null camera treats the point as a screen-space overlay position inside the parent.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), position, null, out localPoint);

        RectTransform rtP = transform.parent.GetComponent<RectTransform>();
        RectTransform rt = GetComponent<RectTransform>();
        rt.localPosition = localPoint;

        _ClampToWindow();

        //time
        this.enableClose = false;
        // Stopping earlier tweens keeps a completion left from a previous Show from enabling
        // closing before this Show's 0.25 seconds have passed.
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
