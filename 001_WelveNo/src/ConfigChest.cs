/*
 * Loads the chest reward tables from XML into the static `_`, as nine lists of Item entries, one
 * per reward source. When CibaTPProtector.tamperProofing is on, Init registers each item's checked
 * fields through TP_Set. The TP_Check overloads later verify either every list or one chosen list,
 * so Init must have returned true before either is called.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Chest")]
public class ConfigChest {
	/// <summary>
	/// One reward entry read from XML attributes. showMax and quality stay at 1 when their
	/// attribute is absent, because the serializer leaves field initializers in place.
	/// </summary>
	public class Item: CibaTPCheckTarget {
		[XmlAttribute] public string type;
		[XmlAttribute] public int showMax = 1;
		[XmlAttribute] public float prob;
		[XmlAttribute] public int showMin;
		[XmlAttribute] public UnitRarity rarity;
		[XmlAttribute] public int quality = 1;
		[XmlAttribute] public int min;
		[XmlAttribute] public int max;
		[XmlAttribute] public float addition;
		#region TamperProofing
		/// <summary>
		/// Pushes eight of the fields to tpck, each with its own constant. A field not pushed here
		/// is outside the tamper check, so a newly checked field needs its own Push line.
		/// </summary>
		public override void OnPushCheckField() {
			tpck.Push(type, 241);
			tpck.Push(prob, 168);
			tpck.Push(showMax, 239);
			tpck.Push(showMin, 232);
			tpck.Push(min, 248);
			tpck.Push(max, 241);
			tpck.Push(addition, 216);
			tpck.Push(quality, 119);
		}
		#endregion
	}

	[XmlArrayItem("Item")] public Item[] MissionPass;
	[XmlArrayItem("Item")] public Item[] MissionDoubleReward;
	[XmlArrayItem("Item")] public Item[] Free;
	[XmlArrayItem("Item")] public Item[] Endless;
	[XmlArrayItem("Item")] public Item[] Pirate;
	[XmlArrayItem("Item")] public Item[] ShopPart;
	[XmlArrayItem("Item")] public Item[] ShopBlueprint;
	[XmlArrayItem("Item")] public Item[] ShopEpicPart;
	[XmlArrayItem("Item")] public Item[] ShopEpicBlueprint;

	public static ConfigChest _;

	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigChest>("Data/Config", "Chest");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigChest Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_ == null) { CibaLog.Error("ConfigChest Init fail(null)"); return false; }
		#region TamperProofing
		// Array.ForEach throws on a null array, so with tamper-proofing on, all nine lists must be
		// present in the XML. This block runs after the try, so such an exception leaves Init
		// instead of making it return false.
		if (CibaTPProtector.tamperProofing) {
			Array.ForEach(_.MissionPass, i => i.TP_Set());
			Array.ForEach(_.MissionDoubleReward, i => i.TP_Set());
			Array.ForEach(_.Free, i => i.TP_Set());
			Array.ForEach(_.Endless, i => i.TP_Set());
			Array.ForEach(_.Pirate, i => i.TP_Set());
			Array.ForEach(_.ShopPart, i => i.TP_Set());
			Array.ForEach(_.ShopBlueprint, i => i.TP_Set());
			Array.ForEach(_.ShopEpicPart, i => i.TP_Set());
			Array.ForEach(_.ShopEpicBlueprint, i => i.TP_Set());
		}
		#endregion
		return true;
	}
	#region TamperProofing
	public static void TP_Check() {
		if (!CibaTPProtector.tamperProofing) return;
		Array.ForEach(_.MissionPass, i => i.TP_Check());
		Array.ForEach(_.MissionDoubleReward, i => i.TP_Check());
		Array.ForEach(_.Free, i => i.TP_Check());
		Array.ForEach(_.Endless, i => i.TP_Check());
		Array.ForEach(_.Pirate, i => i.TP_Check());
		Array.ForEach(_.ShopPart, i => i.TP_Check());
		Array.ForEach(_.ShopBlueprint, i => i.TP_Check());
		Array.ForEach(_.ShopEpicPart, i => i.TP_Check());
		Array.ForEach(_.ShopEpicBlueprint, i => i.TP_Check());
	}
	/// <summary>
	/// Matches config against the lists by reference. Only an array taken from `_` selects a list,
	/// and a copy or any other array checks nothing.
	/// </summary>
	public static void TP_Check(Item[] config) {
		if (!CibaTPProtector.tamperProofing) return;
		if (config == _.MissionPass) Array.ForEach(_.MissionPass, i => i.TP_Check());
		if (config == _.MissionDoubleReward) Array.ForEach(_.MissionDoubleReward, i => i.TP_Check());
		if (config == _.Free) Array.ForEach(_.Free, i => i.TP_Check());
		if (config == _.Endless) Array.ForEach(_.Endless, i => i.TP_Check());
		if (config == _.Pirate) Array.ForEach(_.Pirate, i => i.TP_Check());
		if (config == _.ShopPart) Array.ForEach(_.ShopPart, i => i.TP_Check());
		if (config == _.ShopBlueprint) Array.ForEach(_.ShopBlueprint, i => i.TP_Check());
		if (config == _.ShopEpicPart) Array.ForEach(_.ShopEpicPart, i => i.TP_Check());
		if (config == _.ShopEpicBlueprint) Array.ForEach(_.ShopEpicBlueprint, i => i.TP_Check());
	}
	#endregion
}
