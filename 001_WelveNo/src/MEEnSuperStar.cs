/*
 * Casts the EventSuperStar skill in waves with an advance warning: OnStart parses interval, delay
 * and maxWave from fields 1 to 3 of paramStr and starts GenSkillCast on VSBattle.monoInstance,
 * which shows the EventSuperStar message, then casts every interval seconds until maxWave casts
 * are done or the game stops.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 强化星核事件
/// </summary>
class MEEnSuperStar : MissionEvent {
    Skill eventSkill;
    protected float interval = 30;
    protected float delay = 10;
    int maxWave;
    int curWave;

    public override void OnStart(VSMissionData.Mission mission, string paramStr) {
        base.OnStart(mission, paramStr);

        string[] tmp = paramStr.Split(',');
        interval = float.Parse(tmp[1], System.Globalization.CultureInfo.InvariantCulture);
        delay = float.Parse(tmp[2], System.Globalization.CultureInfo.InvariantCulture);
        maxWave = int.Parse(tmp[3]);

        VSBattle.monoInstance.StartCoroutine(GenSkillCast());
    }

    public override void OnUpdate() { }

    IEnumerator GenSkillCast() {
        // Splitting the wait into delay minus 10 plus 10 keeps the first cast at delay seconds
        // with the message 10 s ahead; e.g. delay 25 shows it at 15 s and casts at 25 s. A delay
        // under 10 makes this first wait end at once.
        yield return new WaitForSeconds(delay - 10);

        CibaMsgScrollManager.ShowSceneMsgWithKey("EventSuperStar");
        yield return new WaitForSeconds(10);
        while (true) {
            if (VSBattle.isGameStop) {
                yield break;
            }

            VS2BattleMain m = VS2BattleMain.instance;

            VirtualPartProperty virtualPart = new VirtualPartProperty(1, 0, null);

            SkillInfo skillInfo = new SkillInfo("EventSuperStar", virtualPart, 0, 0, -1, string.Empty);
            eventSkill = SkillFactory.Create(skillInfo, VSBattle.envUnit, VSBattle.envPart);
            eventSkill.Cast();

            curWave++;
            // maxWave of 0 or less never stops on count; only the game stopping ends the loop.
            if (maxWave > 0 && curWave >= maxWave) {
                yield break;
            }

            yield return new WaitForSeconds(interval);
        }

    }
}
