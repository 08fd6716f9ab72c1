/*
 * Slides a panel between a collapsed width of 525 and an expanded width of 700 by tweening a 0–1
 * value with iTween. Each tween step moves offsetMin.x relative to offsetMax.x, so the right edge
 * stays put while the left edge moves. The same step rotates the indicator from 0 to 180 degrees.
 * isMax holds the current direction and value holds the current position.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSMainMenuResizer : MonoBehaviour {
    
    public Image indicator;

    private float minX;
    private float maxX;
    private float value;
    private bool isMax;
    private float duration = 0.15f;
	
	void Start ()
    {
        minX = 525f;
        maxX = 700f;
        value = 0f;

        // Starts collapsed: the left edge sits 525 units left of the right edge.
        GetComponent<RectTransform>().offsetMin = new Vector2(GetComponent<RectTransform>().offsetMax.x - minX, GetComponent<RectTransform>().offsetMin.y);
    }

    public void Switch()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIMenuSwitch);
        if (isMax)
            Min();
        else
            Max();
    }

    public void Min()
    {
        if (value < 0.001f)
            return;

        if (!isMax)
            return;

        isMax = false;
        // Time scales with the distance left, so speed stays constant when reversing mid-way.
        // Example: at value 0.4, collapsing takes 0.15 × 0.4 = 0.06 s.
        float time = duration * value;
        // Stops any tween still running the other way before starting this one.
        iTween.Stop(this.gameObject);
        // ignoretimescale makes the slide run even while Time.timeScale is zero.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", value, "to", 0f, "time", time, "ignoretimescale", true, "onupdate", "_OnUpdate", "oncomplete", "_OnComplete"));
    }

    public void Max()
    {
        if (value > 0.999f)
            return;

        if (isMax)
            return;

        isMax = true;
        float time = duration * (1f - value);
        iTween.Stop(this.gameObject);
        iTween.ValueTo(this.gameObject, iTween.Hash("from", value, "to", 1f, "time", time, "ignoretimescale", true, "onupdate", "_OnUpdate", "oncomplete", "_OnComplete"));
    }

    /// <summary>
    /// Called by name from the iTween hash, so renaming it breaks the tween silently. Example: v
    /// 0.5 gives width 612.5 and a rotation of 90 degrees.
    /// </summary>
    void _OnUpdate(float v)
    {
        value = v;
        float width = Mathf.Lerp(minX, maxX, value);
        GetComponent<RectTransform>().offsetMin = new Vector2 (GetComponent<RectTransform>().offsetMax.x - width, GetComponent<RectTransform>().offsetMin.y);

        float zRotation = Mathf.Lerp(0f, 180f, value);
        indicator.transform.eulerAngles = new Vector3(0f, 0f, zRotation);
    }
    void _OnComplete()
    {
    }
}
