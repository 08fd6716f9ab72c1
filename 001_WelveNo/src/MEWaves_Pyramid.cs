/*
 * Three enemy wave generators share one loop and differ only in the formation each group spawns.
 * GenWave waits `delay`, then repeatedly builds a group on all three channels, on a random
 * channel, or on the fixed `genChl`. It counts the wave, stops at `maxWave` or when the battle
 * stops, and otherwise shows a message and waits `interval`. Each group is a separate coroutine on
 * `VSBattle.monoInstance`, so a formation keeps spawning while the next wave's wait runs.
 * Pyramid_Reverse spawns rows of four, three, two and one. The hollow variant spawns two, two, two
 * and one. Slash spawns a diagonal line.
 */
using UnityEngine;
using System.Collections;

class MEWaves_Pyramid_Reverse : MEWaves
{
    public MEWaves_Pyramid_Reverse()
    {
    }

    public override void OnUpdate()
    {
    }

    public override IEnumerator GenWave()
    {
        // The initial wait happens once, before the first wave, and is not repeated between waves.
        yield return new WaitForSeconds(delay);

        while (true)
        {
            // The stop flag is checked only at the top of each pass, so a stop that arrives during
            // the wait still lets that pass's check end the loop before anything spawns.
            if (VSBattle.isGameStop)
                break;

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                    _BuildGroup(i);
            }
            else
            {
                // A value of -1 picks a channel anew each wave from 0 to 2, because the int Range
                // excludes its upper bound.
                if (genChl == -1)
                    _BuildGroup(UnityEngine.Random.Range(0, 3));
                else
                    _BuildGroup(genChl);
            }

            curWave++;

            // A `maxWave` of zero or less never ends the loop this way. With `maxWave` 3, waves
            // spawn at the start, after one interval and after two intervals, and no message or
            // wait follows the third.
            if (maxWave > 0 && curWave >= maxWave)
                break;

            if (showMsg)
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");

            yield return new WaitForSeconds(interval);
        }
    }

    public override void _BuildGroup(int chl)
    {
        // Running the formation on the battle's own MonoBehaviour lets its one-second row delays
        // overlap with later waves. If `interval` is under three seconds, two formations on a
        // channel interleave.
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    /// <summary>
    /// Rows use info[0] to info[3], so `info` needs at least four entries. The fourth argument
    /// steps 200 apart in the first row (300 to -300), 250 in the second, 400 in the third, and
    /// ends at 0 for the last unit.
    /// </summary>
    IEnumerator _CreateUnit(int chl)
    {
        var battleMain = VS2BattleMain.instance;
        battleMain.CreateUnitBossEnemy1(1, info[0], chl, 300, 0);
        battleMain.CreateUnitBossEnemy1(1, info[0], chl, 100, 0);
        battleMain.CreateUnitBossEnemy1(1, info[0], chl, -100, 0);
        battleMain.CreateUnitBossEnemy1(1, info[0], chl, -300, 0);

        yield return new WaitForSeconds(1);
        battleMain.CreateUnitBossEnemy1(1, info[1], chl, 250, 0);
        battleMain.CreateUnitBossEnemy1(1, info[1], chl, 0, 0);
        battleMain.CreateUnitBossEnemy1(1, info[1], chl, -250, 0);

        yield return new WaitForSeconds(1);
        battleMain.CreateUnitBossEnemy1(1, info[2], chl, 200, 0);
        battleMain.CreateUnitBossEnemy1(1, info[2], chl, -200, 0);

        yield return new WaitForSeconds(1);
        battleMain.CreateUnitBossEnemy1(1, info[3], chl, 0, 0);
    }
}

class MEWaves_Pyramid_ReverseHollow : MEWaves
{
    public MEWaves_Pyramid_ReverseHollow()
    {
    }

    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
                break;

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                    _BuildGroup(i);
            }
            else
            {
                if (genChl == -1)
                    _BuildGroup(UnityEngine.Random.Range(0, 3));
                else
                    _BuildGroup(genChl);
            }

            curWave++;

            if (maxWave > 0 && curWave >= maxWave)
                break;

            if (showMsg)
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");

            yield return new WaitForSeconds(interval);
        }
    }

    public override void _BuildGroup(int chl)
    {
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    /// <summary>
    /// This is the same four-row timing as the full pyramid, but only the outer pair of each row is
    /// spawned: seven units instead of ten.
    /// </summary>
    IEnumerator _CreateUnit(int chl)
    {
        var battleMain = VS2BattleMain.instance;
        battleMain.CreateUnitBossEnemy1(1, info[0], chl, 300, 0);
        battleMain.CreateUnitBossEnemy1(1, info[0], chl, -300, 0);

        yield return new WaitForSeconds(1);
        battleMain.CreateUnitBossEnemy1(1, info[1], chl, 250, 0);
        battleMain.CreateUnitBossEnemy1(1, info[1], chl, -250, 0);

        yield return new WaitForSeconds(1);
        battleMain.CreateUnitBossEnemy1(1, info[2], chl, 200, 0);
        battleMain.CreateUnitBossEnemy1(1, info[2], chl, -200, 0);

        yield return new WaitForSeconds(1);
        battleMain.CreateUnitBossEnemy1(1, info[3], chl, 0, 0);
    }
}

class MEWaves_Slash : MEWaves
{
    public MEWaves_Slash()
    {
    }

    public override IEnumerator GenWave()
    {
        yield return new WaitForSeconds(delay);

        while (true)
        {
            if (VSBattle.isGameStop)
                break;

            if (genInAll)
            {
                for (int i = 0; i < 3; ++i)
                    _BuildGroup(i);
            }
            else
            {
                if (genChl == -1)
                    _BuildGroup(UnityEngine.Random.Range(0, 3));
                else
                    _BuildGroup(genChl);
            }

            curWave++;

            if (maxWave > 0 && curWave >= maxWave)
                break;

            if (showMsg)
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventEnemyWave");

            yield return new WaitForSeconds(interval);
        }
    }

    public override void _BuildGroup(int chl)
    {
        VSBattle.monoInstance.StartCoroutine(_CreateUnit(chl));
    }

    IEnumerator _CreateUnit(int chl)
    {
        var battleMain = VS2BattleMain.instance;
        // Unit i gets offsetX + i*20 and i*20, so with count[0] = 3 and offsetX = 0 the values are
        // (0,0), (20,20) and (40,40). All of them spawn in the same frame.
        for (int i = 0; i < count[0]; ++i)
        {
            battleMain.CreateUnitBossEnemy1(1, info[0], chl, offsetX + i * 20, i * 20);
        }
        yield return 0;
    }
}
