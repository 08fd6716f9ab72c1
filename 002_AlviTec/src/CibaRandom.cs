/*
 * Random helpers that route int and float draws through Unity's Random, System.Random or a
 * Mersenne Twister, chosen by two public static switches. The probability helpers, shuffles and
 * picks all call Range, so changing the switches changes them too, while the polar-method
 * Gaussians always draw from UnityEngine.Random directly. Both Gaussian generators keep static
 * state between calls to hand out the second value of each pair they compute, and the LoopPick
 * methods mark their choices in the bool array the caller passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CibaRandom
{
    private delegate float RandomFloatFunc(float min, float max);
    private delegate int RandomIntFunc(int min, int max);
    private delegate float ValueFunc();

    static System.Random randomDotNet = new System.Random();
    static MersenneTwister.MT19937 randomMersenneTwister = new MersenneTwister.MT19937();

    /// <summary>
    /// Its int value indexes the delegate arrays below: 0 picks Unity, 1 System.Random, 2 the
    /// Mersenne Twister; randomFunctionForFloat indexes only the float Range.
    /// </summary>
    public static RandomFunction randomFunction = RandomFunction.UnityRandom;
    public static RandomFunction randomFunctionForFloat = RandomFunction.UnityRandom;    

    private static int _RandomUnity(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    private static int _RandomSystem(int min, int max)
    {
        return randomDotNet.Next(min, max);
    }

    private static int _RandomMT(int min, int max)
    {
        // Reduces the draw modulo the span and adds min; for min 5 and max 8 a draw of 10 gives 10
        // % 3 + 5 = 6.
        return (int)(randomMersenneTwister.genrand_int31() % (max - min)) + min;
    }

    private static float _RandomUnity(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    private static float _RandomSystem(float min, float max)
    {
        // Scales a fraction from _ValueSystem onto the span; for min 2 and max 6 a fraction of
        // 0.25 gives 3.
        return (_ValueSystem() * (max - min)) + min;
    }

    private static float _RandomMT(float min, float max)
    {
        return (float)(randomMersenneTwister.genrand_real1() * (max - min)) + min;
    }


    private static float _ValueUnity()
    {
        return UnityEngine.Random.value;
    }

    private static float _ValueSystem()
    {
        // Next() is non-negative and below Int32.MaxValue, so dividing by 2^31 gives a fraction
        // from 0 up to about 1.
        return randomDotNet.Next() / (System.Int32.MaxValue + 1f);
    }

    private static float _ValueMT()
    {
        return (float)randomMersenneTwister.genrand_real1();
    }

    private static RandomIntFunc[] _randomInt =
    {
        _RandomUnity,
        _RandomSystem,
        _RandomMT
    };

    private static RandomFloatFunc[] _randomFloat =
    {
        _RandomUnity,
        _RandomSystem,
        _RandomMT
    };

    private static ValueFunc[] _value =
    {
        _ValueUnity,
        _ValueSystem,
        _ValueMT
    };

    public static int Range(int min, int max)
    {
        return CibaRandom._randomInt[(int)randomFunction](min, max);
    }

    public static int RangeInt(int min, int max)
    {
        return CibaRandom._randomInt[(int)randomFunction](min, max);
    }

    public static float Range(float min, float max)
    {
        return CibaRandom._randomFloat[(int)randomFunctionForFloat](min, max);
    }

    public static float Value()
    {
        // Uses randomFunction, not randomFunctionForFloat, even though the result is a float.
        return CibaRandom._value[(int)randomFunction]();
    }


    // Box-Muller algorithm
    static float z0;
    static float z1;
    static bool generate = false;
    public static float _GaussianNoise(float mu, float sigma)
    {
        // Each generating call makes two normal values; the flag flips every call, so odd calls
        // compute a new pair and return z0, and even calls return the stored z1 scaled by that
        // call's own mu and sigma.
        generate = !generate;
        if (!generate)
            return z1 * sigma + mu;

        float u1 = 0, u2 = 0;
        do
        {
            u1 = Value();
            u2 = Value();
        } while (u1 <= 0.0001f);
        z0 = Mathf.Sqrt(-2f * Mathf.Log(u1)) * Mathf.Cos(2f * Mathf.PI * u2);
        z1 = Mathf.Sqrt(-2f * Mathf.Log(u1)) * Mathf.Sin(2f * Mathf.PI * u2);
        return z0 * sigma + mu;
    }

    // Polar method
    private static float GaussianDistribution()
    {
        float u1, u2, w;
        do
        {
            u1 = UnityEngine.Random.value * 2f - 1f;
            u2 = UnityEngine.Random.value * 2f - 1f;
            w = u1 * u1 + u2 * u2;
        } while (w < 0.0001f || w > 0.9999f);

        float mid = Mathf.Sqrt(-2f * Mathf.Log(w) / w);

        // Only the u1 value is returned; the second value, u2 * mid, is dropped here but kept by
        // GaussianDistributionFast.
        return u1 * mid;
    }

    public static float GaussianDistribution(float mu, float sigma = 1f)
    {
        return mu + GaussianDistribution() * sigma;
    }


    private static float GaussianDistributionFast()
    {
        // Uses its own flag and cache, separate from _GaussianNoise, so neither generator returns
        // a value stored by the other.
        generate_p = !generate_p;
        if (!generate_p)
            return zp1;

        float u1, u2, w;
        do
        {
            u1 = UnityEngine.Random.value * 2f - 1f;
            u2 = UnityEngine.Random.value * 2f - 1f;
            w = u1 * u1 + u2 * u2;
        } while (w < 0.0001f || w > 0.9999f);

        float mid = Mathf.Sqrt(-2f * Mathf.Log(w) / w);
        zp0 = u1 * mid;
        zp1 = u2 * mid;

        return zp0;
    }

    public static float GaussianDistributionFast(float mu, float sigma = 1f)
    {
        return mu + GaussianDistributionFast() * sigma;
    }

    static float zp0;
    static float zp1;
    static bool generate_p = false;

    public static int[] CreateDisorderNumberArray(int count)
    {
        bool[] disorder = new bool[count];
        int[] numbers = new int[count];
        for (int i = 0; i < count; i++)
        {
            int random = Range(0, count);
            // Tries a second random slot, then walks forward with wraparound to the next unused
            // number, so the result is a permutation of 0 to count-1; with count 3, draws of 1,
            // then 1 and 1 again, give numbers[0]=1 and then walk to numbers[1]=2.
            if (disorder[random])
                random = Range(0, count);

            while (disorder[random])
                random = (random + 1) % count;

            disorder[random] = true;
            numbers[i] = random;
        }

        return numbers;
    }

    public static T[] ArrayDisorder<T>(T[] array)
    {
        int[] source = CreateDisorderNumberArray(array.Length);
        T[] result = new T[array.Length];

        for (int i = 0; i < array.Length; i++)
        {
            // Each element is read from its shuffled index into a new array, so the input is left
            // unchanged and every element appears once.
            result[i] = array[source[i]];
        }

        return result;
    }

    public static int LoopPick(bool[] seleted)
    {
        int selectId = Range(0, seleted.Length);

        if (seleted[selectId])
            selectId = Range(0, seleted.Length);

        int loopCount = seleted.Length;
        // Walks forward with wraparound; loopCount only reaches 0 after more than a full lap over
        // taken slots, so -1 means every slot was already true and nothing is marked.
        while (seleted[selectId])
        {
            selectId = (selectId + 1) % seleted.Length;
            if (loopCount <= 0)
                break;
            loopCount--;
        }


        if (loopCount <= 0)
        {
            return -1;
        }
        else
        {
            // Marking the slot in the caller's array makes later calls hand out other indices
            // until all are used.
            seleted[selectId] = true;
        }

        return selectId;
    }

    public static int LoopPick(bool[] seleted, int min, int max)
    {
        // max is inclusive here, and only indices from min to max are drawn, walked or marked; -1
        // comes back once all of them are taken.
        int selectId = Range(min, max + 1);

        if (seleted[selectId])
            selectId = Range(min, max + 1);

        int loopCount = max - min + 1;
        while (seleted[selectId])
        {
            selectId++;
            if (selectId > max)
                selectId = min;
            if (loopCount <= 0)
                break;
            loopCount--;
        }


        if (loopCount <= 0)
        {
            return -1;
        }
        else
        {
            seleted[selectId] = true;
        }

        return selectId;
    }

    public static bool ChooseInTwo()
    {
        float a = Range(0f, 1f);

        return a < 0.5f;
    }

    public static bool ChooseInTwo(float probOnFirst)
    {
        float a = Range(0f, 1f);

        return a < probOnFirst;
    }

    public static bool ChooseInTwo(float probOnFirst, float probOnSecond)
    {
        float totalProb = probOnFirst + probOnSecond;
        float a = Range(0f, totalProb);

        // The weights need not sum to 1: with 1 and 3, a falls between 0 and 4 and true comes out
        // about a quarter of the time.
        return a < probOnFirst;
    }

    public static bool ChooseInTwo(int probOnFirst, int probOnSecond)
    {
        int totalProb = probOnFirst + probOnSecond;
        int a = Range(0, totalProb);

        return a < probOnFirst;
    }

    public static bool ChooseInTwoWithPercent(int probOnFirstAsPercent)
    {
        int a = Range(0, 100);

        return a < probOnFirstAsPercent;
    }


    public static bool ChooseInTwoWithPercent(float probOnFirstAsPercent)
    {
        float a = Range(0f, 100f);

        return a < probOnFirstAsPercent;
    }

    public static int Choose(params int[] prob)
    {
        int totalProb = 0;
        for (int i = 0; i < prob.Length; i++)
        {
            totalProb += prob[i];
        }

        // Walks the cumulative weights: with weights 2, 5 and 3 the total is 10, and a draw of 6
        // passes index 0 (6 - 2 = 4) and returns index 1 because 4 < 5.
        int a = Range(0, totalProb);

        for (int i = 0; i < prob.Length; i++)
        {
            if (a < prob[i])
                return i;

            a -= prob[i];
        }

        return prob.Length - 1;
    }

    public static int Choose(params float[] prob)
    {
        float totalProb = 0;
        for (int i = 0; i < prob.Length; i++)
        {
            totalProb += prob[i];
        }

        float a = Range(0f, totalProb);

        for (int i = 0; i < prob.Length; i++)
        {
            if (a < prob[i])
                return i;

            a -= prob[i];
        }

        // Covers a draw equal to the total, which a float Range with an inclusive max can return,
        // by giving the last index.
        return prob.Length - 1;
    }

    public static int ChooseWithPercent(params float[] prob)
    {
        float a = Range(0f, 100f);

        for (int i = 0; i < prob.Length; i++)
        {
            if (a < prob[i])
                return i;

            a -= prob[i];
        }

        // The weights are read as percentages of 100, and a draw past their sum returns
        // prob.Length, one past the last index; with 20 and 30, a draw of 70 returns 2.
        return prob.Length;
    }


    public static T ChooseFunc<T>(int choose, params System.Func<T>[] args)
    {
        return args[choose]();
    }

    public static void ChooseAction(int choose, params System.Action[] args)
    {
        args[choose]();
    }

    public static T OneInArray<T>(T[] a)
    {
        int i = CibaRandom.Range(0, a.Length);

        return a[i];
    }

    public static T OneInArray<T>(List<T> a)
    {
        int i = CibaRandom.Range(0, a.Count);

        return a[i];
    }
}
