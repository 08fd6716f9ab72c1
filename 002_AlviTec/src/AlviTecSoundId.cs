/// <summary>
/// Integer sound id constants, with zero standing for no sound.
/// </summary>
public class AlviTecSoundId
{
    public const int None = 0;
    public const int Click = 1;
    public const int Error = 2;
    public const int Close = 3;
    public const int Yes = 4;
    public const int No = 5;
}
