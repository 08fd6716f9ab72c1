/*
 * Full-screen driver list for one source: a panel of driver slots plus a unit info panel, both of
 * which slide in and out. Either static entry point sets up the lobby page's Close button, account
 * state bar and blueprint panel, shows the "MessageBoxDriverList" dialog and calls Init, which
 * numbers the slots and binds them to the source. Show and Hide animate both panels with tweens
 * that ignore the time scale. Hide kills the tweens tagged with this object before starting its
 * own. Hide also recalculates the player's global and source data before sliding out.
 */
using UnityEngine;
using UnityEngine.UI;
using AlviTec;
using System.Collections.Generic;
using DG.Tweening;

public class VS2DriverListPanel : CibaModalDialog
{
	public const string subWindowName = "DriverList";
	
	public GameObject mainPanel;
	
	public Transform panelDrivers;

    public VS2GenericInfoMainPanel unitInfoPanel;

    private VS2GenericSource _source;

    /// <summary>
    /// Switches the page's sub window first, then shows the dialog. Cancelling it, including
    /// through the Close button, runs the page's OnSubWindowClose.
    /// </summary>
    public static VS2DriverListPanel ShowSubWindow(VS2GenericSource source)
	{
        LobbyPageManager.CurPage.ChangeSubWindow(VS2DriverListPanel.subWindowName, source.name);

        List<SPageLabelButtonInfo> pageButtonInfos = new List<SPageLabelButtonInfo>() {
            new SPageLabelButtonInfo("Close", () => 
            { VSLobbyMain.pageMDManager.Exit (ModalDialogExitCode.Cancel); }
            , null)
        };

        LobbyPageManager.CurPage.ShowUIAuto(
            pageButtonInfos,
            VSAccountStatePanel.State.Driver,
            false);

        VSAccountStatePanel.instance.panelBlueprint.Show(source);

        return VSLobbyMain.pageMDManager.Show("MessageBoxDriverList")
			.SetExitCallback(ModalDialogExitCode.Cancel,LobbyPageManager.CurPage.OnSubWindowClose)
			.Get<VS2DriverListPanel>()
                .Init(source);
    }


    /// <summary>
    /// Variant where the sub window switch and the dialog are deferred into the callback given to
    /// ShowUISubWindowMode. onShow receives the opened panel, and onClose runs only after the page
    /// has finished closing the sub window.
    /// </summary>
    public static void ShowSubWindowSwitchMask(VS2GenericSource source, System.Action<VS2DriverListPanel> onShow, System.Action onClose)
    {
        List<SPageLabelButtonInfo> pageButtonInfos = new List<SPageLabelButtonInfo>() {
            new SPageLabelButtonInfo("Close", () => 
            { VSLobbyMain.pageMDManager.Exit (ModalDialogExitCode.Cancel); }
            , null)
        };

        VSAccountStatePanel.instance.panelBlueprint.Show(source);

        LobbyPageManager.CurPage.ShowUISubWindowMode(
            pageButtonInfos,
            VSAccountStatePanel.State.Driver,
            false,
            delegate() {
                LobbyPageManager.CurPage.ChangeSubWindow(VS2DriverListPanel.subWindowName, source.name);

                VS2DriverListPanel win = VSLobbyMain.pageMDManager.Show("MessageBoxDriverList")
                    .SetExitCallback(ModalDialogExitCode.Cancel,
                        delegate(CibaModalDialog md) {
                            LobbyPageManager.CurPage.OnSubWindowClose(
                                delegate() {
                                    if(onClose != null)
                                    {
                                        onClose();
                                    }
                            });
                        })
                        .Get<VS2DriverListPanel>()
                    .Init(source);

                if(onShow != null)
                {
                    onShow(win);
                }
            });
    }

    /// <summary>
    /// Resting anchored y of the unit info panel, captured before Awake moves it.
    /// </summary>
    float posUnitInfoPanel;

    void Awake()
    {
        posUnitInfoPanel = unitInfoPanel.GetComponent<RectTransform>().anchoredPosition.y;
        
        // Parks the info panel one panel height above its resting place so the first Show can drop
        // it in.
        unitInfoPanel.GetComponent<RectTransform> ().anchoredPosition = 
            new Vector2 (unitInfoPanel.GetComponent<RectTransform> ().anchoredPosition.x,
            posUnitInfoPanel + GetComponent<RectTransform> ().rect.height);
    }

	public override void Show ()
	{
		gameObject.SetActive (true);
		shown = true;
        
        DOTween.Kill(this);
		
		mainPanel.transform.localPosition = new Vector3 (0f, 0f, 0f);

        // From() makes the main panel start 1080 units to the left and slide back to zero over
        // 0.25 s.
        mainPanel.transform.DOLocalMoveX (-1080f, 0.25f)
            .From ()
            .SetUpdate (true);

        unitInfoPanel.GetComponent<RectTransform> ().anchoredPosition = 
            new Vector2 (unitInfoPanel.GetComponent<RectTransform> ().anchoredPosition.x,
            posUnitInfoPanel + unitInfoPanel.GetComponent<RectTransform> ().rect.height);

        // Drops the info panel into place only after the main panel's 0.25 s slide has finished.
        unitInfoPanel.GetComponent<RectTransform>()
            .DOAnchorPosY (posUnitInfoPanel, 0.3f)
            .SetUpdate(true)
			.SetId(this)
            .SetDelay (0.25f);
	}
	
	public override void Hide ()
	{
		shown = false;
        
        DOTween.Kill(this);
        
        WorldData.player.CalcGlobal();
        WorldData.player.CalcSourceList();

		mainPanel.transform.localPosition = new Vector3 (0f, 0f, 0f);
        mainPanel.transform.DOLocalMoveX (1080f, 0.25f)
            .SetUpdate(true)
            .SetId(this)
            .OnComplete(delegate() {
            // The object is deactivated only once the slide-out completes, so the animation stays
            // visible.
            gameObject.SetActive (false);
        });
        
        unitInfoPanel
            .GetComponent<RectTransform>()
            .DOAnchorPosY(posUnitInfoPanel 
            + GetComponent<RectTransform>().rect.height,0.2f)
            .SetUpdate(true)
            .SetId(this);
	}

	private VS2DriverListPanel Init (VS2GenericSource source)
	{
		_source = source;
        unitInfoPanel.Show(source,null);

		// Slot ids count only children that carry a VS2DriverSlot, so children slot, label, slot
		// get ids 0 and 1.
		for (int i = 0, slotId = 0 ; i < panelDrivers.childCount ; ++i) 
		{
			VS2DriverSlot slot = panelDrivers.GetChild (i).GetComponent<VS2DriverSlot> ();
			if(slot != null)
			{
				slot.Show(_source,slotId++);
			}
		}

		return this;
	}


}
