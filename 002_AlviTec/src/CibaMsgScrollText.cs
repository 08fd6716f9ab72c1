/*
 * Animates one spawned message. Show records the resting position, parks the text one width to the
 * left, and runs an iTween value that slides it in, holds it and slides it out. _OnComplete then
 * destroys the parent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CibaMsgScrollText : MonoBehaviour
{
    private Text        textMsg;
    private const float animTime = 0.25f;
    private float       show;
    private float       hideStart;
    private float       hideEnd;
    private float       value;
    private float       duration = 5.5f;

    private void Awake()
    {
        textMsg = GetComponent<Text>();
    }


    // Update is called once per frame
    private void Update()
    {
    }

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
        Object.DestroyObject(transform.parent.gameObject);
    }

    public void Show(string msg, float time)
    {
        RectTransform rt = GetComponent<RectTransform>();
        // The resting x is read from the current position before the text is moved off screen.
        show      = GetComponent<RectTransform>().anchoredPosition.x;
        hideStart = -rt.rect.width;
        hideEnd   = rt.rect.width;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(hideStart, GetComponent<RectTransform>().anchoredPosition.y);
        // Adds the two 0.25 s slides so the hold lasts exactly time. For example, time 3 gives
        // duration 3.5: slide in over 0–0.25, hold over 0.25–3.25, slide out over 3.25–3.5.
        duration = time + 0.5f;

        value = 0;
        textMsg.text = msg;
        GetComponent<RectTransform>().anchoredPosition = new Vector2(hideStart, GetComponent<RectTransform>().anchoredPosition.y);
        iTween.Stop(gameObject);
        // Unlike CibaMsgScrollSimple, ignoretimescale is not set here.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", duration, "time", duration, "onupdate", "_OnUpdate", "oncomplete", "_OnComplete"));
    }
}
