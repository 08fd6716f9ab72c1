/// <summary>
/// 伤害类型属性文本显示
/// </summary>
public class PartAttributeTextDamageType : PartAttributeIcon , PartAttribute
{
    public DamageType damageType;

    public PartAttributeTextDamageType(DamageType damageType)
    {
        this.damageType = damageType;
        sort = PartAttributeConfig.GetSort("DamageType");
    }
    public float sort { get; set; }

    public string ToTextString()
    {
        return GettNameText() + PartAttributeConfig.space + GetValueText();
    }

    public string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName("DamageType");
    }

    public string GetValueText()
    {
        string attrValue = string.Empty;
        // None is shown as its own localized entry.
        if (this.damageType == DamageType.None)
        {
            attrValue = CibaLocalization.Get("DamageType",this.damageType.ToString());
        }
        else
        {
            // Checks bits 13 down to 1, joining each set flag's inline icon and localized name
            // with "|". For example, a value with bits 1 and 3 set lists the bit-3 type first,
            // then "|", then the bit-1 type. Bit 0 and bits above 13 are never shown.
            for (int n = 13; n >= 1; n--)
            {
                DamageType damageTypeCheck = (DamageType)(1 << n);
                if ((damageType & damageTypeCheck) != 0)
                {
                    if (attrValue != string.Empty)
                    {
                        attrValue += "|";
                    }
                    attrValue += ConfigInlineIcon.Get(damageTypeCheck.ToString()) + CibaLocalization.Get("DamageType", damageTypeCheck.ToString());
                }
            }
        }

        return attrValue;
    }

    public string GetAddText()
    {
        return string.Empty;
    }
}
