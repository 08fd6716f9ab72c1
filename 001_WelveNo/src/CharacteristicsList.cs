/*
 * Collects the characteristic entries that act on one provider. It holds entries the provider
 * loads itself, from fixed and quality XML nodes and from affix data, plus entries copied in
 * through ApplyFromOther. Loaders run CharAppliable.ApplyCheck on self-scoped types and log and
 * skip any the part cannot take. The GetChar* queries scan the whole list and sum valueFloat or
 * valueInt for matching types, returning 0 when nothing matches. ToInfoText walks the list in
 * order to build display blocks, so insertion order shapes the text.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Add, Find Entries
/// </summary>
public class CharacteristicsList {
	/// <summary>
	/// Owner of the list. Entries whose provider is this same reference are its own, and all others
	/// count as applied from elsewhere in ClearOthers and ToInfoText.
	/// </summary>
	public ICharProvider provider;
	public List<Characteristic> 	charList = new List<Characteristic>();
	public CharacteristicsList(ICharProvider p,bool enable = true) {
		provider = p;
	}

	public Characteristic this[Int32 index] {
		get { return charList[index];}
	}
	public Int32 Count {
		get {return charList.Count;}
	}

	public void Clear() {
		charList.Clear();
	}

	public void ClearOthers() {
		//从后向前删除
		for(int i = charList.Count - 1; i >= 0; i--) {
			// On interface-typed values, != compares references, so only entries holding this
			// exact provider object survive.
			if(charList[i].provider != provider)
				charList.RemoveAt(i);
		}
	}

	public void ApplyFromOther(Characteristic applyChar) {
		charList.Add(new Characteristic(applyChar));
	}

	public void Add(Characteristic c) {
		charList.Add(c);
	}
	/// <summary>
	/// A null node loads nothing. Child elements with another name, or with a missing or unknown
	/// "name" attribute (read as CharType.None), are skipped. Scope defaults to Self.
	/// </summary>
	public void LoadXml_Fix(XmlElement fixCharNode, Part part) {
		if(fixCharNode == null) return;

		foreach(XmlElement node in fixCharNode.ChildNodes) {
			if(node.Name != "Characteristic") continue;

			CharType type = node.ReadAttrEnum<CharType>("name", CharType.None);
			if(type == CharType.None) continue;
			const string remark = "Fix";

			CharScope scope = node.ReadAttrEnum<CharScope>("scope", CharScope.Self);
			float base_ = node.ReadAttrFloat("base");
			float levelUp = node.ReadAttrFloat("levelUp");
			// Only Self-scoped entries are checked against the part. Entries with other scopes are
			// added without this check.
			if(scope == CharScope.Self && !CharAppliable.ApplyCheck(part, type)) {
				Debug.LogError("part[" + part.name + "] cannot apply char[" + type + "]");
				continue;
			}
			charList.Add(new Characteristic(provider, type, base_, levelUp, scope, remark));
		}
	}

	public void LoadXml_Quality(XmlElement charNode, DataPart dataPart, Part part) {
		if(charNode == null)
			return;

		foreach(XmlElement node in charNode.ChildNodes) {
			if (node.Name != "Characteristic")
				continue;

			Int32 quality;
			// The quality attribute defaults to "0+". Entries that QualityTest rejects are
			// skipped, and the quality it outputs is stored on the entry for display.
			bool valid = dataPart.QualityTest(dataPart.name,node.ReadAttrStr("quality","0+"),out quality);
			if(!valid) continue;

			CharType type = node.ReadAttrEnum<CharType>("name",CharType.None);
			if (type == CharType.None)
				continue;

			const string remark = "Quality";

			CharScope scope = node.ReadAttrEnum<CharScope>("scope",CharScope.Self);
			float base_ = node.ReadAttrFloat("base");
			float levelUp = node.ReadAttrFloat("levelUp");
			if(scope == CharScope.Self && !CharAppliable.ApplyCheck(part, type)) {
				Debug.LogError("part[" + part.name + "] cannot apply char[" + type + "]");
				continue;
			}
			bool repeated = false;
			if(!repeated) {
				Characteristic c = new Characteristic(provider, type, base_, levelUp,scope, remark, quality);
				charList.Add(c);
			}
		}
	}

	/// <summary>
	/// Each active affix of type Value adds up to two entries with levelUp 0 and remark "Affix."
	/// plus its id. Missing or inactive ids are logged at debug level, and other affix types are
	/// skipped.
	/// </summary>
	public void Load_Affix(DataPart dataPart, Part part) {
		for(int i = 0; i < dataPart.affixIds.Count; i++) {
			InfoAffix info = InfoAffix.Get(dataPart.affixIds[i]);
			if(info == null || !info.active) {
				CibaLog.Debug("Load_Affix: affix not found or unactive: " + dataPart.id + ":" + dataPart.affixIds[i]);
			} else {
				if(info.type != InfoAffix.Type.Value)
					continue;
				if(info.scope1 == CharScope.Self && !CharAppliable.ApplyCheck(part, info.charType1)) {
					Debug.LogError("part[" + part.name + "." + dataPart.id + "] cannot apply char[" + info.charType1 + "][" + info.name + "]");
				} else {
					Characteristic ch = new Characteristic(provider, info.charType1, info.baseValue1, 0, info.scope1,
								"Affix." + info.id, info.quality);
					// The second entry is tried only after the first passes its check, and only
					// when charType2 is not None. The continue skips straight to the next affix.
					charList.Add(ch);

					if(info.charType2 == CharType.None)
						continue;
					if(info.scope2 == CharScope.Self && !CharAppliable.ApplyCheck(part, info.charType2)) {
						Debug.LogError("part[" + part.name + "] cannot apply char[" + info.charType2 + "]");
					} else {
						ch = new Characteristic(provider, info.charType2, info.baseValue2, 0, info.scope2,
									"Affix." + info.id, info.quality);
						charList.Add(ch);
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts a new block each time the remark changes between consecutive own entries. For
	/// example, remarks Fix, Fix, Quality, Fix give three blocks, two of them keyed "Fix".
	/// Consecutive foreign entries share one "Other" block with quality 0.
	/// </summary>
	public void ToInfoText(PartInfoCollector infoText) {
		string lastRemark = string.Empty;
		CharInfoBlock infoBlock = null;
		foreach(Characteristic ch in charList) {
			Int32 quality = ch.quality;
			if(provider == ch.provider) {
				string currRemark = ch.remark;
				if(lastRemark != currRemark) {
					infoBlock = new CharInfoBlock();
					// Every block, including "Other", takes the owning provider's quality rather
					// than the source provider's.
					infoBlock.providerQuality = provider.GetQuality();
					infoBlock.quality = quality;
					infoBlock.key = currRemark;
					infoText.AddChar(infoBlock);
				}
				lastRemark = currRemark;
				infoBlock.chars.Add(ch);
			} else {
				const string otherRemark = "Other";
				if(lastRemark != otherRemark) {
					infoBlock = new CharInfoBlock();
					infoBlock.providerQuality = provider.GetQuality();
					infoBlock.quality = 0;
					infoBlock.key = otherRemark;
					infoText.AddChar(infoBlock);
				}
				lastRemark = otherRemark;
				infoBlock.chars.Add(ch);
			}
		}
	}


	/// <summary>
	/// True as soon as any entry has the type, whatever its value.
	/// </summary>
	public Boolean GetCharBool(CharType type) {
		foreach(Characteristic c in charList) {
			if(c.type == type)
				return true;
		}
		return false;
	}
	/// <summary>
	/// Each GetCharGain overload resets its outputs to 0 before summing, so callers need not
	/// initialize them.
	/// </summary>
	public void GetCharGain(CharType typeAdd, out Single add) {
		add = 0;
		foreach(Characteristic c in charList) {
			if(c.type == typeAdd)
				add += c.valueFloat;
		}
	}
	public void GetCharGain(CharType typeAdd, CharType typeAddPercent, out Single add, out Single per)
    {
		add = 0;
		per = 0;
		foreach (Characteristic c in charList) {
			// Each entry lands in at most one bucket. If typeAdd equals typeAddPercent, matches go
			// only to add.
			if (c.type == typeAdd)
				add += c.valueFloat;
			else if (c.type == typeAddPercent)
				per += c.valueFloat;
		}
    }
	public void GetCharGain(CharType typeAdd, CharType typeAddPercent, CharType typeAddMaxPercent, out Single add, out Single per, out Single max) {
		add = 0;
		per = 0;
		max = 0;
		foreach(Characteristic c in charList) {
			if(c.type == typeAdd)
				add += c.valueFloat;
			else if(c.type == typeAddPercent)
				per += c.valueFloat;
			else if(c.type == typeAddMaxPercent)
				max += c.valueFloat;
		}
	}

	/// <summary>
	/// The Int32 overloads sum valueInt for the additive type but still sum valueFloat for
	/// percentages.
	/// </summary>
	public void GetCharGain(CharType typeAdd, out Int32 add) {
		add = 0;
		foreach(Characteristic c in charList) {
			if(c.type == typeAdd)
				add += c.valueInt;
		}
	}
	public void GetCharGain(CharType typeAdd, CharType typeAddPercent, out Int32 add, out Single per) {
		add = 0;
		per = 0;
		foreach(Characteristic c in charList) {
			if(c.type == typeAdd)
				add += c.valueInt;
			else if(c.type == typeAddPercent)
				per += c.valueFloat;
		}
	}
	public void GetCharGain(CharType typeAdd, CharType typeAddPercent, CharType typeAddMaxPercent, out Int32 add, out Single per, out Single max) {
		add = 0;
		per = 0;
		max = 0;
		foreach(Characteristic c in charList) {
			if(c.type == typeAdd)
				add += c.valueInt;
			else if(c.type == typeAddPercent)
				per += c.valueFloat;
			else if(c.type == typeAddMaxPercent)
				max += c.valueFloat;
		}
	}

	public Single GetCharGain2Float(CharType type1, CharType type2) {
		Single sum = 0;
		foreach(Characteristic c in charList) {
			// An entry is counted once even when type1 and type2 are the same.
			if(c.type == type1 || c.type == type2) {
				sum += c.valueFloat;
			}
		}
		return sum;
	}

	public void GetCharSkillGain(SkillInfo info) {
		InfoSkill i = info.infoSkill;
		// Resets the four skill totals so repeated calls do not accumulate.
		info.levelCharAdd = 0;
		info.starCharAdd = 0;
		info.attrAddPercentChar = 0f;
		info.cdReducePercentChar = 0f;
		foreach(Characteristic c in charList) {
			// The general skill types apply to every skill. The category-specific types are
			// reached only when the entry is not one of these three and the skill's category
			// matches.
			if(c.type == CharType.SkillLevelAdd) {
				info.levelCharAdd += c.valueInt;
			} else if(c.type == CharType.SkillAttrAddPercent) {
				info.attrAddPercentChar += c.valueFloat;
			} else if(c.type == CharType.SkillCooldownReducePercent) {
				// Cooldown reductions count only for skills whose base cooldown is above 0.
				if(i.generic.cooldown > 0) {
					info.cdReducePercentChar += c.valueFloat;
				}
			} else if(i.generic.category == SkillCategory.Damage) {
				switch(c.type) {
				case CharType.SkillDamageLevelAdd: info.levelCharAdd += c.valueInt; break;
				case CharType.SkillDamageCooldownReducePercent:
					if(i.generic.cooldown > 0)
						info.cdReducePercentChar += c.valueFloat;
					break;
				case CharType.SkillDamageAttrAddPercent: info.attrAddPercentChar += c.valueFloat; break;
				}
			} else if(i.generic.category == SkillCategory.Support) {
				switch(c.type) {
				case CharType.SkillSupportLevelAdd: info.levelCharAdd += c.valueInt; break;
				case CharType.SkillSupportCooldownReducePercent:
					if(i.generic.cooldown > 0)
						info.cdReducePercentChar += c.valueFloat;
					break;
				case CharType.SkillSupportAttrAddPercent: info.attrAddPercentChar += c.valueFloat; break;
				}
			} else if(i.generic.category == SkillCategory.Modify) {
				switch(c.type) {
				case CharType.SkillModifyLevelAdd: info.levelCharAdd += c.valueInt; break;
				case CharType.SkillModifyCooldownReducePercent:
					if(i.generic.cooldown > 0)
						info.cdReducePercentChar += c.valueFloat;
					break;
				case CharType.SkillModifyAttrAddPercent: info.attrAddPercentChar += c.valueFloat; break;
				}
			}
			else if (i.generic.category == SkillCategory.AttackEffect)
			{
				// The AttackEffect category has no cooldown-reduction type.
				switch (c.type)
				{
				case CharType.SkillAttackEffectLevelAdd: info.levelCharAdd += c.valueInt; break;
				case CharType.SkillAttackEffectAttrAddPercent: info.attrAddPercentChar += c.valueFloat; break;
				}
			}
		}
		// Clamps only from above. For example, if the limit were 0.5, two 0.3 reductions would
		// total 0.6 and be cut to 0.5.
		if(info.cdReducePercentChar > ConfigCommon._.SkillCooldownPercentReduceMaxLimit)
			info.cdReducePercentChar = ConfigCommon._.SkillCooldownPercentReduceMaxLimit;
	}
	/// <summary>
	/// Adds valueInt into sp at index (type minus Sp_FireAdd) for types from Sp_FireAdd to
	/// Sp_GreenAdd inclusive. sp needs one slot per type in that range, and its existing values are
	/// added to, not reset.
	/// </summary>
	public void GetCharSPAdd(int[] sp)
    {
		foreach (Characteristic c in charList)
		{
			if (c.type >= CharType.Sp_FireAdd && c.type <= CharType.Sp_GreenAdd)
            {
				sp[c.type - CharType.Sp_FireAdd] += c.valueInt;
			}
		}
	}
}
