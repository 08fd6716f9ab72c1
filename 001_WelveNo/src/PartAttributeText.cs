/// <summary>
/// 描述 数值
/// </summary>
public class PartAttributeText : PartAttribute 
{
    public string type;
    public string key;
    public string descKey;
    public PartAttributeText(string descKey)
    {
        this.descKey = descKey;
        sort = PartAttributeConfig.GetSort(descKey);
    }

    public float sort { get; set; }

    public string ToTextString()
    {
        // Name, one space, then the value localized with type as the category and key as the
        // entry. The constructor sets only descKey, so type and key must be assigned before text
        // is built.
        return GettNameText() + PartAttributeConfig.space + GetValueText();
    }

    public string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey);
    }

    public string GetValueText()
    {
        return CibaLocalization.Get(type, key);
    }

    public string GetAddText()
    {
        return string.Empty;
    }
}
