/*
 * Tab button for one slot layer in the unit view. On every layer change it shows its highlight and
 * full icon colour only when the layer is its own, and dims otherwise. A click raises
 * SlotLayerChange only when its layer is not already active.
 */
using UnityEngine;
using UnityEngine.UI;

public class VSUnitViewSlotLayerButton : MonoBehaviour, ICibaSceneInit
{
    public SlotLayer slotLayer;
    public Image imageHighlight;
    public Image imageIcon;

    private Color _colorOrign;

    private bool _active;

    public void SceneInit()
    {
        VSUnitViewUIEvent.onSlotLayerChange += OnSlotLayerChange;
    }

    private void Awake()
    {
        _colorOrign = imageIcon.color;
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    private void OnSlotLayerChange(int unitId, SlotLayer slotLayer)
    {
        if (this.slotLayer != slotLayer)
        {
            // Multiplying a Color by 0.5 halves the alpha as well as the RGB values.
            imageIcon.color = _colorOrign * 0.5f;
            imageHighlight.gameObject.SetActive(false);
            _active = false;
        }
        else
        {
            imageIcon.color = _colorOrign;
            imageHighlight.gameObject.SetActive(true);
            _active = true;
        }
    }

    private void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (!_active)
        {
            VSUnitViewUIEvent.SlotLayerChange(slotLayer);
        }
    }
}
