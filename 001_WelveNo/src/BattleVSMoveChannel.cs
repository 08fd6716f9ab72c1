using UnityEngine;
using Pathfinding;
using Pathfinding.Util;

internal class BattleVSMoveChannel
{
    public int Id;
    public float posX;
}
