/*
 * Reads a flat XML element whose attributes become string key/value pairs in the dictionary
 * itself, with the name attribute kept in its own field. The typed getters look up a key and
 * convert its text. They return the caller's default when the key is absent, but present text goes
 * to the parse call. WriteXml writes the same layout back as attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// 参数表: 元素的属性即键值对, name属性单独存放
/// </summary>
[Serializable]
[XmlRoot("Param")]
public class CibaXmlParam : Dictionary<string, string>, IXmlSerializable
{
    /// <summary>
    /// An empty string means no name, and WriteXml then leaves out the attribute.
    /// </summary>
    public string name = string.Empty;

    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        if (reader.MoveToFirstAttribute())
        {
            do
            {
                if (reader.Name == "name")
                    name = reader.Value;
                else
                    this[reader.Name] = reader.Value;
            }
            while (reader.MoveToNextAttribute());
            // Moves back from the last attribute to the element so the following Skip steps over
            // the whole element.
            reader.MoveToElement();
        }
        // Runs even when there are no attributes, so the reader always ends up past this element,
        // and child nodes are ignored.
        reader.Skip();
    }

    public virtual void WriteXml(XmlWriter writer)
    {
        if (name != string.Empty)
            writer.WriteAttributeString("name", name);

        foreach (var pair in this)
        {
            writer.WriteAttributeString(pair.Key, pair.Value);
        }
    }

    public T GetEnum<T>(string name, T defaultValue)
    {
        string str;
        // Enum.Parse here is case-sensitive, so the text must match a member name or a number
        // exactly.
        if (TryGetValue(name, out str))
            return (T)Enum.Parse(typeof(T), str);

        return defaultValue;
    }

    /// <summary>
    /// 可组合枚举, 写作 "A|B"
    /// </summary>
    public T GetEnumCombin<T>(string name, T defaultValue = default(T))
    {
        string str;
        if (TryGetValue(name, out str))
        {
            // A present but blank value counts as missing.
            if (str.Trim() == string.Empty)
                return defaultValue;

            // Example: "A | B" with A=1 and B=4 is split and trimmed, ORed to 5, and returned as
            // the enum value 5.
            int r = 0;
            foreach (var v in str.Split('|'))
            {
                r |= Convert.ToInt32(Enum.Parse(typeof(T), v.Trim()));
            }
            return (T)Enum.ToObject(typeof(T), r);
        }
        return defaultValue;
    }

    public int GetInt(string name, int defaultValue = 0)
    {
        string str;
        if (TryGetValue(name, out str))
            return int.Parse(str);

        return defaultValue;
    }

    public bool GetBool(string name, bool defaultValue = false)
    {
        string str;
        if (TryGetValue(name, out str))
            return str == "true" || str == "True" || str == "yes" || str == "on" || str == "1";

        return defaultValue;
    }

    public float GetFloat(string name, float defaultValue = 0)
    {
        string str;
        // The invariant culture makes "1.5" parse the same on every device locale.
        if (TryGetValue(name, out str))
            return float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);

        return defaultValue;
    }

    public string GetStr(string name, string defaultValue = "")
    {
        string str;
        if (TryGetValue(name, out str))
            return str;

        return defaultValue;
    }

    public string[] GetStrList(string name, char split = ',', string[] defaultValue = null)
    {
        string str;
        // Empty text counts as missing; otherwise Split keeps empty entries, so "a,,b" gives three
        // items.
        if (TryGetValue(name, out str) && str != string.Empty)
            return str.Split(split);

        return defaultValue;
    }

    public DateTime GetDateTime(string name, DateTime defaultValue)
    {
        string str;
        DateTime dt;
        // Unlike the other getters, unparsable text falls back to defaultValue; parsing uses the
        // current culture.
        if (TryGetValue(name, out str) && DateTime.TryParse(str, out dt))
            return dt;

        return defaultValue;
    }
}
