/*
 * Boss wave events for a mission. Each class starts GenBoss on VSBattle.monoInstance, which after
 * delay seconds spawns a formation of count[0] bosses of info[0] in one channel or all three,
 * repeats every interval seconds for maxWave waves, and before each later wave waits until no
 * enemy boss is alive. bossList collects the spawned units and OnUpdate prunes dead ones; MEBoss
 * also ties eventTurretShieldLock to whether any enemy boss lives, while MEBossMini leaves it
 * alone.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// 事件主舰
/// </summary>
class MEBoss : MEWaves {
    /// <summary>
    /// Counts units pruned from bossList, one per null or zero-hp entry.
    /// </summary>
    int deadCount;

    /// <summary>
    /// When true, GenBoss holds each next wave until no enemy boss is alive.
    /// </summary>
    bool waitNoBoss = true;

    /// <summary>
    /// Units spawned by _CreateBoss, removed by OnUpdate as they die.
    /// </summary>
    System.Collections.Generic.List<Unit> bossList = new System.Collections.Generic.List<Unit>();

    public override void OnStart(VSMissionData.Mission mission, string paramStr) {
        base.OnStart(mission, paramStr);
        VSBattle.monoInstance.StartCoroutine(GenBoss());
    }

    /// <summary>
    /// Expected total: count[0] bosses per channel per wave, tripled when genInAll spawns in all
    /// three channels; e.g. count[0] 2 and maxWave 3 give 6, or 18 with genInAll. _CreateBoss
    /// places exactly count[0] bosses only for values 1 to 4.
    /// </summary>
    public override int GetBossCount() {
        if (!genInAll) {
            return count[0] * maxWave;
        }
        else {
            return count[0] * maxWave * 3;
        }
    }

    public override void OnUpdate() {
        // Walks backwards so RemoveAt does not shift entries not yet visited.
        for (int i = bossList.Count - 1; i >= 0; i--) {
            if (bossList[i] == null || bossList[i].curHp <= 0) {
                bossList.RemoveAt(i);
                deadCount++;
            }
        }

        //boss死亡的话 解除屏蔽
        if (VSBattle.statistics.enemy1BossAlive == 0) {
            // The lock follows the global enemy boss count rather than bossList and is rewritten
            // every frame, so it stays on while any enemy boss lives, wherever it came from.
            VS2BattleMain.instance.eventTurretShieldLock = false;
        }
        //boss不死 锁定
        else {
            VS2BattleMain.instance.eventTurretShieldLock = true;
        }
    }

    /// <summary>
    /// Waits 3 s of scaled time, then declares the win.
    /// </summary>
    IEnumerator GameOver() {
        yield return new WaitForSeconds(3f);
        VS2BattleMain.instance.GameWin();
    }

    IEnumerator GenBoss() {
        // First wave after delay seconds of scaled time, so a zero time scale holds it.
        yield return new WaitForSeconds(delay);
        while(true) {
            if (VSBattle.isGameStop) { yield break; }

            // genInAll spawns the group in channels 0, 1 and 2; otherwise genChl -1 picks one with
            // Random.Range(0, 3), whose int upper bound is exclusive, and any other value is the
            // channel itself.
            if (genInAll) {
                _CreateBoss(0);
                _CreateBoss(1);
                _CreateBoss(2);
            }
            else {
                if (genChl == -1) {
                    _CreateBoss(Random.Range(0, 3));
                }
                else {
                    _CreateBoss(genChl);
                }
            }

            if (showMsg) {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventBoss");
            }
            curWave++;
            // Checked before the interval wait, so the last wave ends the coroutine at once;
            // maxWave of 0 or less never ends it by count.
            if (maxWave > 0 && curWave >= maxWave) {
                yield break;
            }
            // The next wave needs both interval seconds and, with waitNoBoss, no enemy boss alive
            // plus 0.5 s; e.g. delay 5, interval 20, bosses killed at 40 s gives waves at 5 s and
            // 40.5 s.
            yield return new WaitForSeconds(interval);

            //等待boss死亡
            if (waitNoBoss) {
                yield return new WaitUntil(() => {
                    return VSBattle.statistics.enemy1BossAlive == 0;
                });
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    void _CreateBoss(int chl) {
        var main = VS2BattleMain.instance;

        // Without a battle instance nothing spawns and bossList stays as it is.
        if (main == null)
            return;

        // Formation by count[0]: 0 or 1 gives one boss at 0, 0; 2 at -200 and 200; 3 at -250, 0
        // and 250; 4 at -150 and 150 plus -300 and 300 with -200 as second offset; above 4 spawns
        // none.
        if (count[0] <= 1) {
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 0, 0));
        }
        else if (count[0] == 2) {
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, -200, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 200, 0));
        }
        else if (count[0] == 3) {
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, -250, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 0, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 250, 0));
        }
        else if (count[0] == 4) {
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, -150, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 150, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, -300, -200));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 300, -200));
        }
    }
}

/// <summary>
/// 轻型boss
/// </summary>
class MEBossMini : MEWaves {
    /// <summary>
    /// Counts units pruned from bossList, one per null or zero-hp entry.
    /// </summary>
    int deadCount;

    bool waitNoBoss = true;

    System.Collections.Generic.List<Unit> bossList = new System.Collections.Generic.List<Unit>();

    public override void OnStart(VSMissionData.Mission mission, string paramStr) {
        base.OnStart(mission, paramStr);
        VSBattle.monoInstance.StartCoroutine(GenBoss());
    }

    /// <summary>
    /// Same total as MEBoss: count[0] per wave, times three when genInAll spawns in every channel.
    /// </summary>
    public override int GetBossCount() {
        if (!genInAll) {
            return count[0] * maxWave;
        }
        else {
            return count[0] * maxWave * 3;
        }
    }

    /// <summary>
    /// Only prunes dead units; unlike MEBoss it never touches eventTurretShieldLock.
    /// </summary>
    public override void OnUpdate() {
        for (int i = bossList.Count - 1; i >= 0; i--) {
            if (bossList[i] == null || bossList[i].curHp <= 0) {
                bossList.RemoveAt(i);
                deadCount++;
            }
        }
    }

    IEnumerator GenBoss() {
        // Same wave timing as MEBoss: delay first, then interval plus waiting for every enemy boss
        // to die.
        yield return new WaitForSeconds(delay);
        while (true) {
            if (VSBattle.isGameStop) { yield break; }

            if (genInAll) {
                _CreateBoss(0);
                _CreateBoss(1);
                _CreateBoss(2);
            }
            else {
                if (genChl == -1) {
                    _CreateBoss(Random.Range(0, 3));
                }
                else {
                    _CreateBoss(genChl);
                }
            }

            if (showMsg) {
                CibaMsgScrollManager.ShowSceneMsgWithKey("EventBoss");
            }
            curWave++;
            if (maxWave > 0 && curWave >= maxWave) {
                yield break;
            }
            yield return new WaitForSeconds(interval);

            //等待boss死亡
            if (waitNoBoss) {
                yield return new WaitUntil(() => {
                    return VSBattle.statistics.enemy1BossAlive == 0;
                });
                yield return new WaitForSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Same formations as MEBoss: one to four bosses by count[0], none above 4, nothing without a
    /// battle instance.
    /// </summary>
    void _CreateBoss(int chl) {
        var main = VS2BattleMain.instance;

        if (main == null)
            return;

        if (count[0] <= 1) {
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 0, 0));
        }
        else if (count[0] == 2) {
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, -200, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 200, 0));
        }
        else if (count[0] == 3) {
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, -250, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 0, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 250, 0));
        }
        else if (count[0] == 4) {
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, -150, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 150, 0));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, -300, -200));
            bossList.Add(main.CreateUnitBossEnemy1(1, info[0], chl, 300, -200));
        }
    }
}
