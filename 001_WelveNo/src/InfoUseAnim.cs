/*
 * Animation name and on-execution effect, read as attributes of a UseAnim XML element.
 */
using UnityEngine;

using System.Xml.Serialization;

[XmlRootAttribute("UseAnim")]
public class InfoUseAnim
{
	[XmlAttributeAttribute]
    public string anim = string.Empty;
	[XmlAttributeAttribute]
    public string onExecEffect = string.Empty;

    public InfoUseAnim()
    {
    }
}
