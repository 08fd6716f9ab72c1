using UnityEngine;


public class AlralioProbability
{
    static AlralioProbability instance = new AlralioProbability();

    int f;
    int test;

    public bool Test(int prob)
    {
        test += prob;
        return f < test ? true : false;
    }

    public static AlralioProbability New(int max = 100)
    {
        AlralioProbability c = new AlralioProbability();
        c.f = AlralioRandom.Range(0, max);
        return c;
    }

    public static AlralioProbability Create(int max = 100)
    {
        return New(max);
    }

    public static AlralioProbability FastNew(int max = 100)
    {
        instance.f = AlralioRandom.Range(0, max);
        instance.test = 0;
        return instance;
    }

    public static bool FastTest(int prob)
    {
        return instance.Test(prob);
    }

    public static bool FastNewAndTest(int prob, int max = 100)
    {
        instance.f = AlralioRandom.Range(0, max);
        instance.test = 0;
        return instance.Test(prob);
    }
}
