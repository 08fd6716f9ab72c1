/*
 * Capture marker for one channel. Capture or CancelCapture sets the requested owner and the rate.
 * While the request differs from the current owner and start is true, Update raises
 * captureProgress toward 1; on reaching it, ownership flips, the sprite tweens from the old to the
 * new owner color and a message is posted. Otherwise progress decays toward 0, and while a side
 * owns the channel, captureTime grows and raises captureLevel every 15 s up to 2. The show flag
 * records whether the marker is faded in, so each fade starts once per change instead of every
 * frame. Nothing advances while VSBattle.isGameStop is set.
 */
using UnityEngine;

public class VS2ChannelCapture : MonoBehaviour
{
    public enum Own
    {
        Player,
        Enemy,
        Neutral,
    }

    public int channel;

    public TextMesh textProgress;
    public TextMesh textDesc;
    public Color colorPlayer;
    public Color colorEnemy;
    public Color colorNeutral;
    public Own curOwn;
    public Own newOwn;
    public float captureTime;
    public int captureLevel;

    /// <summary>
    /// Alpha of the sprite at Awake, used as the fade-in target because Awake then sets the sprite
    /// to alpha 0.
    /// </summary>
    private float orignAlpha;
    private float captureProgress;
    /// <summary>
    /// Progress units per second. It is 0 until Capture or CancelCapture is first called, so
    /// nothing decays before then.
    /// </summary>
    private float captureRate;
    
    private Color _curColor;
    private Color _dstColor;

    /// <summary>
    /// Starts true so the first idle frame at progress 0 runs the hide branch once, which shows the
    /// neutral description.
    /// </summary>
    private bool show = true;

    public bool start = false;

    void Awake()
    {
        this.orignAlpha = this.GetComponent<SpriteRenderer>().color.a;
        this.curOwn = Own.Neutral;
        this.newOwn = Own.Neutral;
        this.GetComponent<SpriteRenderer>().enabled = true;
        this.GetComponent<SpriteRenderer>().color = CibaColor.Alpha(this.GetComponent<SpriteRenderer>().color,0);
        this.captureProgress = 0;
    }

    public void Capture(Own who,float captureRate = 0.2f)
    {
        this.captureRate = captureRate;
        this.newOwn = who;
    }

    public void CancelCapture(float captureRate =0.2f)
    {
        this.captureRate = captureRate;
        this.newOwn = this.curOwn;
    }
    
    void Update()
    {
        if (VSBattle.isGameStop)
            return;
        if (this.newOwn != this.curOwn && start)
        {
            float speed = captureRate;
            // Taking a neutral channel is twice as fast: at the default rate of 0.2 it takes 2.5 s
            // from neutral and 5 s from the other side.
            if (this.curOwn == Own.Neutral)
                speed *= 2;
            this.captureProgress = Mathf.MoveTowards(this.captureProgress,1,speed*Time.deltaTime);
            if (captureProgress > 1 - 0.00001f)
            {
                if (this.newOwn == Own.Player)
                {
                    this._dstColor = this.colorPlayer;
                    this.textDesc.text = CibaLocalization.GetScene("OurCaptureChannel");
                    CibaMsgScrollManager.ShowSceneMsgWithKey("OurCaptureChannel"+this.channel);
                }
                else if (this.newOwn == Own.Enemy)
                {
                    this._dstColor = this.colorEnemy;
                    this.textDesc.text = CibaLocalization.GetScene("EnemyCaptureChannel"); 
                    CibaMsgScrollManager.ShowSceneMsgWithKey("EnemyCaptureChannel"+this.channel);
                }
                else
                {
                    this._dstColor = this.colorNeutral;
                }

                // _curColor is the outgoing owner's color, read before curOwn is overwritten, and
                // it is the start of the color tween.
                if (this.curOwn == Own.Player)
                {
                    this._curColor = this.colorPlayer;
                }
                else if (this.curOwn == Own.Enemy)
                {
                    this._curColor = this.colorEnemy;
                }
                else
                {
                    this._curColor = this.colorNeutral;
                }

                this.curOwn = this.newOwn;
                this.captureTime = 0;
                this.captureLevel = 0;
                this.captureProgress = 0;
                this.textProgress.gameObject.SetActive(false);
                this.textDesc.gameObject.SetActive(true);
                // The description text is kept at twice the sprite's alpha, matching
                // _OnUpdateAlpha.
                this.textDesc.color = CibaColor.Alpha(this._dstColor, this.orignAlpha * 2);
                if (this.show)
                {
                    this.show = false;
                    iTween.Stop(this.gameObject);
                    // Blends the old color to the new one over 0.5 s, then, after that delay,
                    // fades the sprite and text out over 2 s.
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to",1, "time", 0.5f, "onupdate", "_OnUpdateColor"));
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", this.orignAlpha, "to", 0, "delay", 0.5f, "time", 2, "onupdate", "_OnUpdateAlpha"));
                }
            }
            else
            {
                // Mid-capture: shows the percentage and fades the marker in once.
                this.textProgress.gameObject.SetActive(true);
                this.textDesc.gameObject.SetActive(false);
                if (!this.show)
                {
                    this.show = true;
                    iTween.Stop(this.gameObject);
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", this.orignAlpha, "time", 1, "onupdate", "_OnUpdateAlpha"));
                }
            }
        }
        else
        {
            // With no pending capture, or before start, progress drains back at captureRate.
            this.captureProgress = Mathf.MoveTowards(this.captureProgress,0,captureRate*Time.deltaTime);
            if (this.captureProgress == 0)
            {
                if (this.show)
                {
                    this.show = false;
                    // Only a neutral channel keeps a description visible while the marker is faded
                    // out.
                    if (this.curOwn == Own.Neutral)
                    {
                        this.textDesc.gameObject.SetActive(true);
                        this.textDesc.text = CibaLocalization.GetScene("NeutralCaptureChannel");
                        this.textDesc.color = this.colorNeutral;
                    }
                    else
                    {
                        this.textDesc.gameObject.SetActive(false);
                    }
                    this.textProgress.gameObject.SetActive(false);
                    iTween.Stop(this.gameObject);
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", this.orignAlpha, "to", 0, "time", 2, "onupdate", "_OnUpdateAlpha"));
                }
                if (this.curOwn != Own.Neutral)
                {
                    this.captureTime += Time.deltaTime;
                    // The cast applies before the division, so 31.4 s gives 31 / 15 = level 2.
                    int level = (int)this.captureTime/15;
                    // The level only rises and stops once captureLevel has reached 2. Each rise
                    // flashes a player or enemy tint at the original alpha and then fades out over
                    // 2 s.
                    if (level > this.captureLevel && this.captureLevel < 2)
                    {
                        this.captureLevel = level;

                        this.textDesc.text = CibaLocalization.GetScene("CaptureLevelUp");
                        if (this.curOwn == Own.Player)
                        {
                            this.GetComponent<SpriteRenderer>().color = CibaColor.Alpha(this.colorPlayer, this.orignAlpha);
                        }
                        else if (this.newOwn == Own.Enemy)
                        {
                            this.GetComponent<SpriteRenderer>().color = CibaColor.Alpha(this.colorEnemy, this.orignAlpha);
                        }
                        this.textDesc.gameObject.SetActive(true);
                        iTween.Stop(this.gameObject);
                        iTween.ValueTo(this.gameObject, iTween.Hash("from", this.orignAlpha, "to", 0, "time", 2, "onupdate", "_OnUpdateAlpha"));
                    }
                }
            }
            else
            {
                this.textProgress.gameObject.SetActive(true);
                this.textDesc.gameObject.SetActive(false);
                if (!this.show)
                {
                    this.show = true;
                    iTween.Stop(this.gameObject);
                    iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", this.orignAlpha, "time", 2, "onupdate", "_OnUpdateAlpha"));
                }
            }
        }
        // Shows a whole, truncated percentage, so 0.456 shows 45%.
        this.textProgress.text = (int)(this.captureProgress*100) + "%";
    }
    /// <summary>
    /// Tween callback that sets the sprite alpha to v and the text alpha to 2v.
    /// </summary>
    private void _OnUpdateAlpha(float v)
    {
        this.GetComponent<SpriteRenderer>().color = CibaColor.Alpha(this.GetComponent<SpriteRenderer>().color, v);
        this.textDesc.color = CibaColor.Alpha(this.textDesc.color, v*2);
    }

    /// <summary>
    /// Tween callback that lerps the whole sprite color from the previous owner's color to the new
    /// one.
    /// </summary>
    private void _OnUpdateColor(float v)
    {
        GetComponent<SpriteRenderer>().color = Color.Lerp(this._curColor, this._dstColor, v);
    }
}
