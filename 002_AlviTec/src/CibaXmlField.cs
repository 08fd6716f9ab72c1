/*
 * Holds one config value in the value attribute, so XmlSerializer maps <Name value="..."/> to it.
 */
using System.Xml.Serialization;

/// <summary>
/// 配置表中的单个值, 写作 &lt;Name value="..."/&gt;, 可直接当作T使用
/// </summary>
public class CibaXmlField<T>
{
    [XmlAttribute("value")]
    public T value;

    public CibaXmlField()
    {
    }

    public CibaXmlField(T value)
    {
        this.value = value;
    }

    /// <summary>
    /// Converts to T by reading value, so a null wrapper throws NullReferenceException.
    /// </summary>
    public static implicit operator T(CibaXmlField<T> f)
    {
        return f.value;
    }

    public override string ToString()
    {
        return value == null ? string.Empty : value.ToString();
    }
}
