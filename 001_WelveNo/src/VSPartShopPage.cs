/*
 * Lobby page for the part shop: Show resets the sub-window stack, builds a label bar with a
 * PartWarehouse tab and a go-back entry, and opens either the warehouse sub-window or the default
 * UI depending on subLabel.
 */
using LitJson;
using UnityEngine;

public class VSPartShopPage : LobbyPagePanel
{
    public PartShopMainPanel mainPanel;

    public override void Show(string subLabel, object data, bool newOpenOrGoBack)
    {
        // inPageInitShow stays true for the whole setup and is cleared at the end.
        inPageInitShow = true;

        subWindow = subLabel;
        this.data = data;
        ClearSubWindowBackupStack();
        _ShowPageGO();

        //标签条
        mainLabelButtonInfo.Clear();

        mainLabelButtonInfo.Add(new SPageLabelButtonInfo("PartWarehouse",OnClickPartWarehouse,null));

        MainLabelAddGoBack();

        //处理子窗口
        if (subLabel == "PartWarehouse")
        {
            PartWarehouseMsgBox.ShowSubWindow();
        }
        else
        {
            _ShowDefaultPageUI();
        }

        // Time scale is set back to 1 before the shop panel is shown.
        Time.timeScale = 1;
        mainPanel.Show();

        inPageInitShow = false;
    }


    private void OnClickPartWarehouse()
    {
        PartWarehouseMsgBox.ShowSubWindow();
    }
}
