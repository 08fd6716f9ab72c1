/*
 * Fades a sprite in with the player or enemy color on Show and out on Hide, disabling the renderer
 * when the fade-out completes. The show flag makes a repeated Show or Hide do nothing.
 */
using UnityEngine;

public class VS2ChannelIndictor : MonoBehaviour
{
    public Color colorPlayer;
    public Color colorEnemy;
    private float orignAlpha;
    private bool show = false;
    public void Show(bool isPlayer0)
    {
        if (!this.show)
        {
            this.show = true;
            // Stopping tweens cancels a running fade-out, so its completion callback cannot
            // disable the renderer after this fade-in.
            iTween.Stop(this.gameObject);
            this.GetComponent<SpriteRenderer>().enabled = true;

            // The current alpha is kept, so a fade-in that interrupts a fade-out continues from
            // where that fade-out had reached.
            this.GetComponent<SpriteRenderer>().color = CibaColor.Alpha(isPlayer0?this.colorPlayer:this.colorEnemy, GetComponent<SpriteRenderer>().color.a);

            iTween.ValueTo(this.gameObject, iTween.Hash("from", this.GetComponent<SpriteRenderer>().color.a, "to",this.orignAlpha, "time", .5f, "onupdate", "_OnUpdateAlpha"));
        }
    }

    public void Hide()
    {
        if (this.show)
        {
            this.show = false;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", this.GetComponent<SpriteRenderer>().color.a, "to",0, "time", .5f, "onupdate", "_OnUpdateAlpha","oncomplete","_OnComplete"));
        }
    }
    /// <summary>
    /// Records the starting alpha as the fade-in target, then makes the sprite invisible and
    /// disables it.
    /// </summary>
    void Awake()
    {
        this.orignAlpha = this.GetComponent<SpriteRenderer>().color.a;
        GetComponent<SpriteRenderer>().color = CibaColor.Alpha(GetComponent<SpriteRenderer>().color,0);
        GetComponent<SpriteRenderer>().enabled = false;
    }

    private void _OnUpdateAlpha(float v)
    {
        this.GetComponent<SpriteRenderer>().color = CibaColor.Alpha(this.GetComponent<SpriteRenderer>().color, v);
    }

    private void _OnComplete()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
