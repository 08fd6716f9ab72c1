/// <summary>
/// 概率配置项(见CibaXmlProb.CreateWeightEvent)
/// </summary>
public interface ICibaXmlProb
{
    float prob { get; }
}

/// <summary>
/// 带类型的概率配置项
/// </summary>
public interface ICibaXmlProb<T>
{
    float prob { get; }

    T probType { get; }
}
