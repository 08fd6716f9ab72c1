/*
 * Static ApplyTech entry point for battle; its body is empty, so calls have no effect.
 */
using UnityEngine;

class VSGlobalBattle
{
    public static void ApplyTech()
    {
    }
}
