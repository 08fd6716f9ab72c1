/// <summary>
/// CibaLog.level: Debug2/Debug/Info2/Info 分别在 level 不高于 0/1/2/3 时输出, Warning 与 Error 总是输出
/// </summary>
public enum CibaLogLevel
{
    DebugLog = 0,
    Warning = 4,
    Error = 5,
}
