/*
 * Reward part of the battle result panel. MissionCompletePrepareData sends the mission-complete
 * request through VSBattleReward; Show must follow it and runs _Show, which waits for the
 * response, fills the reward grid and title, plays a BattleWin dialog if one exists, then opens
 * the reward box and calls onShowReady once that box closes. After a win the video button offers a
 * double reward: a click, or with contract1 a countdown, leads to GetDoubleReward, which opens a
 * chest spin, and when the chest closes _UpdateDoubleRewardUI disables the button and adds the
 * chest reward. Four flags keep that path to a single run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelveNo;

using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
///战斗结算面板的奖励
/// </summary>
public class VS2BattleRewardUI : MonoBehaviour {

    public RewardGridScrollListPanel panelRewardGridList;
    public Button buttonRewardVideo;
    public Text textRewardTitle;
    public Text textVideoTips;

    public bool isCruise;
    
    /// <summary>
    /// Set when the chest window closes; blocks every later claim.
    /// </summary>
    bool _doubleRewardClaimed = false;
    /// <summary>
    /// Set as GetDoubleReward opens the chest, so a repeated ad callback cannot open a second one.
    /// </summary>
    bool _doubleRewardViedoRewarded = false;
    /// <summary>
    /// Set on the first accepted click; stops the countdown from rewriting the tips or claiming on
    /// its own.
    /// </summary>
    bool _doubleRewardClicked = false;
    /// <summary>
    /// Becomes true only after a successful response with stars, so a loss or failed request never
    /// offers the double reward.
    /// </summary>
    bool _hasBattleDoubleReward = false;
    /// <summary>
    /// Guards _Show against running twice.
    /// </summary>
    bool _show = false;
    
    VSBattleReward battleReward;
    CibaRequest reqMissionComplete;

    void Awake() {
        // Created lazily here and in MissionCompletePrepareData, so whichever runs first makes it.
        if (battleReward == null) {
            battleReward = new VSBattleReward();
        }
        buttonRewardVideo.onClick.AddListener(OnClickViewVideo);
    }
    
    public void MissionCompletePrepareData(VSGameMode mode, int missionId, int diffcult, int star) {
        if (battleReward == null) {
            battleReward = new VSBattleReward();
        }
        // _Show later waits on this request, so this must run before Show or _Show meets a null
        // request.
        reqMissionComplete = battleReward.MissionComplete(mode, missionId, diffcult, star);
    }
    
    public void Show(Action onShowReady) {
        StartCoroutine(_Show(onShowReady));
    }
    
    public IEnumerator _Show(Action onShowReady) {
        if (_show) {
            Debug.Log("VS2BattleRewardUI.Show: already shown");
            yield break;
        }
        _show = true;
        
        // The waiting blocker appears only if the response has not arrived yet.
        if (!reqMissionComplete.isRsp) {
            FullScreenBlockController.instance.rspWaitingDelay.Show(1f, false, .2f, 0f);
        }
        yield return new WaitUntil(()=>{return reqMissionComplete.isRsp;});
        FullScreenBlockController.instance.rspWaitingDelay.Hide();
        // On failure the coroutine ends here: no rewards, no dialog, and onShowReady is never
        // called.
        if (reqMissionComplete.isRspFailOrError) {
            Debug.Log("VS2BattleRewardUI.Show: reqMissionComplete.isRspFailOrError");
            yield break;
        }

        panelRewardGridList.Show(battleReward.totalRewardList);
        // No stars: lose title, no video button, onShowReady at once and no reward box.
        if (battleReward.star <= 0) {
            textRewardTitle.text = CibaLocalization.GetUI("Reward") + CibaLocalization.GetUI("RewardModify_Lose");
            buttonRewardVideo.gameObject.SetActive(false);
            if (onShowReady != null) { onShowReady(); }
            yield break;
        }
        if (battleReward.mode == VSGameMode.Pirate) {
            textRewardTitle.text = CibaLocalization.GetUI("Reward") + CibaLocalization.GetUI("RewardModify_Pirate");
        } else {
            textRewardTitle.text = CibaLocalization.GetUI("Reward");
        }

        _hasBattleDoubleReward = true;
        buttonRewardVideo.gameObject.SetActive(_hasBattleDoubleReward);
        // Without contract1 the tips invite an ad; with it they show the VIP text with 3 until the
        // countdown rewrites it.
        if (!VSWorldData.topUp.contract1) {
            textVideoTips.text = CibaLocalization.GetUI("ViewVideoReward_Tips");
        }
        else {
            textVideoTips.text = CibaLocalization.FormatUI("ViewVideoReward_Vip", 3);
        }

        // A BattleWin dialog for this mission, if any, plays first and the reward box opens on its
        // exit.
        VSDialogStage stage = VSDialog.Find(VSDialogCondition.BattleWin, battleReward.missionId);
        if (stage != null) {
            CibaModalDialogManager.ShowWindow("MessageBoxVSDialog").SetExitCallback(
                (CibaModalDialog md) => {
                    _ShowRewardMsgBox(battleReward.totalRewardList, onShowReady);
                }
            ).Get<VSMsgBoxDialog>().Init(stage);
        } else {
            _ShowRewardMsgBox(battleReward.totalRewardList, onShowReady);
        }
    }

    void _UpdateDoubleRewardUI() {
        // Marked claimed first so OnClickViewVideo and GetDoubleReward refuse any further claim.
        _doubleRewardClaimed = true;
        buttonRewardVideo.interactable = false;
        Text textBtnReward = buttonRewardVideo.GetComponentInChildren<Text>();
        if (textBtnReward != null) {
            // Color.gray (0.5, 0.5, 0.5, 1) times 0.7 gives (0.35, 0.35, 0.35, 0.7), so alpha dims
            // as well.
            textBtnReward.color = Color.gray * .7f;
            Image image = textBtnReward.GetComponentInChildren<Image>();
            if (image != null) {
                image.color = Color.gray * .7f;
            }
        }
        textVideoTips.text = string.Empty;
        textVideoTips.gameObject.SetActive(false);

        // Existing grids refresh before the chest reward is appended to the list.
        foreach (var v in panelRewardGridList.grids) {
            v.Refresh();
        }
        panelRewardGridList.Add(battleReward.vidoeChestReward);
    }
        
    void _ShowRewardMsgBox (List<IReward> list, Action onShowReady) {
        // onShowReady runs when the player closes this box, then the contract1 countdown starts.
        CibaModalDialogManager.ShowWindow("MessageBoxBattleRewardShow").SetExitCallback(
            (CibaModalDialog md) => {
                if (onShowReady != null) { onShowReady(); }
                _StartAutoGetVideoReward();
            }
        ).Get<MessageBoxRewardShow>().Show(list);
    }

    void _StartAutoGetVideoReward() {
        //开始计时
        if (WorldData.topUp.contract1) {
            // With contract1 the tween runs from 6 to 1 over 5 s and the tips show (int)f, so at
            // 2.5 s f is 3.5 and shows 3. SetUpdate(true) uses unscaled time; SetId lets
            // StopAutoGetVideoReward find it.
            float timeRemain = 6f;
            DOVirtual.Float(timeRemain, 1f, 5f, (float f) => {
                if (!_doubleRewardClicked) {
                    textVideoTips.text = CibaLocalization.FormatUI("ViewVideoReward_Vip", (int)f);
                }
            }).OnComplete(() => {
                // At the end the reward is claimed automatically unless the player has already
                // clicked.
                textVideoTips.text = string.Empty;
                if (!_doubleRewardClicked) {
                    OnClickViewVideo();
                }
            }).SetUpdate(true).SetId(textVideoTips);
        }
    }

    public void StopAutoGetVideoReward() {
        // Kill without completing skips OnComplete, so no automatic claim follows.
        DOTween.Kill(textVideoTips);
    }

    void GetDoubleReward() {
        // A claimed or already rewarded state makes repeated calls, such as a second ad callback,
        // do nothing.
        if (_doubleRewardClaimed) { return; }
        if (_doubleRewardViedoRewarded) { return; }
        _doubleRewardViedoRewarded = true;
        List<IReward> rewardList = new List<IReward>();
        // The chest's exit callback applies the claimed state and greys the button.
        VSChestPanel boxChest = CibaModalDialogManager.ShowWindow("MessageBoxChest").SetExitCallback(
            (CibaModalDialog md) => {
                _UpdateDoubleRewardUI();
            }
        ).Get<VSChestPanel>();
        IReward spinReward = null;
        // Game mode picks the spin set-up; each uses ConfigCLevel.GetRandom_Shop() and the same
        // rewardList.
        if (battleReward.mode == VSGameMode.Endless) {
            spinReward = boxChest.InitEndlessSpin(ConfigCLevel.GetRandom_Shop(), rewardList);
        }
        else if (battleReward.mode == VSGameMode.Pirate) {
            spinReward = boxChest.InitPirateSpin(ConfigCLevel.GetRandom_Shop(), rewardList);
        }
        else {
            spinReward = boxChest.InitMissionDoubleRewardSpin(ConfigCLevel.GetRandom_Shop(), rewardList);
        }
        // The double-reward request carries the spin result; ShowSpin receives both the list and
        // that request.
        CibaRequest req = battleReward.GetDoubleReward(spinReward);
        boxChest.ShowSpin(rewardList, req);
    }

    void OnClickViewVideo() {
        // The click sound plays even when a guard below ignores the click.
        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClick);
        if (!_hasBattleDoubleReward) { return; }
        if (_doubleRewardClicked) { return; }
        if (_doubleRewardViedoRewarded) { return; }
        if (_doubleRewardClaimed) { return; }

        // Set before any ad, so the countdown stops and later clicks are ignored whatever the ad
        // outcome.
        _doubleRewardClicked = true;
        textVideoTips.text = string.Empty;
        
        // Without contract1 the reward waits for the ad's reward callback; with it the chest opens
        // at once.
        if (!VSWorldData.topUp.contract1) {
            //开始广告
            CibaAppTool.AutoAdsInit((string type, int amount) => {
                //播放成功过后领取奖励
                GetDoubleReward();; //奖励翻倍
            }, null, null,null);
            CibaAppTool.AutoAdsShowVideo();
        }
        else 
        {
            GetDoubleReward();
        }
    }
}
