/*
 * Toggle for showing slot ranges on the unit view's weapon layer. Entering the Weapon layer turns
 * it on and schedules it off after 3 seconds; other layers hide the button. A click flips
 * showRange and the highlight.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSUnitViewSlotRangeShowButton : MonoBehaviour, ICibaSceneInit
{
    [HideInInspector]
    public bool showRange;
    public Image imageHighlight;

    private void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
    {
        // The tween's id is this component, so Kill cancels any pending auto-off before a layer
        // change or a click sets the state.
        DOTween.Kill(this);
        // 武器层时先显示攻击范围，3秒后自动关闭
        if (slotLayer == SlotLayer.Weapon)
        {
            gameObject.SetActive(true);
            showRange = true;
            imageHighlight.enabled = true;
            DOVirtual.DelayedCall(3,()=>
            {
                showRange = false;
                imageHighlight.enabled = false;
            }).SetId(this);
        }
        else
        {
            showRange = false;
            gameObject.SetActive(false);
        }
    }

    public void SceneInit()
    {
        VSUnitViewUIEvent.onSlotLayerChange += OnSlotLayerChange;
    }

    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    private void OnClick()
    {
        DOTween.Kill(this);
        showRange = !showRange;
        if (showRange)
        {
            imageHighlight.enabled = true;
        }
        else
        {
            imageHighlight.enabled = false;
        }
    }
}
