/*
 * Drives one mission marker on the world map. Reload reads the parent object's name to tell
 * special flags (Home, HardModeFlag, EndlessFlag, names starting with Pirate) from numbered
 * missions, then sets the title, number, stars, lock state and the alien or human unit beside the
 * marker. Start calls Reload once, and callers can call it again to refresh. A short tap handled
 * in OnPointerUp either shows a popup message or opens the battle info window through
 * ShowBattleInfo. The static clickDisable flag is shared by every icon: it is set when a window
 * opens and cleared by that window's exit callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using DG.Tweening;

public class VSMissionIcon : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Sprite starOn;
    public Sprite starOff;
    public GameObject clickEffctType;
    public CircleCollider2D effectCenter;
    public CircleCollider2D effectCenter2;
    public VSChestIcon chestL;
    public VSChestIcon chestR;
    public GameObject goSettlement;
    public GameObject goMissionInfo;
    /// <summary>
    /// Set by Reload when the mission's star count is negative; a tap on a locked icon only shows a
    /// message. It stays false for the special flags.
    /// </summary>
    bool _locked;
    TextMesh missionName;
    TextMesh missionNumber;
    TextMesh misssonState;
    AsyncOperation m_Async;
    /// <summary>
    /// Set on press; Update adds elapsed seconds to clickTimer while clickStart is set, so
    /// OnPointerUp can reject long presses.
    /// </summary>
    bool clickStart;
    float clickTimer;
    /// <summary>
    /// When true, Update flips the icon between the mission info and settlement panels, and a tap
    /// does not open the battle window.
    /// </summary>
    bool isSettlment;

    float settlementIconTimer;

    VSMissionClickEffect clickEffect;
    VSMissionClickEffect clickEffect2;

    /// <summary>
    /// Three renderers found by Reload under MissionInfo; entry k shows starOn when k is below the
    /// star count.
    /// </summary>
    SpriteRenderer[] star = new SpriteRenderer[3];

    /// <summary>
    /// The mission this icon stands for, derived in Reload from the parent name; a tap on a Pirate
    /// icon sets it to 0.
    /// </summary>
    int missionId;

    void Awake()
    {
        settlementIconTimer = 0;
    }

    public void Reload()
    {
        string scaleName = transform.parent.name;
        missionName = transform.Find("MissionInfo/Name").GetComponent<TextMesh>();
        missionNumber = transform.Find("MissionInfo/Number").GetComponent<TextMesh>();
        misssonState = transform.Find("MissionInfo/State").GetComponent<TextMesh>();
        star[0] = transform.Find("MissionInfo/Star0").GetComponent<SpriteRenderer>();
        star[1] = transform.Find("MissionInfo/Star1").GetComponent<SpriteRenderer>();
        star[2] = transform.Find("MissionInfo/Star2").GetComponent<SpriteRenderer>();

        misssonState.gameObject.SetActive(false);
        missionNumber.text = string.Empty;

        // Special flags have no numeric name, so they must return before the int.Parse below; they
        // show only a localized title keyed by "M" plus the parent name.
        if (scaleName == "Home" || scaleName == "HardModeFlag"|| scaleName.StartsWith("Pirate") || scaleName == "EndlessFlag")
        {
            goSettlement.SetActive(false);
            missionName.text = CibaLocalization.GetScene("M" + scaleName);
            misssonState.text = string.Empty;

            star[0].gameObject.SetActive(false);
            star[1].gameObject.SetActive(false);
            star[2].gameObject.SetActive(false);

            // The hard-mode flag hides itself and its parent once hard mode is on.
            if (scaleName == "HardModeFlag")
            {
                if (VSSetting.IsHard())
                {
                    transform.parent.gameObject.SetActive(false);
                    gameObject.SetActive(false);
                }
                else
                {
                    transform.parent.gameObject.SetActive(true);
                    gameObject.SetActive(true);
                }
            }

            chestL.gameObject.SetActive(false);
            chestR.gameObject.SetActive(false);

            return;
        }

        // A numbered slot N covers ids N-2, N-1 and N: it shows N-2 until that is passed, then N-1
        // until that is passed, then N. Example: parent "9" with 7 passed and 8 not passed gives
        // missionId 8.
        missionId = int.Parse(scaleName);
        if (VSWorldData.missionPass.IsPass(missionId - 2))
        {
            if (VSWorldData.missionPass.IsPass(missionId - 1))
                missionId = int.Parse(scaleName);
            else
                missionId = int.Parse(scaleName) - 1;
        }
        else
            missionId = int.Parse(scaleName) - 2;

        VSMissionData.Mission mission = VSMissionDefine.missionData.Get(VSGameMode.Mission, missionId, VSSetting.diffcultShown);

        int starCount = VSWorldData.missionPass.GetStarCount(missionId);
        chestL.gameObject.SetActive(false);
        chestR.gameObject.SetActive(false);
        // A negative star count means not unlocked; zero means unlocked but not cleared, and those
        // stars then pulse their alpha toward 0.5 in an endless yoyo.
        if (starCount < 0)
        {
            _locked = true;
            goMissionInfo.SetActive(true);
            missionName.gameObject.SetActive(true);
            missionNumber.gameObject.SetActive(false);
            misssonState.gameObject.SetActive(false);
            star[0].gameObject.SetActive(false);
            star[1].gameObject.SetActive(false);
            star[2].gameObject.SetActive(false);
        }
        else
        {
            _locked = false;
            goMissionInfo.SetActive(true);
            star[0].gameObject.SetActive(true);
            star[1].gameObject.SetActive(true);
            star[2].gameObject.SetActive(true);
            misssonState.text = string.Empty;

            if (starCount == 0)
            {
                for (int i = 0; i < 3; ++i)
                {
                    star[i].DOFade(0.5f, 0.5f).SetLoops(-1, LoopType.Yoyo);
                }
            }

            // k carries over between the loops, so the first starCount stars get starOn and the
            // rest starOff; starCount must be at most 3, the size of star.
            int k = 0;
            for (; k < starCount; ++k)
                star[k].sprite = starOn;
            for (; k < 3; ++k)
                star[k].sprite = starOff;
        }

        //此关卡显示
        if (starCount > 0)
        {
            // Once any star is earned, the parent's HumanUnit replaces its AlienUnit; either child
            // may be absent.
            Transform alien = transform.parent.Find("AlienUnit");
            if (alien != null)
                alien.gameObject.SetActive(false);
            Transform human = transform.parent.Find("HumanUnit");
            if (human != null)
                human.gameObject.SetActive(true);
        }
        else
        {
            Transform alien = transform.parent.Find("AlienUnit");
            if (alien != null)
                alien.gameObject.SetActive(true);
            Transform human = transform.parent.Find("HumanUnit");
            if (human != null)
                human.gameObject.SetActive(false);
        }

        isSettlment = false;
        if (isSettlment)
        {
            goSettlement.SetActive(false);
        }
        else
        {
            goSettlement.SetActive(false);
        }

        // Resets any rotation left by the flip in Update so the info panel faces front.
        goMissionInfo.transform.eulerAngles = new Vector3(0, 0, 0);

        string diffcultName = " " + VSUtils.GetStageName(missionId);
        // Each group of three ids is one stage, g = ceil(id/3), shown as chapter (g-1)/20+1 and
        // index (g-1)%20+1, truncated by the int casts. Example: id 62 gives g 21 and "2 - 1"; id
        // 59 gives g 20 and "1 - 20".
        missionNumber.text = string.Format("{0} - {1}", (int)((Mathf.Ceil(missionId / 3f) - 1) / 20 + 1), (int)((Mathf.Ceil(missionId / 3f) - 1) % 20 + 1)) + diffcultName;
        // The title is keyed by the stage number g, so all three ids of a stage share one name.
        missionName.text = string.Format("{0}\n", CibaLocalization.GetScene("M" + Mathf.Ceil(missionId / 3f)));
    }

    public void Start()
    {
        Reload();
    }

    /// <summary>
    /// Static, so every icon shares it: it blocks taps while a window opened from any icon is
    /// shown. OnEnable clears it.
    /// </summary>
    static bool clickDisable;
    void OnEnable()
    {
        clickDisable = false;
    }

    void Update()
    {
        if (Common.pause)
            return;

        if (clickStart)
        {
            clickTimer += Time.deltaTime;
        }

        //****图标状态在关卡信息和结算信息间转换
        if (isSettlment)
        {
            // The flip runs on a 10 s cycle: to 4.5 s info faces front, to 5 s info turns edge-on,
            // to 5.5 s settlement turns to face front, to 9 s settlement stays shown, to 9.5 s
            // settlement turns away, to 10 s info turns back. Subtracting 10 instead of zeroing
            // keeps the frame's overshoot.
            settlementIconTimer += Time.deltaTime;
            if (settlementIconTimer > 10)
                settlementIconTimer -= 10;

            if (settlementIconTimer < 4.5f)
            {
                goMissionInfo.transform.eulerAngles = new Vector3(0, 0, 0);
                goSettlement.transform.eulerAngles = new Vector3(0, 90, 0);
            }
            else if (settlementIconTimer < 5)
            {
                goSettlement.transform.eulerAngles = new Vector3(0, 90, 0);

                // Example: at 4.75 s rate is 0.5, so the info panel is turned 45 degrees about Y.
                float rate = (settlementIconTimer - 4.5f) / 0.5f;
                goMissionInfo.transform.eulerAngles = new Vector3(0, rate * 90, 0);
            }
            //换向结算信息
            else if (settlementIconTimer < 5.5f)
            {
                goMissionInfo.transform.eulerAngles = new Vector3(0, 90, 0);

                float rate = 1 - (settlementIconTimer - 5) / 0.5f;
                goSettlement.transform.eulerAngles = new Vector3(0, 90 * rate, 0);
            }
            //显示结算信息结束
            else if (settlementIconTimer < 9)
            {
                goMissionInfo.transform.eulerAngles = new Vector3(0, 90, 0);
                goSettlement.transform.eulerAngles = new Vector3(0, 0, 0);
            }
            //换向关卡信息
            else if (settlementIconTimer < 9.5f)
            {
                goMissionInfo.transform.eulerAngles = new Vector3(0, 90, 0);

                float rate = (settlementIconTimer - 9f) / 0.5f;
                goSettlement.transform.eulerAngles = new Vector3(0, 90 * rate, 0);
            }
            else if (settlementIconTimer < 10f)
            {
                goSettlement.transform.eulerAngles = new Vector3(0, 90, 0);

                float rate = 1 - (settlementIconTimer - 9.5f) / 0.5f;
                goMissionInfo.transform.eulerAngles = new Vector3(0, 90 * rate, 0);
            }
        }
    }

    IEnumerator LoadScene(string levelName)
    {
        // Keeps the operation in m_Async; yielding it resumes the coroutine when the load
        // finishes.
        m_Async = SceneManager.LoadSceneAsync(levelName);
        yield return m_Async;
    }

    public void OnPointerDown(PointerEventData data)
    {
        clickStart = true;
        clickTimer = 0;
    }

    public void OnPointerUp(PointerEventData data)
    {
        string scaleName = transform.parent.name;
        // Only taps count: a press over 0.5 s, a drag over 12 pixels (compared squared against
        // 144), or a window still open from an earlier tap cancels the action.
        if (clickTimer > 0.5f)
            return;

        if ((data.position - data.pressPosition).sqrMagnitude > 12 * 12)
            return;

        if (clickDisable)
            return;

        // Each accepted tap locks the map camera briefly, before the locked and flag checks.
        VSWorldMapCamera.current.LockForAMoment();
        if (_locked)
        {
            CibaPopupFixWindow.ShowMsg(CibaLocalization.GetScene("LockedOnClick"), data.position);
            VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            return;
        }

        // Pirate names are not in this test, so Pirate icons fall through to the battle window;
        // EndlessFlag only returns.
        if (scaleName == "Home" || scaleName == "HardModeFlag" || scaleName == "EndlessFlag")
        {
            if (scaleName == "Home")
            {
                CibaPopupFixWindow.ShowMsg(CibaLocalization.GetScene("HomeDescOnClick"), data.position);
                VSAudioPlayer.PlayOneShot(VSAudio.UIError);
            }
            else if (scaleName == "HardModeFlag")
            {
                // Hard mode opens only after mission 40 has at least one star.
                if (VSWorldData.missionPass.GetStarCount(40) > 0)
                {
                    VSSetting.SetHardMode(true);
                    VSWorldMapMain.instance.ui.ShowSwitchHardMode();
                    VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickPlant);
                }
                else
                {
                    CibaPopupFixWindow.ShowMsg(CibaLocalization.GetScene("HardModeFlagOnClick"), data.position);
                    VSAudioPlayer.PlayOneShot(VSAudio.UIError);
                }

            }
            return;
        }

        VSAudioPlayer.PlayOneShot(VSAudio.UIButtonClickPlant);

        if (scaleName.StartsWith("Pirate"))
        {
            // Id 0 also skips the entry-dialog lookup in ShowBattleInfo, which runs only for
            // positive ids.
            missionId = 0;
        }

        if (!isSettlment)
        {
            ShowBattleInfo();
        }
    }


    /// <summary>
    /// Builds a Mission-mode BattleEnterInfo for missionId. If an entry dialog exists, the dialog
    /// opens first and the battle window opens from its exit callback; either way clickDisable is
    /// cleared only when the battle window itself closes.
    /// </summary>
    public void ShowBattleInfo()
    {
        BattleEnterInfo info;
        try
        {
            info = new BattleEnterInfo();
            info.mode = VSGameMode.Mission;
            info.id = missionId;
        }
        catch (Exception)
        {
            Debug.LogError("非法的关卡名字:" + missionId);
            return;
        }
        VSDialogStage condtionDialog = null;
        if (missionId > 0)
        {
            condtionDialog = VSDialog.Find(VSDialogCondition.WorldMapMissionEnter, missionId);
        }
        if (condtionDialog != null)
        {
            {
                CibaModalDialog condtionMD = CibaModalDialogManager.ShowWindow("MessageBoxVSDialog");
                condtionMD.SetExitCallback(delegate(CibaModalDialog md)
                {
                    VSMsgBoxBattleInfo subMD = VSMsgBoxBattleInfo.ShowSubWindow(info);
                    subMD.SetExitCallback(delegate(CibaModalDialog md2)
                    {
                        clickDisable = false;
                    });
                });
                condtionMD.Get<VSMsgBoxDialog>().Init(condtionDialog);
                clickDisable = true;
            }
        }
        else
        {
            VSMsgBoxBattleInfo subMD = VSMsgBoxBattleInfo.ShowSubWindow(info);
            subMD.SetExitCallback(delegate(CibaModalDialog md)
            {
                clickDisable = false;
            });
            clickDisable = true;
        }
    }
}
