/// <summary>
/// Calling InitDefault runs an empty body and changes no state.
/// </summary>
public static class GlobalPlayer
{
    public static void InitDefault()
    {

    }
}
