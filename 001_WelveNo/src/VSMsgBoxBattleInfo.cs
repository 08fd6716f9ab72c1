/*
 * Runs the lobby dialog that briefs one mission before battle. It shows the title, help text,
 * stars, quest and lose conditions, stage colours, enemy unit icons, rewards and drops, and offers
 * one normal battle, two fast-battle buttons and a fuel-box button. ShowSubWindow switches the
 * lobby sub-window, opens the modal and calls Init. Init fills the view from the mission config
 * and ends with _SetState, which recomputes costs and button labels; Update reruns _SetState
 * through _reUpdate until a battle is started. Each button is registered with a click handler, a
 * check callback that sets errorMsg when it returns false, and the shared OnClickError, which pops
 * that message up.
 */
using WelveNo;
using AlviTec;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VSMsgBoxBattleInfo : CibaModalDialog
{
  /// <summary>
  /// Sub-window key that ShowSubWindow passes to ChangeSubWindow together with the enter info.
  /// </summary>
  public const string subWindowName = "BattleInfo";

  public GameObject mainPanel;
  public Text textTitle;
  public Text textStage;
  public Text textRecommend;
  public Image[] imageStars;
  public Sprite starOn;
  public Sprite starOff;
  public Image[] imageCircles;
  public Image[] imageStage;
  public Text[] textQuest;
  public Text textHelp;
  public GameObject goDrop;
  public VSMissionComptuerUnitIcon[] commonUnitIcon;
  public RewardGridListPanel missionRewardList;
  public RewardGridListPanel dropList;
  public CibaNetButton buttonBattle;
  public CibaNetButton buttonFastBattle10;
  public CibaNetButton buttonFastBattle3;
  public CibaNetButton buttonUseFuelBox;

  /// <summary>
  /// Set by Init and read by Update and every click and check handler, so Init has to run before
  /// them.
  /// </summary>
  private BattleEnterInfo _enterInfo;

  /// <summary>
  /// Raw counts from the last _SetState; they can be zero or below, and the fast-click handlers
  /// reject that, while only the button labels are clamped to at least 1.
  /// </summary>
  private int _fastCount10 = 1;
  private int _fastCount3 = 1;
  private int _useFuelBoxCount = 1;

  /// <summary>
  /// Set when the normal battle button is clicked; from then on the periodic refresh in Update
  /// skips _SetState.
  /// </summary>
  private bool _enterBattle;

  protected CibaRepeatExecutor _reUpdate = new CibaRepeatExecutor(true);

  /// <summary>
  /// Order: switch the page sub-window, set the label buttons (Fleet opens the Fleet page, Close
  /// exits the modal with Cancel), show the account panel and play the sound, then show the modal
  /// with OnSubWindowClose as its Cancel callback. Init returns this, so the caller gets the filled
  /// dialog.
  /// </summary>
  public static VSMsgBoxBattleInfo ShowSubWindow(BattleEnterInfo enterInfo)
  {
    LobbyPageManager.CurPage.ChangeSubWindow(subWindowName, new object[] { enterInfo });

    List<SPageLabelButtonInfo> list = new List<SPageLabelButtonInfo>();
    list.Add(new SPageLabelButtonInfo("Fleet",
      () => { LobbyPageManager.instance.Show("Fleet", null, null); }));
    list.Add(new SPageLabelButtonInfo("Close", 
      () => { VSLobbyMain.pageMDManager.Exit(ModalDialogExitCode.Cancel); }));

    LobbyPageManager.CurPage.ShowUIAuto(list, VSAccountStatePanel.State.BattleInfo, false);
    VSAudioPlayer.PlayOneShot(VSAudio.UIButtonEnterChapter, 1);

    return VSLobbyMain.pageMDManager.Show("MessageBoxBattleInfo")
      .SetExitCallback(ModalDialogExitCode.Cancel, LobbyPageManager.CurPage.OnSubWindowClose)
      .Get<VSMsgBoxBattleInfo>().Init(enterInfo);
  }

  public override bool ExitEx(ModalDialogExitCode result)
  {
    return base.ExitEx(result);
  }

  /// <summary>
  /// Kills running tweens on the panel transform, resets it to zero and slides it in from x -1080
  /// over 0.25 s; SetUpdate(true) lets the tween run even when Unity's time scale is zero.
  /// </summary>
  public override void Show()
  {
    gameObject.SetActive(true);
    shown = true;
    DOTween.Kill(mainPanel.transform);
    mainPanel.transform.localPosition = Vector3.zero;
    mainPanel.transform.DOLocalMoveX(-1080, 0.25f).From().SetUpdate(true);
  }

  /// <summary>
  /// Resets the panel to zero and slides it out to x 1080; the GameObject is deactivated only in
  /// OnComplete, after the slide ends.
  /// </summary>
  public override void Hide()
  {
    shown = false;
    DOTween.Kill(this);
    mainPanel.transform.localPosition = Vector3.zero;
    mainPanel.transform.DOLocalMoveX(1080, 0.25f).SetUpdate(true).OnComplete(() => {
      gameObject.SetActive(false);
      });
  }

  static Action _drawFastBattleState;
  static Action _drawFastBattleMask;

  public VSMsgBoxBattleInfo Init(BattleEnterInfo data)
  {
    GlobalPlayer.InitDefault();
    _enterBattle = false;
    _enterInfo = data;
    var cfg = VSMissionDefine.missionData.Get(_enterInfo.mode, _enterInfo.id, _enterInfo.diffcult);
    int missionId = _enterInfo.id;

    // The chapter key is "M" plus ceil(id / 3), so ids 1–3 give "M1" and id 7 gives 7/3 = 2.33,
    // rounded up to "M3".
    textTitle.text = VSUtils.GetMissionIdDesc(_enterInfo.diffcult, missionId, false) + " " +
      CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", "M" + Mathf.CeilToInt(missionId / 3f));
    textRecommend.text = CibaLocalization.Get(CibaLocalization.UI, "VSLobby", "Recommend") + cfg.Recommend;
    textHelp.text = CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", cfg.quest.missionMode);
    // eventList is split on ';' and empty entries are skipped. Each entry is split on ',', and
    // only entries whose first field starts with "MEEn" add localized text to the help line.
    string[] missionEvents = cfg.eventList.Split(new char[] { ';' });
    foreach (string e in missionEvents) {
      if (e != string.Empty) {
        string[] arg = e.Split(new char[] { ',' });
        if (arg[0].StartsWith("MEEn") && arg != null) {
          textHelp.text += CibaLocalization.Get(CibaLocalization.Scene, "VSLobby", arg[0]);
          
        }
      }

    }
   

    // Started after all help text is appended, so the effect plays the full text.
    textHelp.GetComponent<TextKeyboardEffect>().Show(0.25f, 0.03f);

    // The first starCount images get starOn and the rest up to index 2 get starOff. For example, 2
    // stars set images 0 and 1 on and image 2 off.
    int starCount = VSWorldData.missionPass.GetStarCount(data.id, data.diffcult);
    for (int j = 0; j < starCount; j++)
    {
      imageStars[j].sprite = starOn;
    }
    for (int j = starCount; j < 3; j++)
    {
      imageStars[j].sprite = starOff;
    }
   

    // Quest 1 is shown for every mission; quests 2 and 3 depend on the branch below.
    textQuest[0].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", cfg.quest.quest1.ToString(), cfg.quest.questParam1);
    // Prelude missions hide quests 2 and 3 and their stars. The else branch turns them back on, so
    // a later Init for a normal mission undoes an earlier prelude one.
    if (_enterInfo.mode == VSGameMode.Mission && VSUtils.IsPreludeMission(missionId))
    {
      //手写固定新手任务不需要显示1\2号任务
      textQuest[1].gameObject.SetActive(false);
      textQuest[2].gameObject.SetActive(false);
      imageStars[1].gameObject.SetActive(false);      
      imageStars[2].gameObject.SetActive(false);
     
    }
    else
    {
      textQuest[1].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", cfg.quest.quest2.ToString(), cfg.quest.questParam2);
      textQuest[2].text = CibaLocalization.Format(CibaLocalization.Common, "QuestType", cfg.quest.quest3.ToString(), cfg.quest.questParam3);
      textQuest[1].gameObject.SetActive(true);
      textQuest[2].gameObject.SetActive(true);
      imageStars[1].gameObject.SetActive(true);
      imageStars[2].gameObject.SetActive(true);

    }
    // The second lose condition is hidden only when it is WinInTime with parameter 0; any other
    // type or parameter is shown.
    textQuest[3].text = CibaLocalization.Format(CibaLocalization.Common, "LoseQuestType", cfg.quest.loseQuest1.ToString(), cfg.quest.loseQuestParam1);
    if (cfg.quest.loseQuest2 != MissionLoseQuestType.WinInTime || cfg.quest.loseQuestParam2 != 0)
    {
      textQuest[4].text = CibaLocalization.Format(CibaLocalization.Common, "LoseQuestType", cfg.quest.loseQuest2.ToString(), cfg.quest.loseQuestParam2);
      textQuest[4].gameObject.SetActive(true);
    }
    else
    {
      textQuest[4].gameObject.SetActive(false);
    }

    // Colours follow the mission's place in its group of three (missionId % 3). Id 5 gives 2: the
    // first slot is cyan, the second red and the third grey. Id 6 gives 0: the third slot is red
    // until IsPass(6, -1) holds, and then all three are cyan.
    textStage.text = VSUtils.GetStageName(missionId);
    //测试得出颜色
    if (missionId % 3 == 1)
    {

      imageStage[0].color = new Color(1f, 0, 0);
      imageStage[1].color = new Color(0.5f, 0.5f, 0.5f);
      imageStage[2].color = new Color(0.5f, 0.5f, 0.5f);
      imageCircles[0].color = new Color(1f, 0, 0);
      imageCircles[1].color = new Color(0.5f, 0.5f, 0.5f);
      imageCircles[2].color = new Color(0.5f, 0.5f, 0.5f);


    }
    if (missionId % 3 == 2)
    {
      imageStage[0].color = new Color(0, 1f, 1f);
      imageStage[1].color = new Color(1f, 0, 0);
      imageStage[2].color = new Color(0.5f, 0.5f, 0.5f);
      imageCircles[0].color = new Color(0, 1f, 1f);
      imageCircles[1].color = new Color(1f, 0, 0);
      imageCircles[2].color = new Color(0.5f, 0.5f, 0.5f);


    }
    if (missionId % 3 == 0 )
    {
      if (VSWorldData.missionPass.IsPass(missionId,-1))
      {
        imageStage[0].color = new Color(0, 1f, 1f);
        imageStage[1].color = new Color(0, 1f, 1f);
        imageStage[2].color = new Color(0, 1f, 1f);
        imageCircles[0].color = new Color(0, 1f, 1f);
        imageCircles[1].color = new Color(0, 1f, 1f);
        imageCircles[2].color = new Color(0, 1f, 1f);
      }
      else {
        imageStage[0].color = new Color(0, 1f, 1f);
        imageStage[1].color = new Color(0, 1f, 1f);
        imageStage[2].color = new Color(1f, 0, 0);
        imageCircles[0].color = new Color(0, 1f, 1f);
        imageCircles[1].color = new Color(0, 1f, 1f);
        imageCircles[2].color = new Color(1f, 0, 0);

      }


    }
    // Each icon gets the mission id and its own index, so the icon array's length decides how many
    // units are shown.
    for (int j = 0; j < commonUnitIcon.Length; j++)
    {
      commonUnitIcon[j].InitFromMission(missionId, j);
    }
    // Both reward lists are cleared before adding, so calling Init again replaces the entries
    // instead of appending.
    int rewardBase = ConfigBattleDrop.GetMoneyRewardBase(data.mode, data.diffcult, data.id);
    int baseExp = (int)ConfigBattleDrop._.BaseExpReward;
    //奖励
    {
      RewardAccount moneyReward = new RewardAccount();
      moneyReward.Init(AccountType.Money, rewardBase);

      RewardPlayerBaseExp playerBaseExp = new RewardPlayerBaseExp();
      playerBaseExp.Init(baseExp);

      missionRewardList.Clear();
      missionRewardList.Add(moneyReward);
      missionRewardList.Add(playerBaseExp);
    }
    //掉落
    InfoReward cfgDrop = null;
    // Drops are looked up only in Mission mode; other modes, or a null result, hide the drop
    // section.
    if (data.mode == VSGameMode.Mission)
      cfgDrop = InfoMissionDrop.GetReward(data.diffcult, data.id);
    if (cfgDrop == null)
    {
      goDrop.SetActive(false);
    }
    else
    {
      goDrop.SetActive(true);
      dropList.Clear();
      dropList.Add(RewardFactory.CreateFromQuest(cfgDrop));
    }

    // Runs last, so the buttons reflect the player's resources when the dialog opens.
    _SetState();

    return this;
  }

  /// <summary>
  /// Labels and costs use the count clamped to at least 1. A zero count still shows "x1" and one
  /// battle's cost, while the fields keep 0. The cost shown is the count times the per-battle cost,
  /// e.g. 10 × 6 fuel = 60.
  /// </summary>
  void _SetState()
  {
    _fastCount10 = VSFastFight.GetFastFightCount(10);
    _fastCount3 = VSFastFight.GetFastFightCount(3);
    int fastCount10 = _fastCount10;
    if (fastCount10 < 1)
      fastCount10 = 1;

    int fastCount3 = _fastCount3;
    if (fastCount3 < 1)
      fastCount3 = 1;
    //开始按钮
    { CibaAmount fuel = new CibaAmount((int)ConfigMisc._.BattleFuelCost);
      // Flags the amount as an error only when fuel is below one battle's cost, not below the
      // multiplied total.
      fuel.ErrorCheck(WorldData.playerInfo.fuel < (int)ConfigMisc._.BattleFuelCost);
      fuel.Prefix(ConfigInlineIcon.Get("Fuel"));
      buttonBattle.textTips.text = fuel.ToString();
      }

    //勾选战斗10次
    {
      CibaAmount fuel = new CibaAmount(fastCount10 * (int)ConfigMisc._.BattleFuelCost);
      fuel.ErrorCheck(WorldData.playerInfo.fuel < (int)ConfigMisc._.BattleFuelCost);
      fuel.Prefix(ConfigInlineIcon.Get("Fuel"));
      CibaAmount token = new CibaAmount(fastCount10 * (int)ConfigMisc._.BattleFastFightTokenCost);
      token.ErrorCheck(WorldData.items["FastFightToken"] < (int)ConfigMisc._.BattleFastFightTokenCost);
      token.Prefix(ConfigInlineIcon.Get("FastFightToken"));
      buttonFastBattle10.textTips.text = fuel.ToString() + "  " + token.ToString();
      buttonFastBattle10.textTitle.text = CibaLocalization.GetUI("Button", "FastFight") + " x" + fastCount10;
      }
    //战斗3次
    {
      CibaAmount fuel = new CibaAmount(fastCount3 * (int)ConfigMisc._.BattleFuelCost);
      fuel.ErrorCheck(WorldData.playerInfo.fuel < (int)ConfigMisc._.BattleFuelCost);
      fuel.Prefix(ConfigInlineIcon.Get("Fuel"));
      CibaAmount token = new CibaAmount(fastCount3 * (int)ConfigMisc._.BattleFastFightTokenCost);
      token.ErrorCheck(WorldData.items["FastFightToken"] < (int)ConfigMisc._.BattleFastFightTokenCost);
      token.Prefix(ConfigInlineIcon.Get("FastFightToken"));
      buttonFastBattle3.textTips.text = fuel.ToString() + "  " + token.ToString();
      buttonFastBattle3.textTitle.text = CibaLocalization.GetUI("Button", "FastFight") + " x" + fastCount3;
    }
    //使用点卡按钮
    {
      // The box count is the smaller of the missing fuel and the owned boxes. With max 100, fuel
      // 95 and 3 boxes it is 3; with 10 boxes it is 5. If fuel is at or above max it is 0 or less,
      // and the label shows 1.
      _useFuelBoxCount = WorldData.playerInfo.maxFuel - WorldData.playerInfo.fuel;
      int count = WorldData.items["FuelBox"];
      if (_useFuelBoxCount > count)
        _useFuelBoxCount = count;
      int use = _useFuelBoxCount;
      if (use < 1)
        use = 1;
      CibaAmount i = new CibaAmount(use);
      i.ErrorCheck(WorldData.items["FuelBox"] < 1);
      i.Prefix(ConfigInlineIcon.Get("FuelBox"));
      buttonUseFuelBox.textTips.text = i.ToString(WorldData.items["FuelBox"]);
      buttonUseFuelBox.textTitle.text = CibaLocalization.GetUI("Button", "UseFuelBox") + " x" + use;
      }

    // Called after all texts are set, one per button.
    buttonFastBattle10.UpdateState();
    buttonFastBattle3.UpdateState();
    buttonBattle.UpdateState();
    buttonUseFuelBox.UpdateState();
  }

  /// <summary>
  /// Pairs each button's click handler with its check callback; all four share OnClickError.
  /// </summary>
  private void Awake()
  {
    buttonBattle.AddListener(OnClickBattle, OnCheckBattle, OnClickError);
    buttonFastBattle10.AddListener(OnClickFast10, OnCheckFast, OnClickError);
    buttonFastBattle3.AddListener(OnClickFast3, OnCheckFast, OnClickError);
    buttonUseFuelBox.AddListener(OnClickUseFuelBox, OnCheckUseFuelBox, OnClickError);
  }

  private void Update()
  {

    // How many circles spin matches the mission's place in its group of three, at 60 degrees per
    // second; unscaledDeltaTime keeps them turning when the time scale is zero.
    if (_enterInfo.id % 3 == 1)
    {
      imageCircles[0].transform.Rotate(new Vector3(0, 0,1f * 60 * Time.unscaledDeltaTime));
    }
    if (_enterInfo.id % 3 == 2)
    {
      imageCircles[0].transform.Rotate(new Vector3(0, 0, 1f * 60 * Time.unscaledDeltaTime));
      imageCircles[1].transform.Rotate(new Vector3(0, 0,  1f* 60 * Time.unscaledDeltaTime));
    }
    if (_enterInfo.id % 3 == 0)
    {
      imageCircles[0].transform.Rotate(new Vector3(0, 0,  1f * 60 * Time.unscaledDeltaTime));
      imageCircles[1].transform.Rotate(new Vector3(0, 0, 1f * 60 * Time.unscaledDeltaTime));
      imageCircles[2].transform.Rotate(new Vector3(0, 0, 1f * 60 * Time.unscaledDeltaTime));
    }



    // _SetState is passed to _reUpdate with 0.5 as its first argument and is skipped once
    // _enterBattle is set.
    _reUpdate.Update(0.5f, () => {
      if (!_enterBattle)
      {
        _SetState();
      }



    });
  }

  /// <summary>
  /// Sends the fuel-cost request through the button; only a successful response calls EnterBattle
  /// with the stored enter info.
  /// </summary>
  private void OnClickBattle(CibaButton b)
  {
    _enterBattle = true;
    CibaNetButton n = b as CibaNetButton;
    n.RTRequestMode(DataAPI.PlayerInfo_FuelCost((int)ConfigMisc._.BattleFuelCost)
        .AddRspSucc((r) => {
          VSLobbyMain.instance.EnterBattle(_enterInfo);
        }));
  }

  /// <summary>
  /// Checks the total cost of all _fastCount10 battles, unlike OnCheckFast, which checks one
  /// battle; any shortfall or a count of zero returns silently. The dialog exits with FastFight
  /// before the fast-fight panel opens with the count, token total and fuel total.
  /// </summary>
  private void OnClickFast10(CibaButton button)
  {
    if (WorldData.playerInfo.fuel < _fastCount10 * (int)ConfigMisc._.BattleFuelCost)
    {
      return;
    }
    if (WorldData.items["FastFightToken"] < _fastCount10 * (int)ConfigMisc._.BattleFastFightTokenCost)
    {
      return;
    }
    if (_fastCount10 <= 0)
    {
      return;
    }

    Exit(ModalDialogExitCode.FastFight);
    VSFastFightMainPanel.ShowSubWindow(_enterInfo, _fastCount10, _fastCount10 * (int)ConfigMisc._.BattleFastFightTokenCost, _fastCount10 * (int)ConfigMisc._.BattleFuelCost);
  }

  /// <summary>
  /// Same flow as OnClickFast10, using the count for the 3-battle button.
  /// </summary>
  private void OnClickFast3(CibaButton button)
  {
    if (WorldData.playerInfo.fuel < _fastCount3 * (int)ConfigMisc._.BattleFuelCost)
    {
      return;
    }
    if (WorldData.items["FastFightToken"] < _fastCount3 * (int)ConfigMisc._.BattleFastFightTokenCost)
    {
      return;
    }
    if (_fastCount3 <= 0)
    {
      return;
    }

    Exit(ModalDialogExitCode.FastFight);
    VSFastFightMainPanel.ShowSubWindow(_enterInfo, _fastCount3, _fastCount3 * (int)ConfigMisc._.BattleFastFightTokenCost, _fastCount3 * (int)ConfigMisc._.BattleFuelCost);
  }

  /// <summary>
  /// Rejects the click when no box is owned, the count is zero or below, or fuel is already at max.
  /// It then pairs a FuelBox item change of _useFuelBoxCount with a fuel-add request for the same
  /// amount.
  /// </summary>
  private void OnClickUseFuelBox(CibaButton button)
  {
    if (WorldData.items["FuelBox"] < 1)
    {
      return;
    }

    if (_useFuelBoxCount <= 0)
    {
      return;
    }

    if (WorldData.playerInfo.fuel >= WorldData.playerInfo.maxFuel)
    {
      return;
    }

    PlayerItemChange change = new PlayerItemChange("FuelBox", _useFuelBoxCount);


    CibaRequest msg = DataAPI.PlayerInfo_FuelAdd(_useFuelBoxCount, change);

    // Shows the waiting screen for the request; _SetState then recomputes the labels from the
    // current WorldData values.
    FullScreenBlockController.ShowCommonRspWaitingScreen(msg);

    _SetState();
  }

  /// <summary>
  /// Checks fuel first, then part capacity; the first failure sets errorMsg and returns false.
  /// </summary>
  private bool OnCheckBattle(CibaButton button)
  {
    if (WorldData.playerInfo.fuel < (int)ConfigMisc._.BattleFuelCost)
    {
      button.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughFuel");
      return false;
    }
    if (WorldData.parts.isFull)
    {
      button.errorMsg = CibaLocalization.GetScene("Msg", "PartCapacityLimit");
      return false;
    }
    return true;
  }

  /// <summary>
  /// Shared by both fast buttons, so it checks one battle's fuel and token cost. The order is three
  /// stars, fuel, tokens, then part capacity.
  /// </summary>
  private bool OnCheckFast(CibaButton button)
  {
    //3星通过要求
    int star = VSWorldData.missionPass.GetStarCount(_enterInfo.id, _enterInfo.diffcult);
    if (star < 3)
    {
      button.errorMsg = CibaLocalization.GetScene("Msg", "FastBattle3StarNeed");
      return false;
    }
    //体力消耗
    if (WorldData.playerInfo.fuel < (int)ConfigMisc._.BattleFuelCost)
    {
      button.errorMsg = CibaLocalization.GetScene("Msg", "NoEnoughFuel");
      return false;
    }
    //快打消耗
    if (WorldData.items["FastFightToken"] < (int)ConfigMisc._.BattleFastFightTokenCost)
    {
      button.errorMsg = CibaLocalization.FormatSceneType("Msg", "AmountNoEnough",
        CibaLocalization.Get("PlayerItem", "FastFightToken"));
      return false;
    }
    if (WorldData.parts.isFull)
    {
      button.errorMsg = CibaLocalization.GetScene("Msg", "PartCapacityLimit");
      return false;
    }
    return true;
  }

  /*
   * 处理错误的点击命令
   */
  private void OnClickError(CibaButton button)
  {
    // Places the popup at the button's (0, 1) anchor point and shows it only when a check has set
    // errorMsg.
    Vector2 v = CibaPopupWindowHelper.GetPopupWorldPoint(button.transform as RectTransform, new Vector2(0, 1f));
    if (button.errorMsg != null)
      CibaPopupTextWindow.ShowMsg(button.errorMsg, v, 3);
  }

  /// <summary>
  /// Passes only with at least one FuelBox owned and fuel below maxFuel.
  /// </summary>
  private bool OnCheckUseFuelBox(CibaButton button)
  {
    //料金
    if (WorldData.items["FuelBox"] < 1)
    {
      button.errorMsg = CibaLocalization.FormatSceneType("Msg", "AmountNoEnough",
        CibaLocalization.Get("PlayerItem", "FuelBox"));
      return false;
    }
    if (WorldData.playerInfo.fuel >= WorldData.playerInfo.maxFuel)
    {
      button.errorMsg = CibaLocalization.FormatSceneType("Msg", "MaxLimitFuel");
      return false;
    }
    return true;
  }
}
