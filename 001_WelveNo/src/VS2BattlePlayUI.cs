/*
 * Battle HUD that works as a static singleton, set in Awake and cleared in OnDestroy. Init hands
 * the player building to the unit, skill and custom-unit buttons. It numbers and hides the lane
 * areas, fills both base health bars and parks the quest text off-screen. Update then refreshes
 * the health bars and slides the quest text in when it changes. It also colours and formats the
 * battle clock and mirrors the enemy AI's text while that panel is active. The drag handlers of
 * the buttons call ShowChannelAreas and HideChannelAreas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;

public class VS2BattlePlayUI : MonoBehaviour
{
    #region getset
    public static VS2BattlePlayUI instance;
    #endregion

    #region Serialize

    public Image imageMyHpBar;
    public Image imageEnemyHpBar;

    public Text textTime;
    public Text textQuestInfo;
    public Text textQuestInfoTitle;

    public VS2BattleUnitButton[] buttonUnits;
    public VS2BattleSkillButton buttonSkill;
    public VS2BattleCustomUnitButton buttonCustomUnit;

    public VS2ChannelArea[] channelAreas;

    public UnityEngine.UI.Text textAnalysis;
    #endregion

    private VS2PlayerBuilding player0Building;

    private bool _showQuestInfo;
    private float _questXPos;

    public void Init(VS2PlayerBuilding building, BaseSkill skill, int faction)
    {
        for (int i = 0; i < buttonUnits.Length; ++i)
        {
            buttonUnits[i].Init(building, i, faction);
        }

        player0Building = building;

        buttonSkill.Init(building, skill, faction);
        buttonCustomUnit.Init(building, faction);

        for (int i = 0; i < channelAreas.Length; ++i)
        {
            // Each lane's index is its array position. The drag handlers read this value back as
            // the lane a unit or skill goes to.
            channelAreas[i].channelIdx = i;
            channelAreas[i].Hide();
        }

        imageMyHpBar.fillAmount = 1;
        imageEnemyHpBar.fillAmount = 1;

        // The shown x is remembered and the text is moved 500 units left of it, so that the
        // slide-in has somewhere to start from.
        _questXPos = textQuestInfo.transform.localPosition.x;
        textQuestInfo.transform.localPosition = new Vector3(_questXPos - 500, textQuestInfo.transform.localPosition.y, 0);
        StartCoroutine(_QuestInfoShow());


    }

    private IEnumerator _QuestInfoShow()
    {
        _showQuestInfo = false;
        // The first text is shown for 5 seconds rather than the 3 used later. `_showQuestInfo`
        // only turns on once that first slide-out completes, so Update cannot interrupt it.
        yield return new WaitUntil(()=> textQuestInfo.text != string.Empty);

        textQuestInfo.transform.DOLocalMoveX(_questXPos, 0.25f, false);
        textQuestInfo.transform.DOLocalMoveX(_questXPos - 500, 0.25f, false).SetDelay(5).OnComplete( ()=> {_showQuestInfo = true; });
    }

    public void ShowChannelAreas()
    {
        for (int i = 0; i < channelAreas.Length; ++i)
        {
            channelAreas[i].Show();
        }
    }

    public void HideChannelAreas()
    {
        for (int i = 0; i < channelAreas.Length; ++i)
        {
            channelAreas[i].Hide();
        }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    private float myHpBarShadowTimer = 0.2f;
    private float enemyHpBarShadowTimer = 0.2f;

    private string _lastQuestInfo = string.Empty;

    void Update()
    {
        if (VS2BattleMain.instance.baseHulls[0])
            imageMyHpBar.fillAmount = (float)VS2BattleMain.instance.baseHulls[0].curHp / VS2BattleMain.instance.baseHulls[0].hp;
        if (VS2BattleMain.instance.baseHulls[1])
            imageEnemyHpBar.fillAmount = (float)VS2BattleMain.instance.baseHulls[1].curHp / VS2BattleMain.instance.baseHulls[1].hp;

        if(_showQuestInfo && _lastQuestInfo != textQuestInfo.text && textQuestInfo.text != string.Empty)
        {
            // Killing the running tweens stops an earlier delayed slide-out from pulling the new
            // text away early.
            textQuestInfo.transform.DOKill();
            textQuestInfo.transform.DOLocalMoveX(_questXPos, 0.25f, false);
            textQuestInfo.transform.DOLocalMoveX(_questXPos - 500, 0.25f, false).SetDelay(3);
        }

        _lastQuestInfo = textQuestInfo.text;

        // The clock flashes once `gameTime` minus the elapsed timer is 60 or less. With a
        // `gameTime` of 300 and a timer of 245.3, the difference is 55 and the clock flashes.
        // PingPong over 0.2 swings the blend from red to yellow and back every 0.4 seconds.
        if (VSBattle.gameTime - (int)VSBattle.gameTimer <= 60)
        {
            float p = Mathf.PingPong(Time.time, 0.2f) / 0.2f;
            textTime.color = Color.Lerp(Color.red, Color.yellow, p);
        }
        else
        {
            textTime.color = Color.green;
        }

        // The timer is shown as minutes and zero-padded seconds, so 125.7 displays as 2:05.
        textTime.text = ((int)VSBattle.gameTimer / 60).ToString() + ":" + ((int)VSBattle.gameTimer % 60).ToString("00");

        if(textAnalysis.gameObject.activeSelf)
        {
            textAnalysis.text = VS2BattleMain.instance.enemyAi.ToText();
        }
    }

    /// <summary>
    /// Resets every unit button except `exclude`. Passing null resets them all.
    /// </summary>
    public void ClearState(VS2BattleUnitButton exclude)
    {
        for(int i=0;i<buttonUnits.Length;++i)
        {
            if(exclude != buttonUnits[i])
            {
                buttonUnits[i].ClearState();
            }
        }
    }
}
