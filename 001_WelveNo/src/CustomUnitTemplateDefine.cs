/*
 * Builds a custom unit from a named XML template cached by Init from
 * Data/Define/CustomUnitTemplate. CreateUnit creates one part for each Root and Slot element and
 * registers the unit and its parts in WorldData. It then links them through installOn, rootId and
 * the slot list. CreateUnit reads the cached dictionary, so Init must have succeeded first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class CustomUnitTemplateDefine
{

	//=============	syntax sugar  ===============================================
	private static Dictionary<string, XmlDocument> _dict = null;

	public static bool Init()
	{
		try{
			_dict = CibaResourceManager.instance.LoadAllXmlDoc("Data/Define/CustomUnitTemplate", true);
		} catch (Exception ex) {
			CibaLog.Error ("CustomUnitTemplateDefine Init fail: " + ex.Message, ex.StackTrace);
			return false;
		}

		if (_dict == null) {
			CibaLog.Error ("CustomUnitTemplateDefine Init fail(null)");
			return false;
		}

		return true;
	}

	public static DataCustomUnit CreateUnit(string name, out List<DataPart> newParts)
	{
		// Unknown template names give a null unit and a null newParts.
		if (!_dict.ContainsKey(name))
		{
			newParts = null;
			return null;
		}
		
			
		newParts = new List<DataPart>();
		DataCustomUnit unit = new DataCustomUnit();
		// Works on a deep copy, so the cached template document is left untouched.
		XmlDocument unitDoc = (XmlDocument)_dict[name].CloneNode(true);
		
		// The unit is registered before the loop, and every part created there reads unit.id.
		WorldData.customUnits.AddInList(unit);

		// The union selects every Root and Slot element at any depth, in document order.
		XmlNodeList nodeList = unitDoc.SelectNodes("//Root|//Slot");
		foreach (XmlNode node in nodeList)
		{
			XmlElement element = (XmlElement)node;
			string partName = CibaXmlUtils.ReadAttrStr(element, "name", string.Empty);
			string slotName = CibaXmlUtils.ReadAttrStr(element, "slotName", string.Empty);
			bool fromDesing = CibaXmlUtils.ReadAttrBool(element, "fromDesign", false);
			bool isRoot = false;
			if (node.Name == "Root")
			{
				isRoot = true;
				unit.nickName = CibaLocalization.GetCore("AssembleUnitAgent", PartDefine.GetInfoUnitName(partName));
			}
			DataPart part = fromDesing ? InfoPartDesign.CreatePartData(partName) : PartRandom.CreatePart_DefaultQPI(partName);

			// A part that fails to create is skipped. A failed Root leaves rootId unset but keeps
			// the nickname set above, and a failed Slot adds no slot entry.
			if (part == null)
				continue;


			newParts.Add(part);
			WorldData.parts.AddInList(part);
			part.installOn = unit.id;
			
			if (isRoot)
			{
				unit.rootId = part.id;
			}
			else
			{
				unit.slots.Add(new DataAssembleUnit.SSlot()
				{
					id = part.id,
					name = slotName,
				});
			}
		}
		
		return unit;
	}
}
