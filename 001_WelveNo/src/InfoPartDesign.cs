/*
 * Keeps part design rows from XML in a dictionary and builds a fresh DataPart from a named row.
 * _Create copies quality and name and starts the part at id 0, level 1 and star 0 with no install
 * position. It then fills potential, ilvl and affixes from the row, or from ConfigPartRandom
 * defaults where the row leaves them unset. Init must run before CreatePartData.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;


[XmlTypeAttribute("Item")]
public class InfoPartDesign
{
	/// <summary>
	/// Item level for low-quality parts; the default -1 means the standard level is used.
	/// </summary>
	[XmlAttributeAttribute]
	public int i = -1;
	[XmlAttributeAttribute]
	public string name;
	[XmlAttributeAttribute]
	public float w = 0.0f;
	[XmlAttributeAttribute]
	public string n;
	[XmlAttributeAttribute]
	public int q;
	[XmlAttributeAttribute]
	public int p = -1;// potential
	[XmlAttributeAttribute]
	public string a1;
	[XmlAttributeAttribute]
	public string a2;
	[XmlAttributeAttribute]
	public string a3;
	[XmlAttributeAttribute]
	public string a4;
	[XmlAttributeAttribute]
	public string a5;
	[XmlAttributeAttribute]
	public string a6;
	[XmlAttributeAttribute]
	public string a7;
	[XmlAttributeAttribute]
	public string a8;

	[XmlAttributeAttribute]
	public AmountClazz c1c;
	[XmlAttributeAttribute]
	public int c1a;
	[XmlAttributeAttribute]
	public string c1t = string.Empty;
	[XmlAttributeAttribute]
	public AmountClazz c2c;
	[XmlAttributeAttribute]
	public int c2a;
	[XmlAttributeAttribute]
	public string c2t = string.Empty;
	[XmlAttributeAttribute]
	public AmountClazz c3c;
	[XmlAttributeAttribute]
	public int c3a;
	[XmlAttributeAttribute]
	public string c3t = string.Empty;

	public AmountChangeList createCost;

	
	
	static CibaXmlDictionary_Item<InfoPartDesign> _partDesigns;

	
	
	public InfoPartDesign()
	{
	}

	public static bool Init()
	{
		try
		{
			_partDesigns = CibaResourceManager.instance.LoadXmlData<CibaXmlDictionary_Item<InfoPartDesign>>("Data/Define", "PartDesign");
		}
		catch (Exception e)
		{
			CibaLog.Error("InfoPartDesign Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_partDesigns == null || _partDesigns.Count == 0)
		{
			CibaLog.Error("InfoPartDesign Init fail(null)"); return false;
		}
		return true;
	}

	/// <summary>
	/// Returns null for an unknown name; each call builds a new DataPart.
	/// </summary>
	public static DataPart CreatePartData(string name)
	{
		InfoPartDesign myPD;
		if (_partDesigns.TryGetValue(name, out myPD))
		{
			return myPD._Create();
		}
		else
		{
			return null;
		}
	}
	
	DataPart _Create()
	{
		DataPart toReturn = new DataPart();
		// quality
		toReturn.quality = q;
		// name
		toReturn.name = n;
		// id
		toReturn.id = 0;
		// level
		toReturn.level = 1;
		// star
		toReturn.star = 0;
		// Runs after quality, name, id, level and star are set, and before potential, ilvl and
		// affixes.
		toReturn.CalcMemoryData();
		// position not set
		toReturn.installOn = (int)InstallPos.NOT_USE;
		// potential
		if (p < 0)
		{
			// A negative p, including the default -1, takes the standard potential; 0 or more is
			// used as is.
			toReturn.potential = ConfigPartRandom.ProtentialStandard();
		}
		else
		{
			toReturn.potential = p;
		}
		// lvl reamin
		if (q <= (int)EquipQuality.NORMAL_GRAD)
		{
			// Only qualities up to NORMAL_GRAD get an item level: i when it is 0 or more,
			// otherwise the standard level for q. Higher qualities get 0.
			toReturn.ilvl = i >= 0 ? i : ConfigPartRandom.IlvlStandard(q);
		}
		else
		{
			toReturn.ilvl = 0;
		}
		// all possible affix
		if ((!string.IsNullOrEmpty(a1)) && InfoAffix.Check(a1, toReturn))
		{
			// Affixes a1 to a8 are tried in order and empty slots are skipped. Each one is added
			// only if InfoAffix.Check accepts it for the part as built so far, including the
			// affixes added before it.
			toReturn.affixIds.Add(a1);
		}
		if ((!string.IsNullOrEmpty(a2)) && InfoAffix.Check(a2, toReturn))
		{
			toReturn.affixIds.Add(a2);
		}
		if ((!string.IsNullOrEmpty(a3)) && InfoAffix.Check(a3, toReturn))
		{
			toReturn.affixIds.Add(a3);
		}
		if ((!string.IsNullOrEmpty(a4)) && InfoAffix.Check(a4, toReturn))
		{
			toReturn.affixIds.Add(a4);
		}
		if ((!string.IsNullOrEmpty(a5)) && InfoAffix.Check(a5, toReturn))
		{
			toReturn.affixIds.Add(a5);
		}
		if ((!string.IsNullOrEmpty(a6)) && InfoAffix.Check(a6, toReturn))
		{
			toReturn.affixIds.Add(a6);
		}
		if ((!string.IsNullOrEmpty(a7)) && InfoAffix.Check(a7, toReturn))
		{
			toReturn.affixIds.Add(a7);
		}
		if ((!string.IsNullOrEmpty(a8)) && InfoAffix.Check(a8, toReturn))
		{
			toReturn.affixIds.Add(a8);
		}

		return toReturn;
	}


}
