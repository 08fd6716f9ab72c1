/*
 * One hull per player owns a base for each movement channel, and each base carries a turret. The
 * hull's hp is copied from the middle base at Init. Update ends the game in the other player's
 * favour once curHp reaches zero, and SetDestroy forces that by killing every living base and its
 * turret.
 */
using UnityEngine;

/// <summary>
///     对战模式的基地: 每条航道一个基地(SimpleUnitBase, 各带一座炮台), 三个基地共用船体的血量。
///     血量打光时对方获胜。
/// </summary>
public class BaseHull : MonoBehaviour
{
    [HideInInspector]
    public int hp;
    [HideInInspector]
    public int curHp;
    [HideInInspector]
    public SimpleUnitBase midBase;          // 中路基地, 基地技能的施放者
    [HideInInspector]
    public Part midBasePart;

    /// <summary>
    /// One entry per movement channel; Init fills every entry.
    /// </summary>
    private SimpleUnitBase[] _bases = new SimpleUnitBase[VSConst.battleVSMoveChannelCount];
    private int _playerId;

    public SimpleUnitBase GetBase(int channel)
    {
        return _bases[channel];
    }

    public void Init(PlayerData player, string baseName, int level, int star, string turretName, int turretLevel, int turretStar)
    {
        _playerId = player.playerId;
        // Player 0 sits below the centre facing up, and the other player sits above it turned 180
        // degrees.
        float y = player.playerId == 0 ? -VSConst.battleVSBasePosY : VSConst.battleVSBasePosY;
        for (int i = 0; i < _bases.Length; i++)
        {
            var b = (SimpleUnitBase)UnitManager.CreateSimpleUnitNoReg(player, baseName, level, star);
            b.transform.position = new Vector3(VSConst.battleVSmoveChannelPosX[i], y, 0);
            b.transform.eulerAngles = new Vector3(0, 0, player.playerId == 0 ? 0 : 180);
            b.Init(this, player, turretName, turretLevel, turretStar, i);
            _bases[i] = b;
        }

        // With three channels, index 3 / 2 = 1 is the middle lane.
        midBase = _bases[_bases.Length / 2];
        midBasePart = midBase.part;

        // Hull hp comes from the middle base alone.
        hp = midBase.hp;
        curHp = hp;
    }

    public void LockTurretShield(bool isLock)
    {
        for (int i = 0; i < _bases.Length; i++)
        {
            if (_bases[i] != null)
            {
                _bases[i].LockTurretShield(isLock);
            }
        }
    }

    public void SetDestroy()
    {
        curHp = 0;
        for (int i = 0; i < _bases.Length; i++)
        {
            if (_bases[i] == null || _bases[i].isDie)
            {
                continue;
            }
            if (_bases[i].turret != null && !_bases[i].turret.isDie)
            {
                _bases[i].turret.Die();
            }
            _bases[i].Die();
        }
    }

    void Update()
    {
        if (Common.pause || VSBattle.isGameStop)
        {
            return;
        }

        // 1 - _playerId picks the other of players 0 and 1. The check repeats every frame while hp
        // is zero or below, until VSBattle.isGameStop makes Update return.
        if (curHp <= 0 && VS2BattleMain.instance != null)
        {
            VS2BattleMain.instance.GameEnd(1 - _playerId);
        }
    }
}
