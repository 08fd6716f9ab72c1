/*
 * One stat bonus: a type, scope and remark, plus a base value and a per-level increment loaded
 * from XML attributes. The actual value is not stored. valueInt and valueFloat compute it through
 * ConfigPartGrowth from the provider's level, star and potential. The provider is not serialized,
 * so it must be set before either value is read.
 */
using System.Xml.Serialization;

public class Characteristic
{
    [XmlAttribute]
    public CharType type;

    [XmlAttribute(AttributeName = "base")]
    public float valueBase;

    [XmlAttribute(AttributeName = "levelUpAdd")]
    public float valueLevelUpAdd;

    [XmlAttribute]
    public string remark;

    [XmlAttribute]
    public CharScope scope;

    /// <summary>
    /// Has neither XmlAttribute nor XmlIgnore, so XmlSerializer treats it as a child element. The
    /// code constructors default it to -1.
    /// </summary>
    public int quality;

    [XmlIgnore]
    public ICharProvider provider;

    [XmlIgnore]
    public int valueInt
    {
        get
        {
            // Computed on every read, and throws NullReferenceException if no provider is set.
            return ConfigPartGrowth.GetCharInt(this.valueBase, this.valueLevelUpAdd, this.provider.GetLevel(), this.provider.GetStar(), this.provider.GetPotential());
        }
    }

    [XmlIgnore]
    public float valueFloat
    {
        get
        {
            return ConfigPartGrowth.GetCharFloat(this.valueBase, this.valueLevelUpAdd, this.provider.GetLevel(), this.provider.GetStar(), this.provider.GetPotential());
        }
    }

    /// <summary>
    /// Identity compares type, remark and scope only; values, provider and quality are ignored.
    /// </summary>
    public bool IsSameType(Characteristic other)
    {
        if (other.type == this.type && other.remark == this.remark && other.scope == this.scope)
        {
            return true;
        }
        return false;
    }

    public bool IsSameType(CharType otherType, string otherRemark, CharScope otherScope)
    {
        if (otherType == this.type && otherRemark == this.remark && otherScope == this.scope)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The copy shares the same provider object as the source.
    /// </summary>
    public Characteristic(Characteristic other)
    {
        this.provider = other.provider;
        this.type = other.type;
        this.valueBase = other.valueBase;
        this.valueLevelUpAdd = other.valueLevelUpAdd;
        this.remark = other.remark;
        this.scope = other.scope;
        this.quality = other.quality;
    }

    /// <summary>
    /// Creates a bonus with no per-level growth; remark defaults to empty and quality to -1.
    /// </summary>
    public Characteristic(ICharProvider p, CharType t, float v, CharScope s, string r = "", int q = -1)
    {
        this.provider = p;
        this.type = t;
        this.valueBase = v;
        this.remark = r;
        this.scope = s;
        this.valueLevelUpAdd = 0f;
        this.quality = q;
    }

    public Characteristic(ICharProvider p, CharType t, float v, float vLevelUpAdd, CharScope s, string r, int q = -1)
    {
        this.provider = p;
        this.type = t;
        this.valueBase = v;
        this.remark = r;
        this.scope = s;
        this.valueLevelUpAdd = vLevelUpAdd;
        this.quality = q;
    }
}
