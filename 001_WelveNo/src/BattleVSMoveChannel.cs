/*
 * Plain data holder pairing an integer Id with a horizontal position.
 */
using UnityEngine;
using Pathfinding;

internal class BattleVSMoveChannel
{
    public int Id;
    public float posX;
}
