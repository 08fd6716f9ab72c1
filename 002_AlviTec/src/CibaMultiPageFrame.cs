/*
 * A tabbed page container where toggle i and panelSub i are paired by index. Selecting a tab
 * cross-fades from the current page to the selected one through CibaMultiPageSub.ChangeTo.
 * InitPage sets a page instantly, ChangePage switches without touching the toggles, and
 * currentSelect holds the shown index for both.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using AlviTec;

/// <summary> UI多页面容器 </summary>
public class CibaMultiPageFrame : MonoBehaviour
{
    /// <summary> 启用时是否自动初始化页面 </summary>
    public bool autoInitPageOnEnable;

    /// <summary> toggle组容器 </summary>
    public ToggleGroup toggleGroup;

    /// <summary> 页面列表 </summary>
    public CibaMultiPageSub[] panelSub;

    /// <summary> 标签页列表 </summary>
    public Toggle[] toggle;

    /// <summary> 当前页面index </summary>
    protected virtual int currentSelect { get; set; }

    /// <summary> 自动初始化注册toggle </summary>
    protected virtual void Awake()
    {
        for (int i = 0; i < toggle.Length; i++)
        {
            toggle[i].onValueChanged.AddListener(OnToggleValueChange);
            toggleGroup.RegisterToggle(toggle[i]);
        }
    }

    protected virtual void OnEnable()
    {
        if (autoInitPageOnEnable)
            InitPage(currentSelect);
    }

    /// <summary> 初始化页面 </summary>
    public virtual void InitPage()
    {
        InitPage(currentSelect);
    }

    /// <summary> 初始化页面到指定index </summary>
    public virtual void InitPage(int index)
    {
        // currentSelect is set before the toggle is turned on, so the onValueChanged callback this
        // raises finds no change and starts no fade.
        currentSelect        = index;
        toggle[index].isOn = true;

        for (int i = 0; i < panelSub.Length; i++)
        {
            if (i == index)
                panelSub[i].Show(false);
            else
                panelSub[i].Hide(false, null);
        }
    }

    /// <summary> 切换另一页面 </summary>
    public virtual void ChangePage(int index)
    {
        panelSub[currentSelect].ChangeTo(panelSub[index]);
        currentSelect = index;
    }

    /// <summary> toggle状态更改 </summary>
    protected virtual void OnToggleValueChange(bool b)
    {
        // A switch raises onValueChanged for both the old and the new toggle. Only the first
        // active toggle is read, and the currentSelect check keeps the second call from fading
        // again.
        foreach (var activeToggle in toggleGroup.ActiveToggles())
        {
            for (int i = 0; i < toggle.Length; i++)
            {
                //找到真正被pressed的toggle
                if (toggle[i] == activeToggle && currentSelect != i)
                {
                    panelSub[currentSelect].ChangeTo(panelSub[i]);
                    currentSelect = i;
                    
                    AlviTecSoundPlayer.Play(1);
                }
            }

            break;
        }
    }
}
