/*
 * Holds unit score factors loaded from the GenericUnit XML into the static `_`. Init logs and
 * returns false when loading throws or yields null, and the fields are only usable after it
 * returns true.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("GenericUnit")]
public class ConfigGenericUnit {
	public CibaXmlField<float> ScoreUnitBase;
	public CibaXmlField<float> ScoreComputerBossBase;
	public CibaXmlField<float> ScoreComputerEliteBase;
	public CibaXmlField<float> ScoreLevelAddRate;
	public CibaXmlField<float> ScoreDriverAddPercent;
	public CibaXmlField<float> ScoreDriverLevelAddPercent;

	public static ConfigGenericUnit _;

	public static bool Init() {
		try {
			_ = CibaResourceManager.instance.LoadXmlData<ConfigGenericUnit>("Data/Config", "GenericUnit");
		}
		catch (Exception e) {
			CibaLog.Error("ConfigGenericUnit Init fail: " + e.Message, e.StackTrace); return false;
		}
		if (_ == null) { CibaLog.Error("ConfigGenericUnit Init fail(null)"); return false; }
		return true;
	}
}
