/*
 * Mission events that spawn timed waves of units from a comma-separated parameter string. The base
 * class parses the string in OnStart into unit data, per-row counts, an x offset, a lane rule,
 * timing values and a wave limit. It then starts the subclass GenWave on VSBattle.monoInstance.
 * Each subclass repeats the same loop: wait for delay, build a group in the chosen lanes, stop at
 * maxWave, announce, wait for interval. Apart from Player0's message key, they differ only in
 * _BuildGroup, which lays out a curve, a line, centred rows or fixed pyramid rows; most start a
 * per-lane coroutine so rows can be spaced in time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
class MEWaves : MissionEvent
{
    /// <summary>
    /// Lane rule from param[4]. When genInAll is true, lanes 0, 1 and 2 are all built every wave.
    /// Otherwise genChl is a fixed lane, or -1 for a random lane each wave.
    /// </summary>
    protected bool genInAll = false;
    protected int genChl = -1;
    /// <summary>
    /// Per-row unit counts from param[2]. Subclasses read count[k] together with info[k], so both
    /// lists need as many entries as the rows a subclass uses.
    /// </summary>
    protected int[] count;
    protected float offsetX = 0;
    /// <summary>
    /// A maxWave of 0 or less means no limit; curWave counts the waves built so far by this
    /// instance.
    /// </summary>
    protected int maxWave = 0;
    protected int curWave = 0;
    /// <summary>
    /// Seconds between waves and before the first wave; both are overwritten in OnStart.
    /// </summary>
    protected float interval = 30;
    protected float delay = 10;

    protected bool showMsg = true;

    /// <summary>
    /// One entry per '/'-separated name in param[1], each at the mission's level and star.
    /// </summary>
    protected List<DataGenericUnit> info = new List<DataGenericUnit>();

    /// <summary>
    /// Field order, for example "x,A/B,3/4,50,no,20,5,3,yes,R": [0] is not read here, [1] names,
    /// [2] counts, [3] offsetX, [4] yes, no or a lane number, [5] interval, [6] delay, [7] maxWave,
    /// [8] "no" to silence the wave message, [9] "R" to randomize timing. Fewer than ten fields
    /// makes the indexing throw, and Parse throws on non-numeric text.
    /// </summary>
    public override void OnStart(VSMissionData.Mission mission, string paramStr)
    {
        string[] param = paramStr.Split(',');
        string[] infos = param[1].Split('/');
        for (int i = 0; i < infos.Length; ++i)
        {
            info.Add(new DataGenericUnit()
            {
                name = infos[i],
                level = mission.level,
                star = mission.star,
            });
        }
        string[] counts = param[2].Split('/');
        count = new int[counts.Length];
        for (int i = 0; i < counts.Length; ++i)
        {
            count[i] = Int32.Parse(counts[i]);
        }
        // Decimals are parsed with InvariantCulture, so "12.5" reads the same under any device
        // locale.
        offsetX = float.Parse(param[3], System.Globalization.CultureInfo.InvariantCulture);
        if (param[4] == "yes")
        {
            genInAll = true;
        }
        else if (param[4] == "no")
        {
            genInAll = false;
            genChl = -1;
        }
        else
        {
            genInAll = false;
            genChl = Int32.Parse(param[4]);
        }
        interval = float.Parse(param[5], System.Globalization.CultureInfo.InvariantCulture);
        delay = float.Parse(param[6], System.Globalization.CultureInfo.InvariantCulture);
        maxWave = Int32.Parse(param[7]);

        if (param[8] == "no")
        {
            showMsg = false;
        }

        // With "R", interval shifts by up to 5 s and delay by up to 2 s in either direction, once
        // per event. For example, 20 and 5 might become 17.3 and 6.1, and every wave then uses
        // that same interval.
        if (param[9] == "R")
        {
            interval += UnityEngine.Random.Range(-5.0f, 5.0f);
            delay += UnityEngine.Random.Range(-2.0f, 2.0f);
        }

        // GenWave is virtual, so this starts the subclass loop. The coroutine runs on
        // VSBattle.monoInstance rather than on this object.
        VSBattle.monoInstance.StartCoroutine(GenWave());
    }

    public override void OnUpdate()
    {
    }

    /// <summary>
    /// The base versions do nothing; the base GenWave yields once and ends.
    /// </summary>
    public virtual IEnumerator GenWave() { yield return 0; }
    public virtual void _BuildGroup(int chl) { }
}

class MEWaves_Curve : MEWaves
{
    /// <summary>
    /// After delay, each pass builds in the lanes chosen by genInAll and genChl and increments
    /// curWave. It leaves as soon as maxWave is reached, before the message and the wait. With
    /// maxWave 3, groups come at delay, delay+interval and delay+2×interval, and the message
    /// follows only the first two.
    /// </summary>
    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            // isGameStop is checked only at the top of a pass, so a stop during the interval wait
            // takes effect when that wait ends.
            if (VSBattle.isGameStop)
            {
                break;
            }

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                // int Random.Range excludes its upper bound, so the lane is 0, 1 or 2.
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            curWave++;
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");
            }

            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Builds five units of info[0] in one lane. Their x values zigzag through offsetX, +30, 0, -30
    /// and 0, while the fifth argument rises from 0 to 80 in steps of 20. The count array and any
    /// further info entries are not used.
    /// </summary>
    public override void _BuildGroup(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        main.CreateUnitBossEnemy1(1, info[0], chl, offsetX, 0);
        main.CreateUnitBossEnemy1(1, info[0], chl, offsetX+30, 20);
        main.CreateUnitBossEnemy1(1, info[0], chl, offsetX, 40);
        main.CreateUnitBossEnemy1(1, info[0], chl, offsetX-30, 60);
        main.CreateUnitBossEnemy1(1, info[0], chl, offsetX, 80);
    }
}

class MEWaves_Line : MEWaves
{
    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            // curWave belongs to this instance, so each wave event limits only its own waves.
            curWave++;
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");
            }

            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Builds count[0] units of info[0] at the same x, with the fifth argument stepping by 100. A
    /// count of 3 gives 0, 100 and 200.
    /// </summary>
    public override void _BuildGroup(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        for (int i = 0; i < count[0]; ++i)
        {
            main.CreateUnitBossEnemy1(1, info[0], chl, offsetX, i * 100);
        }
    }
}

class MEWaves_Phalanx_1 : MEWaves
{
    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            // With genInAll, _BuildGroup runs three times in one frame. Because Phalanx_1 builds
            // synchronously, all three lanes are filled before the loop yields.
            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            curWave++;
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");
            }

            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Spreads count[0] units of info[0] around offsetX with a spacing of 600/count[0]. Even i
    /// steps left by the integer -i/2 (0, -1, -2...), and odd i steps right by (i+1)/2 spacings.
    /// With count 4 and offset 0, the spacing is 150, so x is 0, 150, -150, 300. A count of 0
    /// builds nothing.
    /// </summary>
    public override void _BuildGroup(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        for (int i = 0; i < count[0]; ++i)
        {
            if(i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[0], chl, 600.0f / count[0] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[0], chl, 600.0f / count[0] * (i + 1) / 2 + offsetX, 0);
            }
        }
    }
}

class MEWaves_Phalanx_2 : MEWaves
{
    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            curWave++;
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");
            }

            // If interval is shorter than the 0.7 s row gap, the next group's coroutine starts
            // while the previous one is still adding rows.
            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Starts one coroutine per lane, so with genInAll the three lanes fill at the same time. The
    /// wave interval is timed from the start of a group, not from its last row.
    /// </summary>
    public override void _BuildGroup(int chl)
    {
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    /// <summary>
    /// Two rows using the Phalanx_1 spread: count[0] of info[0], then 0.7 s later count[1] of
    /// info[1]. Each row has its own spacing; counts of 4 and 2 give 150 and 300.
    /// </summary>
    IEnumerator _CreateUnit(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        for (int i = 0; i < count[0]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[0], chl, 600.0f / count[0] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[0], chl, 600.0f / count[0] * (i + 1) / 2 + offsetX, 0);
            }
        }

        yield return new WaitForSeconds(0.7f);

        for (int i = 0; i < count[1]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[1], chl, 600.0f / count[1] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[1], chl, 600.0f / count[1] * (i + 1) / 2 + offsetX, 0);
            }
        }
    }
}

class MEWaves_Phalanx_3 : MEWaves
{
    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                // The random lane is drawn anew each wave, so consecutive waves can land in the
                // same lane.
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            curWave++;
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");
            }

            yield return new WaitForSeconds(interval);
        }
    }

    public override void _BuildGroup(int chl)
    {
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    /// <summary>
    /// Three rows 0.7 s apart, so one group takes 1.4 s. Row k uses info[k] and count[k] with a
    /// spacing of 600/count[k], so each list needs at least three entries.
    /// </summary>
    IEnumerator _CreateUnit(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        for (int i = 0; i < count[0]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[0], chl, 600.0f / count[0] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[0], chl, 600.0f / count[0] * (i + 1) / 2 + offsetX, 0);
            }
        }

        yield return new WaitForSeconds(0.7f);

        for (int i = 0; i < count[1]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[1], chl, 600.0f / count[1] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[1], chl, 600.0f / count[1] * (i + 1) / 2 + offsetX, 0);
            }
        }
        yield return new WaitForSeconds(0.7f);

        for (int i = 0; i < count[2]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[2], chl, 600.0f / count[2] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[2], chl, 600.0f / count[2] * (i + 1) / 2 + offsetX, 0);
            }
        }
    }
}

class MEWaves_Phalanx_4 : MEWaves
{
    public override IEnumerator GenWave()
    {
        // delay applies only before the first wave; later waves are separated by interval alone.
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            curWave++;
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");
            }

            yield return new WaitForSeconds(interval);
        }
    }

    public override void _BuildGroup(int chl)
    {
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    /// <summary>
    /// Four rows taking 2.1 s in all. Row k reads info[k] and count[k], so both '/' lists in the
    /// parameters need four entries.
    /// </summary>
    IEnumerator _CreateUnit(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        for (int i = 0; i < count[0]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[0], chl, 600.0f / count[0] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[0], chl, 600.0f / count[0] * (i + 1) / 2 + offsetX, 0);
            }
        }

        yield return new WaitForSeconds(0.7f);

        for (int i = 0; i < count[1]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[1], chl, 600.0f / count[1] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[1], chl, 600.0f / count[1] * (i + 1) / 2 + offsetX, 0);
            }
        }
        yield return new WaitForSeconds(0.7f);

        for (int i = 0; i < count[2]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[2], chl, 600.0f / count[2] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[2], chl, 600.0f / count[2] * (i + 1) / 2 + offsetX, 0);
            }
        }
        yield return new WaitForSeconds(0.7f);

        for (int i = 0; i < count[3]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnitBossEnemy1(1, info[3], chl, 600.0f / count[3] * (-i / 2) + offsetX, 0);
            }
            else
            {
                main.CreateUnitBossEnemy1(1, info[3], chl, 600.0f / count[3] * (i + 1) / 2 + offsetX, 0);
            }
        }
    }
}

class MEWaves_Player0 : MEWaves
{
    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            curWave++;
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                // Player0 announces with EventMyWave; every other subclass uses EventEnemyWave.
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventMyWave");
            }

            yield return new WaitForSeconds(interval);
        }
    }

    public override void _BuildGroup(int chl)
    {
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    /// <summary>
    /// Uses the same two-row spread as Phalanx_2. Units are made through CreateUnit with 0 as the
    /// first argument instead of CreateUnitBossEnemy1 with 1, and without a fifth argument.
    /// </summary>
    IEnumerator _CreateUnit(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        for (int i = 0; i < count[0]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnit(0, info[0], chl, 600.0f / count[0] * (-i / 2) + offsetX);
            }
            else
            {
                main.CreateUnit(0, info[0], chl, 600.0f / count[0] * (i + 1) / 2 + offsetX);
            }
        }

        yield return new WaitForSeconds(0.7f);

        for (int i = 0; i < count[1]; ++i)
        {
            if (i % 2 == 0)
            {
                main.CreateUnit(0, info[1], chl, 600.0f / count[1] * (-i / 2) + offsetX);
            }
            else
            {
                main.CreateUnit(0, info[1], chl, 600.0f / count[1] * (i + 1) / 2 + offsetX);
            }
        }
    }
}

class MEWaves_Pyramid : MEWaves
{
    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            curWave++;
            // With maxWave 1, a single group is built and the loop exits without any message.
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");
            }

            yield return new WaitForSeconds(interval);
        }
    }

    public override void _BuildGroup(int chl)
    {
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    /// <summary>
    /// Rows of 1, 2, 3 and 4 units one second apart, row k using info[k]. The x values are fixed:
    /// 0; ±200; ±250 and 0; ±300 and ±100. So offsetX and count are ignored here, and info needs
    /// four entries.
    /// </summary>
    IEnumerator _CreateUnit(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        main.CreateUnitBossEnemy1(1, info[0], chl, 0, 0);
        yield return new WaitForSeconds(1.0f);

        main.CreateUnitBossEnemy1(1, info[1], chl, 200, 0);
        main.CreateUnitBossEnemy1(1, info[1], chl, -200, 0);
        yield return new WaitForSeconds(1.0f);

        main.CreateUnitBossEnemy1(1, info[2], chl, 250, 0);
        main.CreateUnitBossEnemy1(1, info[2], chl, 0, 0);
        main.CreateUnitBossEnemy1(1, info[2], chl, -250, 0);
        yield return new WaitForSeconds(1.0f);

        main.CreateUnitBossEnemy1(1, info[3], chl, 300, 0);
        main.CreateUnitBossEnemy1(1, info[3], chl, 100, 0);
        main.CreateUnitBossEnemy1(1, info[3], chl, -100, 0);
        main.CreateUnitBossEnemy1(1, info[3], chl, -300, 0);
    }
}

class MEWaves_Pyramid_Hollow : MEWaves
{
    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
            {
                break;
            }

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                {
                    _BuildGroup(i);
                }
            }
            else if (genChl == -1)
            {
                _BuildGroup(UnityEngine.Random.Range(0, 3));
            }
            else
            {
                _BuildGroup(genChl);
            }

            curWave++;
            if ((maxWave > 0) && (curWave >= maxWave))
            {
                break;
            }

            if (showMsg)
            {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");
            }

            yield return new WaitForSeconds(interval);
        }
    }

    public override void _BuildGroup(int chl)
    {
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    /// <summary>
    /// Like MEWaves_Pyramid, but rows 3 and 4 leave out their inner units, giving 1, 2, 2 and 2,
    /// with 0.7 s gaps. When VS2BattleMain.instance is null, the coroutine ends without spawning
    /// anything.
    /// </summary>
    IEnumerator _CreateUnit(int chl)
    {
        VS2BattleMain main = VS2BattleMain.instance;

        if (main != null)
        {
            main.CreateUnitBossEnemy1(1, info[0], chl, 0, 0);
            yield return new WaitForSeconds(0.7f);

            main.CreateUnitBossEnemy1(1, info[1], chl, 200, 0);
            main.CreateUnitBossEnemy1(1, info[1], chl, -200, 0);
            yield return new WaitForSeconds(0.7f);

            main.CreateUnitBossEnemy1(1, info[2], chl, 250, 0);
            main.CreateUnitBossEnemy1(1, info[2], chl, -250, 0);
            yield return new WaitForSeconds(0.7f);

            main.CreateUnitBossEnemy1(1, info[3], chl, 300, 0);
            main.CreateUnitBossEnemy1(1, info[3], chl, -300, 0);
        }
    }
}
