/*
 * XML shapes for dialog scripts. A stage has a name, a condition with an integer parameter, two
 * flags and a sequence of d elements. Each d element is an item with display attributes and its
 * text as the element content.
 */
using System.Xml.Serialization;

public class VSDialogItem
{
	[XmlAttribute]
    public string avatar = string.Empty;

	[XmlAttribute]
    public string name = string.Empty;

	[XmlAttribute]
    public string uiShow = string.Empty;

	[XmlAttribute]
	public bool lr;

	[XmlAttribute]
	public bool positionUp;

	[XmlAttribute]
	public bool hide;

	[XmlAttribute]
    public string emotion = string.Empty;

	[XmlAttribute]
    public BgEffect bgEffect;

	[XmlAttribute]
    public string background = string.Empty;
	
	[XmlText]
    public string content = string.Empty;
}

public class VSDialogStage
{
	[XmlAttribute]
    public string name;

	[XmlAttribute]
	public VSDialogCondition condition;

	/// <summary>
	/// When an attribute is absent, conditionParam keeps -1 and oneTimeOnly keeps true.
	/// </summary>
	[XmlAttribute]
	public int conditionParam = -1;

	[XmlAttribute]
	public bool oneTimeOnly = true;

	[XmlAttribute]
	public bool disableSkip;

	[XmlElement("d")]
    public VSDialogItem[] dialogItems;
}
