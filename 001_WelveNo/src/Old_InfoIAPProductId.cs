/*
 * Lists in-app purchase product ids read from Data/Define/IAPProductId, each flagged as consumable
 * or not through its cosume attribute. Init loads the list, and the two array properties and the
 * lookups all read it, so they need Init to have succeeded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("IAPProductIdList")]
public class InfoIAPProductIdList : List<InfoIAPProductId> 
{
}

[XmlType("IAPProduct")]
public class InfoIAPProductId
{

	[XmlAttribute]
	public string id;

	[XmlAttribute]
	public bool cosume;


	public static string[] productId
	{
		// Builds a fresh array on every access, in file order.
		get{
			List<string> idList = new List<string>();
			for(int i = 0; i < iapProductIdList.Count; i++)
			{
				idList.Add(iapProductIdList[i].id);
			}
			return idList.ToArray();
		}
	}
	public static string[] productCosumeId
	{
		// Same walk as productId, keeping only entries with cosume set.
		get{
			List<string> idList = new List<string>();
			for(int i = 0; i < iapProductIdList.Count; i++)
			{
				if(iapProductIdList[i].cosume)
					idList.Add(iapProductIdList[i].id);
			}
			return idList.ToArray();
		}
	}

	[XmlIgnore]
	public static InfoIAPProductIdList iapProductIdList;

	// ===================================================
	public static bool Init()
	{
		try{
			iapProductIdList = CibaResourceManager.instance.LoadXmlData<InfoIAPProductIdList>("Data/Define", "IAPProductId", true);	
		} catch (Exception ex) {
			CibaLog.Error("InfoIAPProductId Init fail: " + ex.Message, ex.StackTrace);
			return false;
		}
		if (iapProductIdList == null) {
			CibaLog.Error("InfoIAPProductId Init fail(null)");
			return false;
		}

		return true;
	}

	public static InfoIAPProductId Get(string id)
	{
		// Takes the first entry with a matching id, or null when none matches.
		InfoIAPProductId idInfo = iapProductIdList.Find (delegate(InfoIAPProductId a) {
			return a.id == id;
		});
		return idInfo;
	}

	public static bool IsCosume(string id)
	{
		InfoIAPProductId idInfo = iapProductIdList.Find (delegate(InfoIAPProductId a) {
			return a.id == id;
		});
		// Unknown ids count as not consumable.
		return idInfo != null && idInfo.cosume;
	}
}
