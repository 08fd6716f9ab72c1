/// <summary>
/// 若为真 显示某属性否则不显示
/// </summary>
public class PartAttributeBool : PartAttribute
{
    public bool value;
    public string attrName;
    public string descKey;
    public PartAttributeBool(string name,string descKey)
    {
        attrName = name;
        this.descKey = descKey;
        // Ranks come from the shared table in PartAttributeConfig, and unknown keys get 999.
        sort = PartAttributeConfig.GetSort(descKey);
    }

    public float sort { get; set; }

    public void LoadBase(Part part, System.Xml.XmlElement e, bool baseDefault)
    {
        // An empty attrName skips reading the XML element and takes baseDefault directly.
        if (attrName != string.Empty)
        {
            value = VSUtils.ReadAttrBool(e, attrName, baseDefault);
        }
        else
        {
            value = baseDefault;
        }
    }

    public void LoadChar(Part part, CharType c)
    {
        // Characteristics can only turn the value on. Once true it stays true until Clear.
        if (value == false)
        {
            value = part.charList.GetCharBool(c);
        }
    }

    public void Clear()
    {
        this.value = false;
    }

    /// <summary>
    /// Returns only the localized name, because the attribute is shown only when true.
    /// </summary>
    public virtual string ToTextString()
    {
        string codeStr = PartAttributeConfig.GetAttribueName(descKey);
        return codeStr;
    }


    public string GettNameText()
    {
        return PartAttributeConfig.GetAttribueName(descKey); ;
    }

    public string GetValueText()
    {
        return string.Empty;
    }

    public string GetAddText()
    {
        return string.Empty;
    }
}
