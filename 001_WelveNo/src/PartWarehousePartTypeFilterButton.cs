/*
 * One type-filter toggle in the part warehouse: a click sets the view's filter to this button's
 * PartRType, or clears it with PartRType._Error if that type is already active. PartWarehouseView
 * calls Init with itself and whether filtering is allowed. It calls UpdateState after each filter
 * change to set the highlight image and the icon brightness.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartWarehousePartTypeFilterButton : MonoBehaviour
{
    public PartRType type;

    private PartWarehouseView _view;
    private Image _icon;
    
    public Image _image;

    private Button _button;
    private bool enableFilter;

    void Awake()
    {
        // Expects the icon Image on the first child and a Button on the same object; the icon
        // starts dimmed to 0.3 until Init runs.
        _icon = transform.GetChild(0).GetComponent<Image>();

        _button = GetComponent<Button>();
        _button.onClick.AddListener(OnClick);
     
        _icon.color = Color.white * 0.3f;
    }


    public void Init(PartWarehouseView view, bool enable)
    {
        _view = view;
        enableFilter = enable;

        // When filtering is disabled the button is made non-interactable.
        _button.interactable = enableFilter;

        UpdateState();
    }

    public void UpdateState()
    {

        PartViewFilter filter = _view.filter;

        // A type is active if it equals partFType or the fragment type of partEnable. Icon
        // brightness is then 1.0 when active and enabled, 0.85 when active and disabled, 0.7 when
        // inactive and enabled, and 0.3 when inactive and disabled; the highlight image shows only
        // when active and enabled.
        if (filter.partFType == type || PartRTypeHelper.SubToFragmentType(_view.filter.partEnable) == type)
        {
            if (enableFilter)
            {
                _image.gameObject.SetActive(true);
                _icon.color = Color.white;
            }
            else
            {
                _image.gameObject.SetActive(false);
                _icon.color = Color.white * 0.85f;
            }
        }
        else
        {
            if (enableFilter)
            {
                _image.gameObject.SetActive(false);
                _icon.color = Color.white * 0.7f;
            }
            else
            {
                _image.gameObject.SetActive(false);
                _icon.color = Color.white *0.3f;
            }
        }
    }

    public void OnClick()
    {
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick, 1f);

        PartViewFilter filter = _view.filter;

        // Uses the same activity test as UpdateState, so clicking the active type turns type
        // filtering off.
        if (filter.partFType == type || PartRTypeHelper.SubToFragmentType(_view.filter.partEnable) == type)
        {
            _view.ChangeFilter(PartRType._Error);
        }
        else
        {
            _view.ChangeFilter(type);
        }
    }

}
