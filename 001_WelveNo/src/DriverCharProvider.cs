/// <summary>
/// Supplies fixed growth inputs for driver characteristics: level 1, and zero star, potential and
/// quality. It has a localized display name and one lazily created shared instance. Remark returns
/// the plain text "Driver", while the display name goes through localization.
/// </summary>
public class DriverCharProvider : ICharProvider
{
    public string GetCharProviderName()
    {
        return CibaLocalization.Get("CharRemark", "Driver");
    }

    public static string Remark()
    {
        return "Driver";
    }

    public int GetLevel()
    {
        return 1;
    }

    public int GetStar()
    {
        return 0;
    }

    public int GetPotential()
    {
        return 0;
    }

    public int GetQuality()
    {
        return 0;
    }

    public static DriverCharProvider inst
    {
        get
        {
            if (DriverCharProvider._inst == null)
            {
                DriverCharProvider._inst = new DriverCharProvider();
            }
            return DriverCharProvider._inst;
        }
    }

    private static DriverCharProvider _inst;
}
