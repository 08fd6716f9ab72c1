/*
 * The lobby page for managing the fleet. Drag buttons use its static instance as the drag root,
 * and sub-windows use it to hide and show panelMain. Show rebuilds the label buttons with a
 * TalentTech entry and Go Back, then sends the stored item type again so the lists and tab buttons
 * match it. Hide saves the in-use fleet with LazyPush before the base hide runs.
 */
using UnityEngine;

public class VS2FleetPage : LobbyPagePanel
{
	public static VS2FleetPage instance;
	public GameObject panelMain;
	public GameObject panelButtonView;
	public GameObject panelButtonPlay;

	public override void Show(string subLabel, object data,bool newOpenOrGoBack)
	{
		inPageInitShow = true;
		
		subWindow = subLabel;
		this.data = data;
		
		ClearSubWindowBackupStack();
		
		_ShowPageGO();
		
		goWorldObject.transform.localPosition = Vector3.zero;
		Time.timeScale = 1;

		mainLabelButtonInfo.Clear();

		mainLabelButtonInfo.Add(new SPageLabelButtonInfo("TalentTech", OnClickTalentTech, ToDoCheckTalentTech));
		MainLabelAddGoBack();

		_ShowDefaultPageUI();
		Time.timeScale = 1;

		// On the first opening curItemType still holds its CustomUnit default.
		VS2FleetUIEvent.ChangeItemType(VS2FleetUIEvent.curItemType);

		panelMain.SetActive(true);

		inPageInitShow = false;
	}
	
	public override void Hide()
	{
		WorldData.fleetInUse.LazyPush();

		base.Hide();
	}
	
	public override void SceneInit()
	{
		VS2FleetUIEvent.Init();

		// Init clears every event, so this handler is assigned afterwards; plain assignment
		// replaces any earlier handler.
		VS2FleetUIEvent.onItemTypeChangePre = OnItemTypeChangePre;
	}

	private void Awake()
	{
		instance = this;
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	public void OnItemTypeChangePre(GenericType type)
	{
	}

	public void OnClickStart()
	{
	}

	public void OnClickReturn()
	{
		if (VS2FleetUIEvent.inDragging)
			return;
	}

	ToDoTipsType ToDoCheckTalentTech()
	{
		// The TalentTech label shows a Normal tip only while technology points are left.
		if(WorldData.talentTech.techPointLeft > 0)
		{
			return ToDoTipsType.Normal;
		}
		return ToDoTipsType.None;
	}

	void OnClickTalentTech()
	{
		VSTalentTechPanel.ShowSubWindowSwitchMask((win)=>
		{
			panelMain.SetActive(false);
		}
		,()=>
		{
			panelMain.SetActive(true);
		}
		);
	}
}
