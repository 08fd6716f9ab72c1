/*
 * Creates three arrow-light images as children of this object at startup and lights them one after
 * another on a one-second cycle driven by real time. Within each second the first image turns on
 * after a quarter, the second after half and the third after three quarters. All three go dark
 * when the timer wraps.
 */
using UnityEngine;
using UnityEngine.UI;
class ArrowLightAnim : MonoBehaviour
{
    public GameObject typeArrowLight1;
    public GameObject typeArrowLight2;
    public GameObject typeArrowLight3;

    private Image _imageArrowLight1;
    private Image _imageArrowLight2;
    private Image _imageArrowLight3;

    private float _timer;

    void Awake()
    {
        // Each prefab copy is parented here, then its local transform and offsets are reset,
        // because SetParent keeps the world position by default. Zero offsetMin and offsetMax put
        // the rect's edges exactly on its anchors. Each image starts disabled, so nothing shows
        // until Update lights it.
        GameObject go = Object.Instantiate(typeArrowLight1);
        go.transform.SetParent(transform);
        _imageArrowLight1 = go.GetComponent<Image>();
        _imageArrowLight1.GetComponent<RectTransform>().localPosition = Vector3.zero;
        _imageArrowLight1.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
        _imageArrowLight1.GetComponent<RectTransform>().localScale = Vector3.one;
        _imageArrowLight1.GetComponent<RectTransform>().offsetMax = Vector3.zero;
        _imageArrowLight1.GetComponent<RectTransform>().offsetMin = Vector3.zero;
        _imageArrowLight1.enabled = false;

        GameObject go2 = Object.Instantiate(typeArrowLight2);
        go2.transform.SetParent(transform);
        _imageArrowLight2 = go2.GetComponent<Image>();
        _imageArrowLight2.GetComponent<RectTransform>().localPosition = Vector3.zero;
        _imageArrowLight2.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
        _imageArrowLight2.GetComponent<RectTransform>().localScale = Vector3.one;
        _imageArrowLight2.GetComponent<RectTransform>().offsetMax = Vector3.zero;
        _imageArrowLight2.GetComponent<RectTransform>().offsetMin = Vector3.zero;
        _imageArrowLight2.enabled = false;

        GameObject go3 = Object.Instantiate(typeArrowLight3);
        go3.transform.SetParent(transform);
        _imageArrowLight3 = go3.GetComponent<Image>();
        _imageArrowLight3.GetComponent<RectTransform>().localPosition = Vector3.zero;
        _imageArrowLight3.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
        _imageArrowLight3.GetComponent<RectTransform>().localScale = Vector3.one;
        _imageArrowLight3.GetComponent<RectTransform>().offsetMax = Vector3.zero;
        _imageArrowLight3.GetComponent<RectTransform>().offsetMin = Vector3.zero;
        _imageArrowLight3.enabled = false;
    }
    private void Update()
    {
        // A frame longer than half a second, such as one after a hitch or a pause, is skipped so
        // the cycle does not jump. Unscaled time keeps the lights moving even when the time scale
        // is zero.
        if (Time.unscaledDeltaTime > 0.5f)
        {
            return;
        }
        float duration = 1;
        // Mathf.Repeat keeps the timer in [0, duration). For example, 0.9 + 0.2 wraps to 0.1, so
        // all three lights switch off for that frame.
        _timer = Mathf.Repeat(_timer + Time.unscaledDeltaTime, duration);
        // The thresholds are 0.25, 0.5 and 0.75. At _timer 0.6 the first two are on and the third
        // is off.
        _imageArrowLight1.enabled = _timer > duration / 4.0f;
        _imageArrowLight2.enabled = _timer > 2 * duration / 4.0f;
        _imageArrowLight3.enabled = _timer > 3 * duration / 4.0f;
    }
}
