/*
 * Plays a frame animation on the sibling SpriteRenderer through an Anim helper, in play mode and
 * the editor. Awake finds the renderer, loads sprites from spriteSetPath when none are set, then
 * initialises the animation with durationTime and transparentRamp. Update advances the frame each
 * tick, and autoPlay starts it in Start.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[ExecuteInEditMode]
public class SpriteAnim : MonoBehaviour
{
    public float intervalTime;
    public bool autoPlay;

    public Sprite[] sprites;
    public string spriteSetPath; //保存着所有sprite的路径,这玩意大了引擎false打开时卡如死,所以分出来延迟属性
    public TransparentRamp transparentRamp;

    public SpriteRenderer spriteRenderer;
    public string animName = string.Empty;
    public float durationTime = 0.5f;

    private Anim anim = new Anim();

    void Awake()
    {
        if (spriteRenderer == null)
        {
            spriteRenderer = this.GetComponent<SpriteRenderer>();
        }
        //先找spriteSetPath，再sprites,反过来找可能在editor下有取不到
        if (!string.IsNullOrEmpty(spriteSetPath))
        {
            if(sprites==null || sprites.Length==0)
            {
                // Example: "ui/ok" loads sub-asset "ok" from "Sprite/ui"; a path without '/'
                // throws IndexOutOfRangeException.
                var info = spriteSetPath.Split('/');
                sprites = CibaResourceManager.instance.LoadSubAssets<Sprite>("Sprite/"+info[0], info[1]);
            }
        }

        anim.Init(sprites, durationTime, transparentRamp);
    }

    void Start()
    {
        if (autoPlay)
        {
            anim.Play(0, false);
        }
    }

    void Update()
    {
        if (spriteRenderer != null)
        {
            anim.OnUpdate(spriteRenderer);
        }
    }

    public void PlayAnim(int loopTimes = 1)
    {
        anim.Play(loopTimes, false);
    }

    public void StopAnim()
    {
        anim.Stop();
    }

    public bool IsPlay()
    {
        return anim.isPlay;
    }
}
