/*
 * Describes one skill granted to a part and turns it into display text. A SkillInfo pairs the
 * skill's static data, looked up by name at construction, with the owning part's level and star
 * plus flat and character-derived bonuses. level, star and genericLevel are recomputed from these
 * on every read. ToInfoText builds the full tooltip: it loads computed attributes into a
 * SkillAttr, fills a placeholder dictionary for the localized description, then appends duration,
 * cooldown and a breakdown of each bonus source. ToNameText, ToCDText and AffixText supply header
 * lines and can also be called alone.
 */
using UnityEngine;

public class SkillInfo {

	public string        name;
	public IPartProperty partLevel;
	public int           levelAdd;
	/// <summary>
	/// The character-derived fields (levelCharAdd, starCharAdd, cdReducePercentChar,
	/// attrAddPercentChar) are not set by the constructor, so they stay zero until assigned. The
	/// level, star, cooldown and tooltip code read them on every call.
	/// </summary>
	public int           levelCharAdd;
	public int           starAdd;
	public int           starCharAdd;
	public float         cdReducePercentChar;
	public float         attrAddPercentChar;
	/// <summary>
	/// quality defaults to -1. ToNameText colors the name only above 4, and AffixText uses the
	/// normal color at 1 or below, so the default gets no quality color.
	/// </summary>
	public int           quality;
	/// <summary>
	/// remark tags where the entry came from. AffixText recognizes values starting with "Affix"
	/// (laid out as "Affix.&lt;id&gt;") and the exact value "Quality", and returns an empty string
	/// for anything else.
	/// </summary>
	public string        remark;
	public InfoSkill     infoSkill;

	public SkillInfo(string name, IPartProperty part, int levelAdd, int starAdd = 0, int quality = -1, string remark = "") {
		this.name      = name;
		this.partLevel = part;
		this.levelAdd  = levelAdd;
		this.starAdd   = starAdd;
		this.quality   = quality;
		this.remark    = remark;

		// Most members here dereference infoSkill without a null check. SkillInfoList.Add drops
		// entries whose lookup returned null.
		infoSkill = InfoSkill.Get(name);
	}

	/// <summary>
	/// Part star plus the flat starAdd plus the character bonus; e.g. part star 2, starAdd 1,
	/// starCharAdd 0 gives 3.
	/// </summary>
	public int star {
		get {
			return partLevel.star + starAdd + starCharAdd;
		}
	}

	/// <summary>
	/// Same sum for level: part level 3, levelAdd 1, levelCharAdd 2 gives 5.
	/// </summary>
	public int level {
		get {
			return partLevel.level + levelAdd + levelCharAdd;
		}
	}

	/// <summary>
	/// Folds level and star into one float through ConfigPartGrowth. SkillList.Add compares this
	/// value to decide which of two same-named skills to keep.
	/// </summary>
	public float genericLevel {
		get {
			return ConfigPartGrowth.GetGenericLevel(this.level, this.star);
		}
	}

	/// <summary>
	/// Applies the percent reduction, then clamps to the skill's minimum. Base 10 with 20 gives 10
	/// × 0.8 = 8, but with minCooldown 9 the result is 9. A negative percent lengthens the
	/// cooldown.
	/// </summary>
	public static float GetCooldown(InfoSkill infoSkill, float cdReducePercentChar) {
		float cd = infoSkill.generic.cooldown;

		cd *= (1.0f - cdReducePercentChar * 0.01f);

		if (cd < infoSkill.generic.minCooldown) {
			cd = infoSkill.generic.minCooldown;
		}
		return cd;
	}

	/// <summary>
	/// The owning unit is the part's unit field, else a Unit component on the part's object. With
	/// no part or no unit found, the text is built as for an assembly unit (true).
	/// </summary>
	public string ToSAGainText() {
		Unit  unit = null;
		if (partLevel.part != null) {
			if (partLevel.part.unit != null) {
				unit = partLevel.part.unit;
			} else {
				unit = partLevel.part.GetComponent<Unit>();
			}
		}

		if (unit == null) return infoSkill.GetSAGainText(true);

		return infoSkill.GetSAGainText(unit.isAssemblyUnit);
	}

	public string ToInfoText(bool showName = true, bool showRemark = false, bool showCate = false, bool showLevel = true) {
		SkillAttr    sa  = new SkillAttr();
		Unit         unit = null;
		if (partLevel.part != null) {
			if (partLevel.part.unit != null) {
				unit = partLevel.part.unit;
			} else {
				unit = partLevel.part.GetComponent<Unit>();
			}
		}
		// SkillAttr is loaded with this entry's level, star, character percent and unit, so its
		// values and its per-source bonuses (GetChar, GetPowerLeft, GetSA, GetSP) reflect this
		// part's state.
		sa.Load(infoSkill, level, star, attrAddPercentChar, infoSkill.generic.duration, unit);

		// dict gives a format type such as "Int" or "Percent" per attribute key of the localized
		// description. dict2 collects the formatted values that fill the description.
		var dict = CibaLocalization.GetFormatGainedAttrFmt(CibaLocalization.Core, "SkillDesc", name);
		string cooldownStr = string.Empty; 
		var  dict2               = new System.Collections.Generic.Dictionary<string, string>();

		float cooldown       = infoSkill.generic.cooldown;
		float cooldownWidthChar = GetCooldown(infoSkill, cdReducePercentChar);
		// cooldownCharEfe is the amount the character reduction removed; with base 10 and reduced
		// 8, FloatSub receives 8 and 2.
		float cooldownCharEfe   = cooldown - cooldownWidthChar;

		cooldownStr       = AttributeValueFmt.FloatSub(cooldownWidthChar, cooldownCharEfe);
		dict2.Add("cooldown", cooldownStr);

		dict2.Add("duration", AttributeValueFmt.Float(sa.Get("duration", 0.0f)));

		if (infoSkill.info.ContainsKey("auraRaduis") || infoSkill.info.ContainsKey("auraAreaType") || infoSkill.info.ContainsKey("includeSelf")) {
			string auraRadius, auraAreaType, includeSelfStr;
			auraRadius = string.Empty;
			auraAreaType = string.Empty;
			includeSelfStr = "false";
			infoSkill.info.TryGetValue("auraRaduis", out auraRadius);
			infoSkill.info.TryGetValue("auraAreaType", out auraAreaType);
			infoSkill.info.TryGetValue("includeSelf", out includeSelfStr);

			string aakey = string.Empty;
			// The localization key is the area type plus an _IncludeSelf or _NoIncludeSelf suffix,
			// and the description is formatted with the radius as its argument.
			if (CibaStrReader.ReadBool(includeSelfStr, false)) {
				aakey = auraAreaType + "_IncludeSelf";
			} else {
				aakey = auraAreaType + "_NoIncludeSelf";
			}
			var aaDesc  = CibaLocalization.GetEmptyIfNull(CibaLocalization.Common, "AuraAreaDesc", aakey);
			if (aaDesc != null) {
				dict2.Add("auraAreaDesc", string.Format(aaDesc, auraRadius));
			} else {
				dict2.Add("auraAreaDesc", string.Empty);
			}
		}

		// Simple units also expose their weapon's AoE radius and defence penetration and the
		// unit's dodge, each only when positive, under s_-prefixed keys.
		if (this.partLevel.part != null && this.partLevel.part.partType == PartType.SimpleUnit) {
			Weapon weapon = this.partLevel.part.GetComponent<Weapon>();
			if (weapon && weapon.attackInfo.aoeRadius > 0f) {
				dict2.Add("s_aoeRadius", weapon.attackInfo.aoeRadius.ToString());
			}
			if (weapon && weapon.attackInfo.defencePenetration > 0f) {
				dict2.Add("s_defencePenetration", weapon.attackInfo.defencePenetration.ToString() + "%");
			}
			if (unit != null && unit.dodge > 0f) {
				string strdodge = AttributeValueFmt.Percent(unit.mainInfo.dodge.total, unit.mainInfo.dodge.char_);
				dict2.Add("s_dodgeProb", strdodge);
			}
		}

		int dps, dph, testcrit;
		// DPS and damage per hit are computed only when the description refers to them. "attack"
		// then gets an Int format if it has none, so the loop below prints the attack value too.
		// The ContainsKey guard matters because Dictionary.Add throws on an existing key.
		if (dict.ContainsKey("dps") || dict.ContainsKey("dph")) {
			 WeaponInfo.CalDPS(SkillAttackInfoLoader.GetAttackMode(infoSkill), SkillAttackInfoLoader.GetDamageMode(infoSkill), (int)sa.Get("attack", 0.0f), (int)sa.Get("attackCount", 1.0f), 
				1.0f, 1.0f, 0.0f, sa.Get("dsc", 0.5f), 0.0f, 0.0f, out dph, out testcrit, out dps);
			dict2.Add("dps", dps.ToString());
			dict2.Add("dph", dph.ToString());
			if (!dict.ContainsKey("attack")) dict.Add("attack", "Int");
		}
		// tilde gathers one breakdown line per positive bonus source: the source label, its
		// percent in brackets and the highlighted amount added.
		string tilde = string.Empty;

		foreach (var item in sa.attr) {
			string ftype = string.Empty;

			// Only attributes the description formats get a value. Keys already in dict2
			// (duration, dps, dph and the others set above) are skipped, which also keeps Add from
			// throwing on a duplicate.
			if (dict.TryGetValue(item.Key, out ftype) && !dict2.ContainsKey(item.Key)) {
				float chaAdd = sa.GetChar(item.Key);
				float leftAdd = sa.GetPowerLeft(item.Key);
				float samAdd = sa.GetSA(item.Key);
				float spAdd = sa.GetSP(item.Key);
				// The attribute is shown as its value together with the sum of the four bonus
				// sources.
				float totalAdd = chaAdd + leftAdd + samAdd + spAdd;
				if (ftype == "Int") {
					dict2.Add(item.Key, AttributeValueFmt.Int(item.Value, totalAdd));
					// The Int branch tests truncated bonuses, so a bonus below 1 adds no breakdown
					// line. The Percent and float branches test AttributeValueFmt.F instead.
					if ((int)chaAdd > 0) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "Char");  
						tilde += "[+" + AttributeValueFmt.Percent(attrAddPercentChar) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Int(chaAdd)) + "\n";
					}
					// The power-left line needs an assembly unit with leftPower above zero. The
					// shown percent is leftPower times the configured rate; e.g. 0.5 × 20 shows
					// 10.
					if ((int)leftAdd > 0 && unit != null && unit.isAssemblyUnit) {
						var assUnit = unit as AssembleUnit;
						float percentLeft = assUnit.leftPower;
						if (percentLeft > 0) {
							float percentCalc = percentLeft * ConfigPartGrowth._.SkillAttrAddPercentByPowerLeft;
							tilde += CibaLocalization.Get("SkillAttrAddType", "PowerLeft");
							tilde += "[+" + AttributeValueFmt.Percent(percentCalc) + "] ";
							tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Int(leftAdd)) + "\n";
						}
					}
					if ((int)samAdd > 0) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "SummaryAttr");
						tilde += "[+" + infoSkill.GetSAList(unit, item.Key) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Int(samAdd)) + "\n";
					}
					// Stat-point bonuses are listed only when the unit has a statPoint object,
					// with the percent taken from its skill-attribute gain.
					if ((int)spAdd > 0 && unit != null && unit.statPoint != null) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "StatPoint");
						tilde += "[+" + AttributeValueFmt.Percent(unit.statPoint.GetGainPercent(StatGainType.SkillAttr)) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Int(spAdd)) + "\n";
					}
				} else if (ftype == "Percent") {
					dict2.Add(item.Key, AttributeValueFmt.Percent(item.Value, totalAdd));
					if (AttributeValueFmt.F(chaAdd) > 0) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "Char");  
						tilde += "[+" + AttributeValueFmt.Percent(attrAddPercentChar) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Percent(chaAdd)) + "\n";
					}
					if (AttributeValueFmt.F(leftAdd) > 0 && unit != null && unit.isAssemblyUnit) {
						var assUnit = unit as AssembleUnit;
						float percentLeft = assUnit.leftPower;
						if (percentLeft > 0) {
							float percentCalc = percentLeft * ConfigPartGrowth._.SkillAttrAddPercentByPowerLeft;
							tilde += CibaLocalization.Get("SkillAttrAddType", "PowerLeft");
							tilde += "[+" + AttributeValueFmt.Percent(percentCalc) + "] ";
							tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Percent(leftAdd)) + "\n";
						}
					}
					if (AttributeValueFmt.F(samAdd) > 0) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "SummaryAttr");
						tilde += "[+" + infoSkill.GetSAList(unit, item.Key) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Percent(samAdd)) + "\n";
					}
					if (AttributeValueFmt.F(spAdd) > 0 && unit != null && unit.statPoint != null) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "StatPoint");
						tilde += "[+" + AttributeValueFmt.Percent(unit.statPoint.GetGainPercent(StatGainType.SkillAttr)) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Percent(spAdd)) + "\n";
					}
				} else {
					dict2.Add(item.Key, AttributeValueFmt.Float(item.Value, totalAdd));
					if (AttributeValueFmt.F(chaAdd) > 0) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "Char");  
						tilde += "[+" + AttributeValueFmt.Percent(attrAddPercentChar) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Float(chaAdd)) + "\n";
					}
					if (AttributeValueFmt.F(leftAdd) > 0 && unit != null && unit.isAssemblyUnit) {
						var assUnit = unit as AssembleUnit;
						float percentLeft = assUnit.leftPower;
						if (percentLeft > 0) {
							float percentCalc = percentLeft * ConfigPartGrowth._.SkillAttrAddPercentByPowerLeft;
							tilde += CibaLocalization.Get("SkillAttrAddType", "PowerLeft");
							tilde += "[+" + AttributeValueFmt.Percent(percentCalc) + "] ";
							tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Float(leftAdd)) + "\n";
						}
					}
					if (AttributeValueFmt.F(samAdd) > 0) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "SummaryAttr");
						tilde += "[+" + infoSkill.GetSAList(unit, item.Key) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Float(samAdd)) + "\n";
					}
					if (AttributeValueFmt.F(spAdd) > 0 && unit != null && unit.statPoint != null) {
						tilde += CibaLocalization.Get("SkillAttrAddType", "StatPoint");
						tilde += "[+" + AttributeValueFmt.Percent(unit.statPoint.GetGainPercent(StatGainType.SkillAttr)) + "] ";
						tilde += AttributeValueFmt.Highlight(CibaLocalization.GetCore("SkillAttr", item.Key) + "+" + AttributeValueFmt.Float(spAdd)) + "\n";
					}
				}
			}
		}
		

		// Text order is: the affix line if requested and non-empty, the name line, the formatted
		// description, then duration, cooldown and the bonus breakdown.
		string text = string.Empty;

		if (showRemark) {
			string affix = AffixText();
			if (!string.IsNullOrEmpty(affix)) {
				text += affix + "\n";
			}
		}
		if (showName) {
			text += ToNameText(true, showCate, showLevel) + "\n";
		}
		text += CibaLocalization.FormatGainedAttr(CibaLocalization.Core, "SkillDesc", name, dict2);
		// Duration is appended only for a positive base duration, and cooldown only for a positive
		// base cooldown, although both values were always put into dict2.
		if (infoSkill.generic.duration > 0 && dict2.ContainsKey("duration")) {
			text += "\n" + CibaLocalization.GetCore("Attribute", "Duration") + " " + CibaLocalization.FormatType("Default", "Second", dict2["duration"]);
		}
		if (cooldown > 0) {
			text += "\n" + ToCDText(true, cooldownStr);
		}
	
		// Trimming drops the newline after the last breakdown line, so the text does not end with
		// an empty line.
		tilde = tilde.Trim('\n');
		if (tilde != string.Empty) {
			text += "\n" + tilde;
		}
		return text;
	}


	/// <summary>
	/// An empty cooldownStr means it is recomputed exactly as ToInfoText does. ToInfoText passes
	/// the string it already built.
	/// </summary>
	public string ToCDText(bool showLabel, string cooldownStr = "") {
		if (cooldownStr == string.Empty) {
			float cooldown       = infoSkill.generic.cooldown;
			float cooldownWidthChar = GetCooldown(infoSkill, cdReducePercentChar);
			float cooldownCharEfe   = cooldown - cooldownWidthChar;

			cooldownStr       = AttributeValueFmt.FloatSub(cooldownWidthChar, cooldownCharEfe);
		}
		if (showLabel) {
            return CibaLocalization.GetCore("Attribute", "Cooldown") + " " + CibaLocalization.FormatType("Default", "Second", cooldownStr);
        } else {
            return CibaLocalization.FormatType("Default", "Second", cooldownStr);
        }
	}

	/// <summary>
	/// The level suffix appears only for skills that can level up. A positive levelAdd adds "+N "
	/// before the level label, and the level is formatted with levelCharAdd as its bonus part.
	/// </summary>
	public string ToNameText(bool highlight = false, bool showCate = false, bool showLevel = true) {
		string text = CibaLocalization.GetCore("Skill", name); 
		if (showCate && infoSkill.generic.category != SkillCategory.Null) {
			text += " [" + CibaLocalization.Get("SkillCategory", infoSkill.generic.category.ToString()) + "]";
		}
		if (infoSkill.canLevelUp) {
			if (showLevel) {
				text += (levelAdd > 0 ? "+" + levelAdd + " " : " ");
				text += CibaLocalization.Get("Level") + AttributeValueFmt.Int(level, levelCharAdd);
			}
		}

		// Qualities above 4 wrap the name in that quality's color, and the highlight flag is then
		// ignored.
		if (quality > 4) {
			text = "<color=#" + CibaColor.ColorToHexStr(Common.qualityColors[quality]) + ">" + text + " </color>";
		} else if (highlight) {
			text = AttributeValueFmt.Highlight2(text);
		}

		return text;
	}

	public string AffixText() {
		Color qualityColor;
		// The normal character color is used at quality 1 or below; otherwise the color comes from
		// the quality table.
		if (quality <= 1) {
			qualityColor = Common.normalCharColor;
		} else {
			qualityColor = Common.qualityColors[quality];
		}

		// The affix id is the part after the first dot, as in the "Affix.<id>" remark written by
		// SkillInfoList.Load_Affix. A missing or inactive affix leaves the inner text empty, but
		// the size and color tags are still returned.
		if (remark.StartsWith("Affix")) {
			string affixText = string.Empty;
			var arrRemark = remark.Split('.');
			string affixID = arrRemark[1];
			var affixInfoCur = InfoAffix.Get(affixID);
			if (affixInfoCur != null && affixInfoCur.active) {
				if (affixInfoCur.cate == InfoAffix.Category.Pre) {
					affixText = CibaLocalization.Format("CharRemark", "AffixPre", CibaLocalization.GetCore("Affix", affixInfoCur.name));
				} else if (affixInfoCur.cate == InfoAffix.Category.Post) {
					affixText = CibaLocalization.Format("CharRemark", "AffixPost", CibaLocalization.GetCore("Affix", affixInfoCur.name));
				}
				if (infoSkill.canLevelUp) {
					affixText += " " + CibaLocalization.Get("AffixLevel", "i" + affixInfoCur.skillLevelAdd);
				}
			}
			return "<size=24><color=#" + CibaColor.ColorToHexStr(qualityColor) + ">" + affixText + "</color></size>";
		} else if (remark == "Quality") {
			string text = CibaLocalization.Get("CharRemark", remark);
			return "<size=24><color=#" + CibaColor.ColorToHexStr(qualityColor) + ">" + text + "</color></size>";
		}

		return string.Empty;
	}
}
