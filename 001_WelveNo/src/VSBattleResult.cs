/*
 * Integer codes for a battle outcome: initial, no result, win and lose.
 */
using UnityEngine;
using UnityEngine.UI;


public class VSBattleResult 
{
    public const int Init = 0;
    public const int NoResult = 1;
    public const int Win = 2;
    public const int Lose = 3;
}
