/// <summary>
/// Supplies fixed growth inputs for talent tech characteristics: level 1, and zero star, potential
/// and quality. It uses one lazily created shared instance. Remark returns "Tech", while the
/// localized display name is looked up under the key "TalentTech".
/// </summary>
public class TalentTechCharProvider : ICharProvider
{
    public string GetCharProviderName()
    {
        return CibaLocalization.Get("CharRemark", "TalentTech");
    }

    public static string Remark()
    {
        return "Tech";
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

    public static TalentTechCharProvider inst
    {
        get
        {
            if (TalentTechCharProvider._inst == null)
            {
                TalentTechCharProvider._inst = new TalentTechCharProvider();
            }
            return TalentTechCharProvider._inst;
        }
    }

    private static TalentTechCharProvider _inst;
}
