/*
 * Draws one number f below max and lets several Test calls share it, each adding its chance to a
 * running total and passing once that total exceeds f; with f at 42, Test(30) fails and a
 * following Test(20) passes.
 */
using UnityEngine;


public class CibaProbability
{
    static CibaProbability instance = new CibaProbability();

    int f;
    int test;

    public bool Test(int prob)
    {
        test += prob;
        return f < test ? true : false;
    }

    public static CibaProbability New(int max = 100)
    {
        CibaProbability c = new CibaProbability();
        c.f = CibaRandom.Range(0, max);
        return c;
    }

    public static CibaProbability Create(int max = 100)
    {
        return New(max);
    }

    public static CibaProbability FastNew(int max = 100)
    {
        // The Fast methods reuse one static instance, so each FastNew restarts any chain built on
        // it.
        instance.f = CibaRandom.Range(0, max);
        instance.test = 0;
        return instance;
    }

    public static bool FastTest(int prob)
    {
        return instance.Test(prob);
    }

    public static bool FastNewAndTest(int prob, int max = 100)
    {
        instance.f = CibaRandom.Range(0, max);
        instance.test = 0;
        return instance.Test(prob);
    }
}
