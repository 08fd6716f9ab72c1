/*
 * Shows the player's base level, name and experience progress, and reads no data until login
 * succeeds. While the level is unchanged, Update eases the fill bar and the experience number
 * towards their current values through two CibaGradientNumber instances. When the level changes,
 * it plays a two-step tween that fills the bar to full and then fills it from empty to the new
 * rate. The easers are re-seeded when that tween ends, and easing is paused while it runs.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VSBaseLevelPanel : MonoBehaviour
{
    public Text textLevel;
    public Text textProgress;
    public Image imageProgress;
    public Text textUserName;

    CibaGradientNumber _gnRate = new CibaGradientNumber(0, 1, 0.5f);
    CibaGradientNumber _gnProgress = new CibaGradientNumber(0, 500, 0.5f);

    private int curLevel = 0;           // 当前的等级
    private bool inLevelUp = false;    // 是否处于升级动效中
    /// <summary>
    /// Update waits for this flag, so the level read in Start is the baseline and is never treated
    /// as a level-up.
    /// </summary>
    private bool levelInited = false;  // 是否已初始化当前等级

    IEnumerator Start()
    {
        yield return new WaitUntil(() => GameClient.isLoginOK);

        curLevel = WorldData.playerBase.level;
        levelInited = true;

        textLevel.text = WorldData.playerBase.level + "";
        textProgress.text = WorldData.playerBase.GetExpLevelUpText();
        textUserName.text = GameClient.dataUser.nickName;

        imageProgress.fillAmount = (WorldData.playerBase.GetExpLevelUpRate());
        // Seeding the easers with the current values stops the first frames from animating up from
        // zero.
        _gnRate.Init(imageProgress.fillAmount);
        _gnProgress.Init(WorldData.playerBase.exp);

    }

    // Update is called once per frame
    void Update()
    {
        if (!GameClient.isLoginOK || !levelInited) return;

        int newLevel = WorldData.playerBase.level;

        textLevel.text = WorldData.playerBase.level + "";
        textUserName.text = GameClient.dataUser.nickName;

        if (curLevel == newLevel)
        {
            if (!inLevelUp)
            {
                textProgress.text = WorldData.playerBase.GetExpLevelUpText();
                imageProgress.fillAmount = (WorldData.playerBase.GetExpLevelUpRate());

                _gnRate.Set(WorldData.playerBase.GetExpLevelUpRate(), -1);
                imageProgress.fillAmount = _gnRate.Get();

                _gnProgress.Set(WorldData.playerBase.exp, -1);
                // The text shows the eased experience, truncated to an integer, over the required
                // amount.
                textProgress.text = (int)_gnProgress.Get() + "/" + WorldData.playerBase.GetLevelUpExpRequireText();

                // Unscaled time keeps the easing running when the time scale is zero.
                _gnRate.Update(Time.unscaledDeltaTime);
                _gnProgress.Update(Time.unscaledDeltaTime);
            }
            return;
        }
        else
        {
            curLevel = newLevel;
            textProgress.text = string.Empty;
            inLevelUp = true;
            // Each step lasts 0.1 s and ignores time scale; the null checks cover the image being
            // destroyed mid-tween.
            DOTween.Sequence().Append(DOVirtual.Float(imageProgress.fillAmount, 1f, 0.1f, (f) =>
            {
                if (imageProgress != null)
                {
                    imageProgress.fillAmount = f;
                }
            }).SetUpdate(true)).Append(DOVirtual.Float(0, (WorldData.playerBase.GetExpLevelUpRate()), 0.1f, (f) =>
             {
                 if (imageProgress != null)
                 {
                     imageProgress.fillAmount = f;
                 }
              }).SetUpdate(true)).OnComplete(() =>
              {
                 inLevelUp = false;
                 textProgress.text = WorldData.playerBase.GetExpLevelUpText();

                 // Re-seeding from where the tween stopped keeps normal easing from replaying the
                 // change.
                 _gnRate.Init(imageProgress.fillAmount);
                 _gnProgress.Init(WorldData.playerBase.exp);
             });
        }
    }
}
