/*
 * Channel drop zone that the unit button highlights under the dragged preview; it remembers its
 * sprite color from Awake and swaps between that color and highlight.
 */
using UnityEngine;

public class VS2ChannelArea : MonoBehaviour
{
    public int channelIdx = 0;
    private Color normal;
    public Color highlight;
    void Awake()
    {
        normal = GetComponent<SpriteRenderer>().color;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Showing always clears any leftover highlight.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        Highlight(false);
    }

    public void Highlight(bool yes)
    {
        if (yes)
        {
            GetComponent<SpriteRenderer>().color = highlight;
        }
        else
        {
            GetComponent<SpriteRenderer>().color = normal;
        }
    }
}
