/*
 * Lobby page that shows a player's custom unit, with panels switching by slot layer. Show loads
 * the passed player's source list, picks the given unit or the list's first one, and moves the
 * model node under the UI marker. Hide clears that source list again. SceneInit subscribes to the
 * unit and layer events, then runs SceneInit on every child that implements ICibaSceneInit.
 */
using UnityEngine;

public class VSUnitViewPage : LobbyPagePanel
{
    public static VSUnitViewPage instance;

    public GameObject panelUnitInfo;
    public GameObject panelUnitCharPower;
    public GameObject panelUnitCharAll;
    public GameObject panelUnitName;
    public VSUnitViewSlotRangeShowButton buttonSlotRangeShow;
    
    public RectTransform panelUnitModelPosInUI;
    public Transform nodeUnitModelShow;
    public Camera gameCamera;

    public override void Show(string subLabel, object data, bool newOpenOrGoBack)
    {
        // 这个界面需要独立处理，要写个页面正在初始化的标记
        inPageInitShow = true;
        subWindow = subLabel;
        this.data = data;
        ClearSubWindowBackupStack();
        _ShowPageGO();
        mainLabelButtonInfo.Clear();
        MainLabelAddGoBack();
        _ShowDefaultPageUI();

        int unitId = -1;
        // The data must be an object[] holding a PlayerData at 0 and an int unit id at 1; any
        // other shape throws on these casts. Example: {player, 0} shows the player's first unit.
        object[] dt = (object[])data;
        VSUnitViewUIEvent.player = (PlayerData)dt[0];
        VSUnitViewUIEvent.player.LoadSourceList();
        unitId = (int)dt[1];
        if (unitId > 0)
        {
            VSUnitViewUIEvent.UnitChange(unitId, SlotLayer.None);
        }
        else
        {
            // Relies on unitIdList holding at least one id.
            VSUnitViewUIEvent.UnitChange(VSUnitViewUIEvent.player.customUnits.unitIdList[0], SlotLayer.None);
        }

        // The marker's screen point gets the game camera's near-plane depth and is turned back
        // into a world point passed through CibaMath.Z0, so the model node sits where the marker
        // appears on screen.
        Vector3 screenPosition = RectTransformUtility.WorldToScreenPoint(null, panelUnitModelPosInUI.position);
        screenPosition.z = gameCamera.nearClipPlane;
        nodeUnitModelShow.position = CibaMath.Z0(gameCamera.ScreenToWorldPoint(screenPosition));

        // 防止该界面隐藏时停止了游戏
        Time.timeScale = 1;

        // 页面初始化完成结束
        inPageInitShow = false;
    }

    public override void Hide()
    {
        if (VSUnitViewUIEvent.player != null)
        {
            VSUnitViewUIEvent.player.ClearSourceList();
        }

        base.Hide();
    }

    public override void SceneInit()
    {
        VSUnitViewUIEvent.Init();
        VSUnitViewUIEvent.onUnitChange += OnUnitChange;
        VSUnitViewUIEvent.onSlotLayerChangePre += OnSlotLayerChangePre;
        // Passing true includes inactive children, so hidden panels subscribe to the events too.
        foreach (ICibaSceneInit i in GetComponentsInChildren<ICibaSceneInit>(true))
        {
            i.SceneInit();
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public void OnUnitChange(int unitId)
    {
        VSUnitViewUIEvent.player.sourceList.ShowCustomUnit(unitId, nodeUnitModelShow);
    }

    public void OnSlotLayerChangePre(int unitId, SlotLayer slotLayer)
    {
        CustomUnit unit = VSUnitViewUIEvent.player.sourceList.GetCustomUnit(unitId);
        unit.rootPart.ShowLayer(slotLayer);
        // None shows the overview panels and name at scale 2; Weapon shows the power panel and
        // range button at 1.75; other layers show the power panel at 2.5. The z scale stays 1.
        if (slotLayer == SlotLayer.None)
        {
            panelUnitInfo.SetActive(true);
            panelUnitCharPower.SetActive(false);
            panelUnitCharAll.SetActive(true);
            panelUnitName.SetActive(true);
            buttonSlotRangeShow.gameObject.SetActive(false);
            unit.transform.localScale = new Vector3(2, 2, 1);
        }
        else
        {
            panelUnitInfo.SetActive(true);
            panelUnitCharPower.SetActive(true);
            panelUnitCharAll.SetActive(false);
            panelUnitName.SetActive(false);
            if (slotLayer == SlotLayer.Weapon)
            {
                buttonSlotRangeShow.gameObject.SetActive(true);
                unit.transform.localScale = new Vector3(1.75f, 1.75f, 1);
            }
            else
            {
                buttonSlotRangeShow.gameObject.SetActive(false);
                unit.transform.localScale = new Vector3(2.5f, 2.5f, 1);
            }
        }
    }
}
