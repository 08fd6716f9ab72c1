/*
 * Dims a unit's sprite and fades a separate glow sprite in and out using DOTween float tweens.
 * Every tween uses this component as its id, so OnDestroy can kill them together. GlowStart
 * darkens the unit, fades in the glow, hides children whose names start with "Light" and can then
 * chain into Glow. GlowEnd reverses these steps and deactivates the glow sprite.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class UnitGlow : MonoBehaviour
{
    public SpriteRenderer spriteUnit;
    public SpriteRenderer spriteGlow;
    public AnimationCurve glowShow;

    /// <summary>
    /// Dimming and restoring both multiply this cached color, so repeated calls do not compound.
    /// </summary>
    private Color _orignColor;
    void Awake()
    {
        spriteGlow.color = CibaColor.Alpha(spriteGlow.color, 0);
        _orignColor = spriteUnit.color;
    }

    public void Init(int faction)
    {
        if (Common.factions[faction].defaultPartLooks != FactionPartLooks.Basic)
        {
            // For any faction look other than Basic, the glow sprite is swapped for a
            // "SimpleUnit/Sprite/UnitGlow" resource named after the current sprite and the look.
            // If that resource does not load, the current sprite is kept.
            string partLooksName = spriteGlow.sprite.name + "_" + Common.factions[faction].defaultPartLooks;
            Sprite s = Resources.Load<Sprite>("SimpleUnit/Sprite/UnitGlow" + partLooksName);
            if (s != null)
                spriteGlow.sprite = s;
        }
        this.spriteGlow.gameObject.SetActive(false);
    }

    public void GlowStart(float startDuration, float duration = -1)
    {
		this.spriteGlow.gameObject.SetActive(true);
        // The glow alpha rises from 0 to the curve's value at 0, which is the point where Glow's
        // curve starts.
        DOVirtual.Float(0, glowShow.Evaluate(0), startDuration, (float t) =>
		{
		    this.spriteGlow.color = CibaColor.Alpha(this.spriteGlow.color, t);
		});
        DOVirtual.Float(1, 0.4f, startDuration, (float t) =>
        {
            // The RGB is scaled by t with alpha forced to 1, so at 0.4 a white unit ends at (0.4,
            // 0.4, 0.4).
            this.spriteUnit.color = CibaColor.Alpha(this._orignColor*t, 1);
        })
            .OnComplete(() =>
            {
                for(int i=0;i<this.transform.childCount;++i)
                {
                    if (this.transform.GetChild(i).name.StartsWith("Light"))
                    {
                        this.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                // Glow follows only when a positive duration is given, and the default of -1
                // leaves the glow at its start level.
                if(duration > 0)
                {
                    Glow(duration);
                }
            })
            .SetId(this);
    }

    public void GlowEnd(float endDuration)
    {
        // The fade-out starts from the curve's value at 1, where Glow's curve ends.
        DOVirtual.Float(glowShow.Evaluate(1), 0, endDuration, (float t) =>
        {
		    this.spriteGlow.color = CibaColor.Alpha(this.spriteGlow.color, t);
        }).OnComplete(()=>
        {
		   this.spriteGlow.gameObject.SetActive(false);
        })
            .SetId(this);
        DOVirtual.Float(0.4f, 1, endDuration, (float t) =>
        {
            this.spriteUnit.color = CibaColor.Alpha(this._orignColor * t, 1);
        })
            .OnComplete(() =>
            {
                for (int i = 0; i < this.transform.childCount; ++i)
                {
                    if (this.transform.GetChild(i).name.StartsWith("Light"))
                    {
                        this.transform.GetChild(i).gameObject.SetActive(true);
                    }
                }
            })
                .SetId(this);
    }
    public void Glow(float duration)
    {
        this.spriteGlow.gameObject.SetActive(true);
        DOVirtual.Float(0, 1, duration, (float t) => {
            // This samples glowShow across 0 to 1 over the duration and applies the result as the
            // glow alpha.
            this.spriteGlow.color = CibaColor.Alpha(this.spriteGlow.color, glowShow.Evaluate(t));
        })
            .SetId(this);
    }

    void OnDestroy()
    {
        // Killing by id stops any unfinished tween from touching sprites after this component is
        // destroyed.
        DOTween.Kill(this);
    }
}//class UnitGlow
