/*
 * Lobby base page. Show resets the page fields, swaps the shared world object for the default
 * background, restores normal game speed and rebuilds the main label buttons; Hide reverses the
 * background swap. Update polls whether the cruise PVP defence notice should appear. The button
 * handlers open the More dialog, the cruise shop and the PVP record window.
 */
using UnityEngine;

public class VSBasePage : LobbyPagePanel
{
    public override void Show(string subLabel, object data, bool newOpenOrGoBack)
    {
        // inPageInitShow stays true for the whole of Show and is cleared on its last line.
        inPageInitShow = true;
        this.subWindow = subLabel;
        this.data = data;
        ClearSubWindowBackupStack();
        _ShowPageGO();
        VSLobbyMain.instance.pageCommonWorldObject.SetActive(false);
        VSLobbyMain.instance.defaultBackground.SetActive(true);
        goWorldObject.transform.localPosition = Vector3.zero;
        
        // Forces normal game speed on every show, whatever time scale was set before.
        Time.timeScale = 1.0f;

        mainLabelButtonInfo.Clear();
        mainLabelButtonInfo.Add(new SPageLabelButtonInfo("More", OnClickMore, ToDoCheckMore));
        MainLabelAddGoBack();
        // Non-null data triggers nothing further; only null data shows the default page UI.
        if (data != null)
        {
        }
        else
        {
            _ShowDefaultPageUI();
        }
        inPageInitShow = false;
    }

    public override void Hide()
    {
        base.Hide();
        VSLobbyMain.instance.defaultBackground.SetActive(false);
        VSLobbyMain.instance.pageCommonWorldObject.SetActive(true);
    }

    void Update()
    {
        VSCruisePVPDefenceNoticeMainPanel.CheckShow();
    }

    public void OnClickMore()
    {
        CibaModalDialogManager.ShowWindow("MessageBoxMore");
    }

    ToDoTipsType ToDoCheckMore()
    {
        // The More button shows a Normal tip marker while there is new mail, and no marker
        // otherwise.
        if (VSWorldData.HasNewMail())
        {
            return ToDoTipsType.Normal;
        }

        return ToDoTipsType.None;
    }

    public void OnClickShopCruise()
    {
        VSLobbyMain.instance.ui.pageManager.Show("ShopCruise", null, null);
    }

    public void OnClickCruisePVPRecord()
    {
        VSCruisePVPRecordMainPanel.ShowSubWindow();
    }
}
