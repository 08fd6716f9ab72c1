/*
 * Tints a unit's SpriteRenderer and stores the result in _color, which the glow subclasses use as
 * their base colour.
 */
using UnityEngine;
using DG.Tweening;


/// <summary>
/// 这玩意是为了给单位染色
/// </summary>
public class SpriteColor : MonoBehaviour,ISetColor
{
    public float whiteLerpWhenUseFactionColor =0f;//只是调整亮度
    protected SpriteRenderer _renderer;
    protected Color _color;
    protected virtual void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }

    public bool useFactionColor = true;
    public virtual void SetColor(Color color)
    {
        if (useFactionColor)
        {
            // Example: red with a 0.5 lerp gives (1, 0.5, 0.5), and the renderer keeps its current
            // alpha.
            _color = _renderer.color = CibaColor.Alpha(Color.Lerp(color,Color.white, whiteLerpWhenUseFactionColor), _renderer.color.a);
        }
    }

    public virtual void Hide()
    {
        _renderer.enabled = false;
    }

    public virtual void Show()
    {
        _renderer.enabled = true;
    }
}
