/*
 * Effect name and on-execution effect, read as attributes of a UseEffect XML element.
 */
using UnityEngine;

using System.Xml.Serialization;

[XmlRootAttribute("UseEffect")]
public class InfoUseEffect
{
	[XmlAttributeAttribute]
    public string effect = string.Empty;
	[XmlAttributeAttribute]
    public string onExecEffect = string.Empty;

    public InfoUseEffect()
    {
    }
}
