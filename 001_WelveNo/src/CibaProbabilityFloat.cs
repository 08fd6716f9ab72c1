/// <summary>
/// Holds a chance as a float and tests random draws against it. Its static helpers draw from one
/// shared System.Random that is seeded from the clock. New, Create and FastNew all build the same
/// object. Test compares a draw that the caller supplies, while FastTest and FastNewAndTest make
/// their own draw.
/// </summary>
public class CibaProbabilityFloat
{
    private float probability;

    public static CibaProbabilityFloat New(float value = 1f)
    {
        CibaProbabilityFloat probability = new CibaProbabilityFloat();

        probability.Init(value);

        return probability;
    }


    public static CibaProbabilityFloat Create(float value = 1f)
    {
        CibaProbabilityFloat probability = new CibaProbabilityFloat();

        probability.Init(value);

        return probability;
    }

    public void Init(float value)
    {
        probability = value;
    }


    public bool Test(float randomV)
    {
        lock (this)
        {
            // Uses strict less-than: with probability 0.3, a draw of 0.25 passes and a draw of 0.3
            // fails.
            if (randomV < probability)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// 快捷判断
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool FastTest(float value) {
        // Passes only when value exceeds the draw, so a value of 0.25 passes about one time in
        // four.
        return value > NextDouble();
    }

    /// <summary>
    /// 快捷创建和判断
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="baser">Baser.</param>
    public static bool FastNewAndTest(float value,float baser = 1f) {
        CibaProbabilityFloat f = CibaProbabilityFloat.New(value);
        // baser widens the range of the draw: value 30 with baser 100 passes when the draw times
        // 100 is under 30.
        return f.Test(NextDouble() * baser);
    }

    /// <summary>
    /// 快捷创建
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static CibaProbabilityFloat FastNew(float value = 1f)
    {
        CibaProbabilityFloat probability = new CibaProbabilityFloat();

        probability.Init(value);

        return probability;
    }


    static System.Random rom = new System.Random(unchecked((int)System.DateTime.Now.Ticks));
    public static float NextDouble() {
        return UnityEngine.Mathf.Clamp01((float)rom.NextDouble());
    }
}
