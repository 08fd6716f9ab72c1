/*
 * Drives a single banner that slides in from the left, holds, then slides out to the right, using
 * an iTween value running from 0 to duration as its clock. _OnUpdate maps that value to a position
 * and _OnComplete resets it to 0. Show and its coroutines read the value to decide whether to
 * restart, queue or cut short the current message.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using AlviTec;

public class CibaMsgScrollSimple : MonoBehaviour
{
    public  Text        textMsg;
    private const float animTime = 0.25f;
    public  float       duration = 5.5f;
    private float       show;
    private float       hideStart;
    private float       hideEnd;
    /// <summary>
    /// Current tween value. 0 means idle, and the waits in _ShowLater and _HideLater poll it.
    /// </summary>
    private float       value;
    private static CibaMsgScrollSimple inst;

    /// <summary>
    /// The argument is looked up through CibaLocalization.GetScene before display.
    /// </summary>
    public static void ShowMsg(string msg)
    {
        if (inst != null)
        {
            inst.Show(CibaLocalization.GetScene(msg));
        }
    }

    private void Awake()
    {
        inst = this;
    }

    private void OnDestroy()
    {
        inst = null;
    }

    // Use this for initialization
    private void Start()
    {
        inst = this;
        if (textMsg == null)
            textMsg = GetComponent<Text>();

        RectTransform rt = GetComponent<RectTransform>();
        // The editor-placed x is the resting position; the text starts parked one width to the
        // left.
        show      = GetComponent<RectTransform>().anchoredPosition.x;
        hideStart = -GetComponent<RectTransform>().sizeDelta.x;
        hideEnd   = GetComponent<RectTransform>().sizeDelta.x;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(hideStart, GetComponent<RectTransform>().anchoredPosition.y);
    }


    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// With duration 5.5 and animTime 0.25, values 0–0.25 slide in, 5.25–5.5 slide out, and
    /// everything between holds. For example, value 0.1 gives t 0.4, which is 40% of the way from
    /// hideStart to show.
    /// </summary>
    private void _OnUpdate(float value)
    {
        this.value = value;
        if (value < animTime)
        {
            float t = value / animTime;
            float x = Mathf.Lerp(hideStart, show, t);
            GetComponent<RectTransform>().anchoredPosition = new Vector2(x, GetComponent<RectTransform>().anchoredPosition.y);
        }
        else if (value > duration - animTime)
        {
            float t = (value - (duration - animTime)) / animTime;
            float x = Mathf.Lerp(show, hideEnd, t);
            GetComponent<RectTransform>().anchoredPosition = new Vector2(x, GetComponent<RectTransform>().anchoredPosition.y);
        }
        else
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(show, GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    private void _OnComplete()
    {
        this.value = 0;
    }

    IEnumerator _ShowLater(string msg)
    {
        yield return new WaitUntil(() => this.value <= 0.001f);
        Show(msg);
    }

    IEnumerator _HideLater()
    {
        yield return new WaitUntil(() => this.value > animTime);
        Hide();
    }

    public void Show(string msg)
    {
        if (textMsg == null)
            return;
        // Repeating the same text while it is fully shown restarts the tween at animTime, which
        // extends the hold without another slide-in.
        if (textMsg.text == msg && this.value > animTime && this.value < duration - animTime) //是同一条
        {
            iTween.Stop(gameObject);
            iTween.ValueTo(gameObject, iTween.Hash("from", animTime, "to", duration, "time", duration, "ignoretimescale", true, "onupdate", "_OnUpdate", "oncomplete", "_OnComplete"));
        }
        else
        {
            if (this.value > 0)
            {
                // While the banner slides in, the hide waits until the slide-in ends; while it
                // holds, it slides out now; while it slides out, this only waits. In each case the
                // new text appears once the value returns to about 0.
                if (this.value < animTime)
                {
                    StartCoroutine(_HideLater());
                    StartCoroutine(_ShowLater(msg));
                }
                else if (this.value < duration - animTime)
                {
                    Hide();
                    StartCoroutine(_ShowLater(msg));
                }
                else
                {
                    StartCoroutine(_ShowLater(msg));
                }
            }
            else
            {
                textMsg.text = msg;
                GetComponent<RectTransform>().anchoredPosition = new Vector2(hideStart, GetComponent<RectTransform>().anchoredPosition.y);
                iTween.Stop(gameObject);
                iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", duration, "time", duration, "ignoretimescale", true, "onupdate", "_OnUpdate", "oncomplete", "_OnComplete"));
            }
        }
    }

    private void Hide()
    {
        iTween.Stop(gameObject);
        // Jumps the clock to the start of the slide-out phase and plays only that last animTime.
        iTween.ValueTo(gameObject, iTween.Hash("from", duration - animTime, "to", duration, "time", animTime, "onupdate", "_OnUpdate", "ignoretimescale", true, "oncomplete", "_OnComplete"));
    }
}
