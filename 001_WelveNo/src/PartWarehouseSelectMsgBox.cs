/*
 * Modal dialog that wraps a PartWarehouseView for picking parts and exposes the view's selection
 * to callers such as the shop's exit callback. Show slides the main panel in from the left and
 * fades the backing mask to 0.7 alpha. Hide slides the panel out to the right and fades the mask
 * to 0, deactivating the object only when the slide completes. ShowSelect and ShowMultiSelect open
 * the view with a PartRType._Error filter in single-select or multi-select mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;



public class PartWarehouseSelectMsgBox : CibaModalDialog
{

    [SerializeField]
    public GameObject mainPanel;
    public PartWarehouseView partView;
    /// <summary>
    /// Returns the view's list, which stays null until the view is first shown in a select mode.
    /// </summary>
    public PartSelectList selectList { get { return partView.selectList; } }

    public Text textSellPrice;

    private OperButtonInfo[] _buttonInfoSelect_NoInstall;



    public enum Mode
    {
        Select,
        View,
    }

    public override void Show()
    {
        gameObject.SetActive(true);
        shown = true;

        // Running tweens are killed and x is reset to 0 first, so a Show that interrupts a Hide
        // neither fights the old slide nor lets its OnComplete deactivate the object.
        DOTween.Kill(this);
        mainPanel.transform.DOKill();
        GetComponent<Image>().DOKill();
        mainPanel.transform.localPosition = new Vector3(0, mainPanel.transform.localPosition.y, 0);
        // From() starts the panel at x = -1080 and moves it to 0; SetUpdate(true) lets the tween
        // run while Time.timeScale is 0.
        mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetUpdate(true);

        Image maskImage = GetComponent<Image>();
        maskImage.color = CibaColor.Alpha(maskImage.color, 0);
        GetComponent<Image>().DOFade(0.7f, 0.25f).SetUpdate(true);
    }

    public override void Hide()
    {
        shown = false;


        DOTween.Kill(this);
        mainPanel.transform.DOKill();
        GetComponent<Image>().DOKill();
        mainPanel.transform.localPosition = new Vector3(0, mainPanel.transform.localPosition.y, 0);
        mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).OnComplete(delegate ()
        {
            gameObject.SetActive(false);
        });

        Image maskImage = GetComponent<Image>();
        GetComponent<Image>().DOFade(0f, 0.25f).SetUpdate(true);
    }

    void Awake()
    {

    }

    public void ShowSelect()
    {
        PartViewFilter partViewFilter = new PartViewFilter(PartRType._Error,true);
       
        partView.Show(partViewFilter, true, PartGridButtonClickMode.Select, null);
    }

    public void ShowMultiSelect(int maxCount = 0)
    {
        PartViewFilter partViewFilter = new PartViewFilter(PartRType._Error, true);
        
        // A maxCount of 0, the default, means no selection limit.
        partView.Show(partViewFilter, true, PartGridButtonClickMode.MultiSelect, null,maxCount);
    }


}
