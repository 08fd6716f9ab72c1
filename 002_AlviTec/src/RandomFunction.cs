/// <summary>
/// CibaRandom所用的随机数来源(CibaRandom中函数表的下标)
/// </summary>
public enum RandomFunction
{
    UnityRandom = 0,
}
