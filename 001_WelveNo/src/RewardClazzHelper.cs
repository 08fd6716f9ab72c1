/*
 * Reports whether a reward class is Blueprint, Driver or Part; every other value returns false.
 */
using UnityEngine;

public class RewardClazzHelper
{
    public static bool IsNameVar(RewardClazz clazz)
    {
        switch (clazz)
        {
        case RewardClazz.Blueprint:
        case RewardClazz.Driver:
        case RewardClazz.Part:
            return true;
        }
        return false;
    }
}
