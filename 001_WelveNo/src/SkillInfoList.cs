/*
 * Holds the SkillInfo entries of one part and fills them from several sources: fixed and
 * quality-gated Skill elements in XML, the part's skill affixes, and show-only entries added by
 * name. Entries are matched by name throughout. Once the entries are loaded, LoadChar hands each
 * one to the part's character list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class SkillInfoList {

	public List<SkillInfo> skillInfos = new List<SkillInfo>();

	public SkillInfo this[int index] {
		get { return skillInfos[index]; }
	}

	public int Count {
		get { return skillInfos.Count; }
	}

	public bool Contain(string name) {
		return skillInfos.FindIndex(s=>s.name == name) >= 0;
	}

	public bool ContainSkillHasCooldown() {
		for (int i = 0; i < skillInfos.Count; i++) {
			if (skillInfos[i].infoSkill.generic.cooldown > 0) return true;
		}
		return false;
	}

	public bool ContainSkillCanLevelUp() {
		for (int i = 0; i < skillInfos.Count; i++) {
			if (skillInfos[i].infoSkill.canLevelUp) return true;
		}
		return false;
	}

	public bool ContainSkillCanAttrGain() {
		for (int i = 0; i < skillInfos.Count; i++) {
			if (skillInfos[i].infoSkill.canAttrGain) return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true only when no entry has this name; the quality argument plays no part.
	/// </summary>
	public bool CanAdd(string name, int quality) {
		SkillInfo f = skillInfos.Find(s=>s.name == name);
		if (f == null) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Entries whose skill data is not found by name are dropped, so every entry added through this
	/// method has a non-null infoSkill.
	/// </summary>
	public void Add(string name, int quality, int levelAdd, int starAdd, string remark, IPartProperty part) {
		var skillInfo = new SkillInfo(name, part, quality, levelAdd, starAdd, remark);
		if (skillInfo.infoSkill != null) {
			skillInfos.Add(skillInfo);
		}
	}

	/// <summary>
	/// Adds a zero-bonus entry only if the name is absent. DeleteForShow removes every entry of
	/// that name.
	/// </summary>
	public void AddForShow(string name, Part part) {
		if (skillInfos.FindIndex(x => x.name == name) == -1) {
			var skillInfo = new SkillInfo(name, part, 0, 0);
			skillInfos.Add(skillInfo);
		}
	}

	public void DeleteForShow(string name) {
		skillInfos.RemoveAll(x => x.name == name);
	}
			
	public void Clear() {
		skillInfos.Clear();
	}

	public void LoadXml_Old(XmlElement skillsNode, Part part) {
		foreach (XmlElement n in skillsNode.ChildNodes) {
			var node = new SkillInfo(n.Name, part, CibaXmlUtils.ReadAttrInt(n, "levelAdd", 0), CibaXmlUtils.ReadAttrInt(n, "starAdd", 0));
			skillInfos.Add(node);
		}
	}

	/// <summary>
	/// Non-element nodes and elements not named Skill are skipped. Each Skill element is added with
	/// remark "Fix".
	/// </summary>
	public void LoadXml_Fix(XmlElement skillsNode, Part part) {
		if (skillsNode == null) return;
		foreach (XmlNode node in skillsNode.ChildNodes) {
			if (node.NodeType != XmlNodeType.Element) {
				continue;
			}
			var elem = (XmlElement)node;
			if (elem.Name == "Skill") {
				Add(CibaXmlUtils.ReadAttrStr(elem, "name", string.Empty),
					 CibaXmlUtils.ReadAttrInt(elem, "levelAdd", 0),
					 CibaXmlUtils.ReadAttrInt(elem, "starAdd", 0),
					 -1, "Fix", part);
			}
		}		
	}

	public void LoadXml_Quality(XmlElement skillsNode, DataPart dataPart, Part part) {
		if (skillsNode == null) return;
		foreach (XmlNode child in skillsNode.ChildNodes) {
			var node = child as XmlElement;
			if (node == null) continue;
			int skillQuality;
			// dataPart.QualityTest decides, from the part name and the element's quality
			// attribute, whether the skill applies, and outputs the quality stored with it.
			// Accepted entries get remark "Quality".
			if (node.Name == "Skill" && dataPart.QualityTest(dataPart.name, CibaXmlUtils.ReadAttrStr(node, "quality", "0"),out skillQuality)) {
				Add(CibaXmlUtils.ReadAttrStr(node, "name", string.Empty),
					CibaXmlUtils.ReadAttrInt(node, "levelAdd", 0),
					CibaXmlUtils.ReadAttrInt(node, "starAdd", 0),
					skillQuality, "Quality", part);
			}
		}		
	}

	/// <summary>
	/// Missing or inactive affixes are logged and skipped. Only skill-type affixes add an entry,
	/// with remark "Affix.&lt;id&gt;" that SkillInfo.AffixText parses back.
	/// </summary>
	public void Load_Affix(DataPart dataPart, Part part) {
		for (int i = 0; i < dataPart.affixIds.Count; i++) {
			var affixInfo = InfoAffix.Get(dataPart.affixIds[i]);
			if (affixInfo == null || !affixInfo.active) {
				CibaLog.Debug("Load_Affix: affix not found or unactive : " + dataPart.id + ":" + dataPart.affixIds[i], null);
				continue;
			}
			if (affixInfo.type == InfoAffix.Type.Skill) {
				Add(affixInfo.skillName, affixInfo.skillLevelAdd, 0, dataPart.quality, "Affix." + affixInfo.id, part);
			}
		}
	}

	/// <summary>
	/// Only entries present at call time are passed to the character list, so this runs after the
	/// loads.
	/// </summary>
	public void LoadChar(Part part) {
		for (int i = 0; i < skillInfos.Count; i++) {
			part.charList.GetCharSkillGain(skillInfos[i]);
		}
	}
}
