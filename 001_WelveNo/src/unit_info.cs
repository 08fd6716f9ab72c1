/*
 * Gathers unit stats from parts, describes resource, item and blueprint amounts, and drives sprite
 * animations. For stats, UnitSubInfo reads one part's base values from XML, and UnitMainInfo.Add
 * copies a main part's values or sums sub parts. UnitMainInfo.LoadChar adds char bonuses and Apply
 * writes the totals onto a Unit. AmountChange and AmountChangeList use copy-on-write: on a
 * template each change returns a fresh instance, while an instance changes itself. Balances, costs
 * and additions go through WorldData, and AmountGrowth(List) build amounts from a growth formula
 * at a given x and y. Anim advances frames only when its owner calls OnUpdate with a renderer, and
 * AnimPlayer keeps one named animation playing at a time.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

/// <summary>
/// Whole-unit stat totals. The expected order is Clear, then Add for the main part and each sub
/// part, then LoadChar, then Apply.
/// </summary>
public class UnitMainInfo
{
	public DefenceType defenceType;
	public PartAttributeInt hp = new PartAttributeInt("hp", "Hp");
	public PartAttributeInt hpRps = new PartAttributeInt("hpRps", "HpRps");
	public PartAttributeInt defence = new PartAttributeInt("defence", "Defence");
	public PartAttributeInt powerSupply = new PartAttributeInt("powerSupply", "PowerSupply");
	/// <summary>
	/// Unlike UnitSubInfo.dodge, this attribute is built with AttackCalc.dodgeMaxLimit as an extra
	/// argument.
	/// </summary>
	public PartAttributePercent dodge = new PartAttributePercent("dodge", "Dodge", AttackCalc.dodgeMaxLimit);
	public ResistanceListInfo resistanceListInfo = new ResistanceListInfo();
	/// <summary>
	/// This value is also the fallback in the one-argument LoadInfo, so a later load keeps the
	/// earlier size when the attribute is absent.
	/// </summary>
	public UnitSize unitSize = UnitSize.Large;
	public UnitType unitType = UnitType.Ship;
	public UnitClass unitClass;

	public UnitMainInfo(){}
	
	/// <summary>
	/// Only the five attributes are reset. defenceType, unitSize, unitType, unitClass and
	/// resistanceListInfo keep their values.
	/// </summary>
	public void Clear()
	{
		hp.Clear();
		hpRps.Clear();
		powerSupply.Clear();
		defence.Clear();
		dodge.Clear();
	}
	
	public void LoadInfo(XmlElement infoNode)
	{
		// The third argument is the default given to ReadAttrEnum. defenceType always falls back
		// to Mini, while unitSize and unitType fall back to their current values.
		defenceType = CibaXmlUtils.ReadAttrEnum<DefenceType>(infoNode, "defenceType", DefenceType.Mini);
		unitSize = CibaXmlUtils.ReadAttrEnum<UnitSize>(infoNode, "unitSize", unitSize);
		unitType = CibaXmlUtils.ReadAttrEnum<UnitType>(infoNode, "unitType", unitType);
	}

	public void LoadInfo(XmlElement infoNode, UnitSize defaultSize)
	{
		defenceType = CibaXmlUtils.ReadAttrEnum<DefenceType>(infoNode, "defenceType", DefenceType.Mini);
		// This overload differs only in that unitSize falls back to the caller's defaultSize
		// instead of the current field.
		unitSize = CibaXmlUtils.ReadAttrEnum<UnitSize>(infoNode, "unitSize", defaultSize);
		unitType = CibaXmlUtils.ReadAttrEnum<UnitType>(infoNode, "unitType", unitType);
	}
	
	/// <summary>
	/// A main part overwrites the base values through CopyBaseFrom, so a second main part replaces
	/// the first. A sub part adds its base_ into sub and adds nothing to dodge.
	/// </summary>
	public void Add(UnitSubInfo other, bool isMainPart = false)
	{
		if (isMainPart)
		{
			hp.CopyBaseFrom(other.hp);
			hpRps.CopyBaseFrom(other.hpRps);
			powerSupply.CopyBaseFrom(other.powerSupply);
			defence.CopyBaseFrom(other.defence);
			dodge.CopyBaseFrom(other.dodge);
		}
		else
		{
			hp.sub += other.hp.base_;
			hpRps.sub += other.hpRps.base_;
			powerSupply.sub += other.powerSupply.base_;
			defence.sub += other.defence.base_;
		}
	}

	/// <summary>
	/// A null part is skipped. hpRps takes CharType.None as its percent type plus a third char
	/// type; its total is later worked out against hp.total.
	/// </summary>
	public void LoadChar(Part part)
	{
		if (part != null)
		{
			hp.LoadChar(part, CharType.HpAdd, CharType.HpAddPercent);
			defence.LoadChar(part, CharType.DefenceAdd, CharType.DefenceAddPercent);
			hpRps.LoadChar(part, CharType.HpRpsAdd, CharType.None, CharType.HpRpsAddMaxPercent);
			powerSupply.LoadChar(part, CharType.PowerSupplyAdd, CharType.PowerSupplyAddPercent);
			dodge.LoadChar(part, CharType.Dodge);
			
			resistanceListInfo.LoadUnit(part);
		}
	}

	/// <summary>
	/// Stat points are loaded only when both unit and unit.statPoint are non-null. The assignments
	/// below use unit unguarded, so unit must not be null.
	/// </summary>
	public void Apply(Unit unit)
	{
		if (unit != null && unit.statPoint != null)
		{
			hp.LoadSp(unit, StatGainType.Hp);
			defence.LoadSp(unit, StatGainType.Defence);
			powerSupply.LoadSp(unit, StatGainType.PowerSupply);
		}
		hp.SumChar();
		defence.SumChar();
		// hp.SumChar must run first, because hpRps.SumChar receives hp.total as an argument.
		hpRps.SumChar(hp.total);
		powerSupply.SumChar();
		dodge.SumChar();
		
		unit.hp = hp.total;
		unit.hpRps = hpRps.total;
		unit.defence = defence.total;
		unit.powerSupply = powerSupply.total;
		unit.dodge = dodge.total;
		
		// Resistances are written through resistanceListInfo.Apply into the unit's own list rather
		// than by assignment.
		resistanceListInfo.Apply(unit.resistanceList);

		unit.defenceType = defenceType;
		unit.unitSize = unitSize;
		unit.unitType = unitType;
	}
	
	/// <summary>
	/// Builds a bonus suffix from a base part b and a char part c. Example: b=5 and c=3 give
	/// "(+5+3)", with the brackets and "+3" coloured green. b=5 alone gives plain "(+5)", and c=3
	/// alone gives a green "(+3)". No positive value gives an empty string.
	/// </summary>
	string BaseChar(int b, int c)
	{
		if (b > 0 && c > 0)
			return string.Format("<color=#00ff00ff>(</color>+{0}<color=#00ff00ff>+{1})</color>", b, c);
		else if (b > 0)
			return string.Format("(+{0})", b);
		else if (c > 0)
			return string.Format("<color=#00ff00ff>(+{0})</color>", c);
		return string.Empty;
	}

	/// <summary>
	/// The defence-type icon entry and the resistances are always added. Attributes follow only
	/// when their total is positive. hp and defence go in as main attributes, and the rest as
	/// ordinary entries.
	/// </summary>
	public void ToInfoText(PartInfoCollector pi)
	{
		var t = new PartAttributeTextIcon("DefenceType");
		t.type = "DefenceType";
		t.key = this.defenceType.ToString();
		pi.Add(t);

		resistanceListInfo.ToInfoText(pi);

		if (hp.total > 0) pi.AddMainAttr(hp);
		if (defence.total > 0) pi.AddMainAttr(defence);
		if (hpRps.total > 0) pi.Add(hpRps);
		if (powerSupply.total > 0) pi.Add(powerSupply);
		if (dodge.total > 0f) pi.Add(dodge);
	}

	public string ToHpText()
	{
		return this.hp.ToTextString();
	}

	public string ToDefenceText()
	{
		return this.defence.ToTextString();
	}
	
	public string ToPowerSupplyText()
	{
		return this.powerSupply.ToTextString();
	}
}

/// <summary>
/// One part's raw values. UnitMainInfo.Add reads only their base_ fields.
/// </summary>
public class UnitSubInfo
{
	public PartAttributeInt hp = new PartAttributeInt("hp", "Hp");
	public PartAttributeInt hpRps = new PartAttributeInt("hpRps", "HpRps");
	public PartAttributeInt defence = new PartAttributeInt("defence", "Defence");
	public PartAttributeInt powerSupply = new PartAttributeInt("powerSupply", "PowerSupply");
	public PartAttributePercent dodge = new PartAttributePercent("dodge", "Dodge");

	public UnitSubInfo()
	{
	}
	
	/// <summary>
	/// Every attribute reads from the same base and level-up elements and receives the part as
	/// well.
	/// </summary>
	public void Load(XmlElement e_base, XmlElement e_levelup, Part part)
	{
		hp.LoadBase(part, e_base, e_levelup);
		hpRps.LoadBase(part, e_base, e_levelup);
		powerSupply.LoadBase(part, e_base, e_levelup);
		defence.LoadBase(part, e_base, e_levelup);
		dodge.LoadBase(part, e_base, e_levelup);
	}
	
	/// <summary>
	/// Only attributes with a positive base value are listed, so a part without dodge shows no
	/// dodge line.
	/// </summary>
	public void ToInfoText(PartInfoCollector pi)
	{
		if (hp.base_ > 0) pi.Add(hp);
		if (hpRps.base_ > 0) pi.Add(hpRps);
		if (defence.base_ > 0) pi.Add(defence);
		if (powerSupply.base_ > 0) pi.Add(powerSupply);
		if (dodge.base_ > 0f) pi.Add(dodge);
	}
}

/// <summary>
/// A single amount of one class, whose type names the account, item or unit. Values live in CibaTP
/// holders that are hidden from XML. The public properties are serialised as attributes instead,
/// with clazz written as "class". isInstance is false after deserialising or plain construction,
/// and only Create and Instantiate set it.
/// </summary>
public class AmountChange : IAmountChange, ICibaTPCheckable
{
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	private CibaTPEnum<AmountClazz> _clazz = new CibaTPEnum<AmountClazz>();
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	private CibaTPString _type = new CibaTPString();
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	private CibaTPInt _amount = new CibaTPInt();
	
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool isInstance;
	
	[System.Xml.Serialization.XmlAttributeAttribute("class")]
	public AmountClazz clazz { get { return _clazz.value; } set { _clazz.value = value; } }
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string type { get { return _type.value; } set { _type.value = value; } }
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public int amount { get { return _amount.value; } set { _amount.value = value; } }
	/// <summary>
	/// name reads and writes the same backing value as type, so XML can use either attribute and
	/// whichever is set last wins.
	/// </summary>
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string name { get { return this.type; } set { this.type = value; } }
	
	/// <summary>
	/// Runs the check on each holder. AS_Cost and AS_Add call it before acting.
	/// </summary>
	public void TP_Check()
	{
		_clazz.TP_Check();
		_type.TP_Check();
		_amount.TP_Check();
	}
	
	/// <summary>
	/// Writes the holders directly and marks the result as an instance, so later changes mutate it
	/// in place.
	/// </summary>
	public static AmountChange Create(AmountClazz clazz, string type, int amount)
	{
		var a = new AmountChange();
		a._clazz.value = clazz;
		a._type.value = type;
		a._amount.value = amount;
		a.isInstance = true;
		return a;
	}
	
	/// <summary>
	/// Makes an independent instance with the same three values and leaves this object unchanged.
	/// </summary>
	public AmountChange Instantiate()
	{
		var a = new AmountChange();
		a._clazz.value = this.clazz;
		a._type.value = this.type;
		a._amount.value = this.amount;
		a.isInstance = true;
		return a;
	}
	
	/// <summary>
	/// Only an instance is overwritten. A template is returned unchanged and no copy is made,
	/// unlike the arithmetic methods below.
	/// </summary>
	public AmountChange CopyFrom(AmountChange src)
	{
		if (isInstance)
		{
			clazz = src.clazz;
			type = src.type;
			amount = src.amount;
			return this;
		}
		return this;
	}
	
	public AmountChange CopyAmountFrom(AmountChange src)
	{
		if (isInstance)
		{
			amount = src.amount;
		}
		return this;
	}
	
	/// <summary>
	/// Copy-on-write: a template returns a new zeroed instance and stays as it was. Callers must
	/// therefore use the returned object.
	/// </summary>
	public AmountChange Amount0()
	{
		if (isInstance)
		{
			amount = 0;
			return this;
		}
		else return Instantiate().Amount0();
	}

	public AmountChange Multiply(float m)
	{
		if (isInstance)
		{
			// The product is truncated toward zero. Example: 7 × 1.5 = 10.5 gives 10, and -7 × 1.5
			// gives -10.
			amount = (int)(amount * m);
			return this;
		}
		else return Instantiate().Multiply(m);
	}

	public AmountChange Add(int a)
	{
		if (isInstance)
		{
			amount += a;
			return this;
		}
		else return Instantiate().Add(a);
	}
	
	/// <summary>
	/// other is added only when class and type both match. Otherwise the amount is unchanged,
	/// though a template still yields a fresh copy.
	/// </summary>
	public AmountChange Add(AmountChange other)
	{
		if (isInstance)
		{
			if (clazz == other.clazz && type == other.type)
				amount += other.amount;
			return this;
		}
		else return Instantiate().Add(other);
	}
	
	/// <summary>
	/// Non-Blueprint objects come back as they are, even templates, without a copy. A Blueprint
	/// template is instantiated before its type is set to the given unit name.
	/// </summary>
	public AmountChange BindType(string type)
	{
		if (clazz != AmountClazz.Blueprint)
			return this;
		if (isInstance)
		{
			if (clazz == AmountClazz.Blueprint) this.type = type;
			return this;
		}
		else return Instantiate().BindType(type);
	}
	
	/// <summary>
	/// The current holding for this class and type, read from WorldData. ResourceOrCurrency parses
	/// type as an AccountType name, and any exception is logged and gives 0. PlayerItem indexes
	/// WorldData.items without a try. Blueprint needs a bound type and reads that unit's blueprint
	/// count. Any other class gives 0.
	/// </summary>
	public int balance
	{
		get
		{
			int b = 0;
			if (clazz == AmountClazz.ResourceOrCurrency)
			{
				try
				{
					AccountType e = (AccountType)Enum.Parse(typeof(AccountType), type);
					b = WorldData.account[e];
				}
				catch (Exception ex)
				{
					Debug.LogError("AmountChange: change amount type fail:" + ex.Message);
					b = 0;
				}
			}
			else if (clazz == AmountClazz.PlayerItem)
			{
				b = WorldData.items[this.type];
			}
			else if (clazz == AmountClazz.Blueprint)
			{
				try
				{
					if (type == string.Empty)
					{
						Debug.LogError("AmountChange: call BindType() when using Blueprint");
						b = 0;
					}
					else b = WorldData.units.Get(type).blueprint;
				}
				catch (Exception ex)
				{
					Debug.LogError("AmountChange: change amount type fail:" + ex.Message);
					b = 0;
				}
			}
			return b;
		}
	}

	/// <summary>
	/// True when amount ≤ balance. Example: an amount of 500 against a balance of 300 gives false,
	/// and an amount of 0 passes whenever the balance is at least 0.
	/// </summary>
	public bool CheckBalance()
	{
		return this.amount <= balance;
	}
	
	/// <summary>
	/// outMsg is written on both paths: it is empty on success and holds the shortfall message on
	/// failure.
	/// </summary>
	public bool CheckBalance(ref string outMsg)
	{
		if (this.amount <= balance)
		{
			outMsg = string.Empty;
			return true;
		}
		else
		{
			outMsg = balanceNoEnoughMsg;
			return false;
		}
	}

	/// <summary>
	/// The missing-item text is looked up with the class name as section and type as key.
	/// Blueprints use the generic "Blueprint" text, and other classes give an empty name inside the
	/// message.
	/// </summary>
	public string balanceNoEnoughMsg
	{
		get
		{
			var typeText = string.Empty;
			if (this.clazz == AmountClazz.ResourceOrCurrency || this.clazz == AmountClazz.PlayerItem)
			{
				typeText = CibaLocalization.Get(this.clazz.ToString(), this.type);
			}
			else if (this.clazz == AmountClazz.Blueprint)
			{
				typeText = CibaLocalization.Get("Blueprint");
			}
			return CibaLocalization.FormatSceneType("Msg", "AmountNoEnough", typeText);
		}
	}
	
	/// <summary>
	/// Blueprints are named after the unit through InfoGenericUnitResearch and the
	/// BlueprintFullname format. Classes not handled here give an empty string.
	/// </summary>
	public string nameText
	{
		get
		{
			var s = string.Empty;
			if (this.clazz == AmountClazz.ResourceOrCurrency || this.clazz == AmountClazz.PlayerItem)
			{
				s = CibaLocalization.Get(this.clazz.ToString(), this.type);
			}
			else if (this.clazz == AmountClazz.Blueprint)
			{
				var unitName = InfoGenericUnitResearch.GetNameText(this.type);
				s = CibaLocalization.Format("BlueprintFullname", unitName);
			}
			return s;
		}
	}

	public string textFormat
	{
		get
		{
			var s = string.Empty;
			if (this.clazz == AmountClazz.ResourceOrCurrency || this.clazz == AmountClazz.PlayerItem)
			{
				s = CibaLocalization.Get("Default", "AmountTextFormat");
			}
			else if (this.clazz == AmountClazz.Blueprint)
			{
				s = CibaLocalization.Get("Default", "BlueprintTextFormat");
			}
			return s;
		}
	}

	/// <summary>
	/// Resources and items get an inline icon keyed by their type, and all blueprints share the
	/// "Blueprint" icon.
	/// </summary>
	public string iconPrefix
	{
		get
		{
			var s = string.Empty;
			if (this.clazz == AmountClazz.ResourceOrCurrency || this.clazz == AmountClazz.PlayerItem)
			{
				s = ConfigInlineIcon.Get(this.type);
			}
			else if (this.clazz == AmountClazz.Blueprint)
			{
				s = ConfigInlineIcon.Get("Blueprint");
			}
			return s;
		}
	}

	public override string ToString()
	{
		return ToString(CibaAmount.Format.k, " ", true);
	}
	
	/// <summary>
	/// balance is read once and reused both for the error check and for the cost-and-balance
	/// output. errorCheck lets CibaAmount mark an amount greater than the balance. strFormat
	/// chooses between an icon prefix, a name postfix, or a text format filled with the name.
	/// </summary>
	public string ToString(CibaAmount.Format amountFormat = CibaAmount.Format.k, string separator = " ", bool errorCheck = true, bool costAndBalanceFormat = false, 
	                       AmountStringFormat strFormat = AmountStringFormat.PrefixInlineIcon)
	{
		var am = new CibaAmount(this.amount);
		am.format = amountFormat;
		var balance = this.balance;
		if (errorCheck)
			am.ErrorCheck(amount > balance);

		if (strFormat == AmountStringFormat.PrefixInlineIcon)
		{
			am.Prefix(iconPrefix);
		}
		else if (strFormat == AmountStringFormat.PostfixName)
		{
			am.Postfix(nameText);
		}
		else if (strFormat == AmountStringFormat.TextFormatName)
		{
			if (this.clazz == AmountClazz.Blueprint)
			{
				am.TextFormat(textFormat, InfoGenericUnitResearch.GetNameText(type));
			}
			else
			{
				am.TextFormat(textFormat, CibaLocalization.Get(this.clazz.ToString(), type));
			}
		}

		if (costAndBalanceFormat)
			return am.ToString(balance); // NOTE:要求在使用该Format时,CibaAmount TextFormat不可用其他参数
		else
			return am.ToString();
	}

	/// <summary>
	/// A non-positive amount counts as paid and touches nothing. Otherwise the cost goes to the
	/// WorldData store for the class, with req passed along, and that store's result is returned. A
	/// bad account name, an unbound Blueprint or an unknown class returns false.
	/// </summary>
	public bool AS_Cost(JSONObject req)
	{
		this.TP_Check();
		if (this.amount <= 0)
			return true;

		if (this.clazz == AmountClazz.ResourceOrCurrency)
		{
			try
			{
				AccountType e = (AccountType)Enum.Parse(typeof(AccountType), type);
				return WorldData.account.AS_Cost(new AccountChange(e, amount), req);
			}
			catch (Exception ex)
			{
				Debug.LogError("AmountChange: change amount type fail:" + ex.Message);
				return false;
			}
		}
		else if (this.clazz == AmountClazz.PlayerItem)
		{
			return WorldData.items.AS_Cost(new PlayerItemChange(this.type, this.amount), req);
		}
		else if (this.clazz == AmountClazz.Blueprint)
		{
			if (type == string.Empty)
			{
				Debug.LogError("AmountChange: call BindType() when using Blueprint");
				return false;
			}
			else return WorldData.units.AS_BlueprintCostOne(type, amount, req);
		}
		else return false;
	}

	/// <summary>
	/// Uses the same routing as AS_Cost but returns nothing. A non-positive amount is ignored, and
	/// errors for a bad account name are only logged. Blueprint adds go straight to AS_BlueprintAdd
	/// with whatever type is set.
	/// </summary>
	public void AS_Add(JSONObject req)
	{
		this.TP_Check();
		if (this.amount <= 0)
			return;

		if (this.clazz == AmountClazz.ResourceOrCurrency)
		{
			try
			{
				AccountType e = (AccountType)Enum.Parse(typeof(AccountType), type);
				WorldData.account.AS_Add(new AccountChange(e, amount), req);
			}
			catch (Exception ex)
			{
				Debug.LogError("AmountChange: change amount type fail:" + ex.Message);
			}
		}
		else if (this.clazz == AmountClazz.PlayerItem)
		{
			WorldData.items.AS_Add(new PlayerItemChange(this.type, this.amount), req);
		}
		else if (this.clazz == AmountClazz.Blueprint)
		{
			WorldData.units.AS_BlueprintAdd(this.type, this.amount, req);
		}
	}
}

/// <summary>
/// An ordered list of AmountChange with the same template and instance rules. Operations between
/// two lists pair entries by index.
/// </summary>
public class AmountChangeList : IAmountChange, ICibaTPCheckable
{
	[System.Xml.Serialization.XmlElementAttribute("Amount")]
	public System.Collections.Generic.List<AmountChange> amountChanges;
	
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	public bool isInstance;
	
	public void TP_Check()
	{
		amountChanges.ForEach(i => i.TP_Check());
	}
	
	public static AmountChangeList Create()
	{
		var a = new AmountChangeList();
		a.amountChanges = new System.Collections.Generic.List<AmountChange>();
		a.isInstance = true;
		return a;
	}
	
	/// <summary>
	/// A deep copy: each entry is instantiated too, so changing the result never touches the
	/// template's entries.
	/// </summary>
	public AmountChangeList Instantiate()
	{
		var a = new AmountChangeList();
		a.amountChanges = new System.Collections.Generic.List<AmountChange>();
		a.isInstance = true;
		for (int i=0; i < amountChanges.Count; ++i)
		{
			a.amountChanges.Add(amountChanges[i].Instantiate());
		}
		return a;
	}

	/// <summary>
	/// Pairs entries by index, so src must have at least as many entries as this list, and any
	/// extra src entries are ignored. A template is returned unchanged.
	/// </summary>
	public AmountChangeList CopyFrom(AmountChangeList src)
	{
		if (isInstance)
		{
			for (int i=0; i < amountChanges.Count; ++i)
			{
				amountChanges[i].CopyFrom(src.amountChanges[i]);
			}
			return this;
		}
		return this;
	}
	
	public AmountChangeList CopyAmountFrom(AmountChangeList src)
	{
		if (isInstance)
		{
			for (int i=0; i < amountChanges.Count; ++i)
			{
				amountChanges[i].CopyAmountFrom(src.amountChanges[i]);
			}
			return this;
		}
		return this;
	}
	
	/// <summary>
	/// On an instance every entry is changed in place. On a template, Instantiate makes the copy
	/// first and that copy is changed.
	/// </summary>
	public AmountChangeList Multiply(float m)
	{
		if (isInstance)
		{
			for (int i=0; i < amountChanges.Count; ++i)
			{
				amountChanges[i].Multiply(m);
			}
			return this;
		}
		else return Instantiate().Multiply(m);
	}
	
	public AmountChangeList Amount0()
	{
		if (isInstance)
		{
			for (int i=0; i < amountChanges.Count; ++i)
			{
				amountChanges[i].Amount0();
			}
			return this;
		}
		else return Instantiate().Amount0();
	}
	
	public AmountChangeList Add(int a)
	{
		if (isInstance)
		{
			for (int i=0; i < amountChanges.Count; ++i)
			{
				amountChanges[i].Add(a);
			}
			return this;
		}
		else return Instantiate().Add(a);
	}
	
	/// <summary>
	/// Lists of different lengths leave this list unchanged. Otherwise each pair adds only when its
	/// class and type match.
	/// </summary>
	public AmountChangeList Add(AmountChangeList other)
	{
		if (isInstance)
		{
			if (amountChanges.Count != other.amountChanges.Count)
				return this;
			for (int i=0; i < amountChanges.Count; ++i)
			{
				amountChanges[i].Add(other.amountChanges[i]);
			}
			return this;
		}
		else return Instantiate().Add(other);
	}
	
	/// <summary>
	/// A list with no Blueprint entry is returned as is, even if it is a template. Otherwise every
	/// entry gets BindType, which changes only the Blueprint entries.
	/// </summary>
	public AmountChangeList BindType(string type)
	{
		bool hasBlueprint = false;
		for (int i = 0; i < amountChanges.Count; ++i)
		{
			if (amountChanges[i].clazz == AmountClazz.Blueprint)
			{
				hasBlueprint = true; break;
			}
		}
		if (! hasBlueprint)
			return this;
		if (isInstance)
		{
			for (int i=0; i < amountChanges.Count; ++i)
			{
				amountChanges[i].BindType(type);
			}
			return this;
		}
		else return Instantiate().BindType(type);
	}
	
	/// <summary>
	/// Entries with an amount of 0 or less are skipped, and the first shortfall stops the scan.
	/// </summary>
	public bool CheckBalance()
	{
		for (int i=0; i < amountChanges.Count; ++i)
		{
			if (amountChanges[i].amount <= 0)
				continue;
			if (! amountChanges[i].CheckBalance())
				return false;
		}
		return true;
	}

	/// <summary>
	/// errMsg is written only by the entries that are checked. If every entry is skipped, the
	/// caller's value stays as it was.
	/// </summary>
	public bool CheckBalance(ref string errMsg)
	{
		for (int i=0; i < amountChanges.Count; ++i)
		{
			if (amountChanges[i].amount <= 0)
				continue;
			if (! amountChanges[i].CheckBalance(ref errMsg))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Stops at the first failure. The entries before it have already added their costs to req by
	/// then.
	/// </summary>
	public bool AS_Cost(JSONObject req)
	{
		for (int i=0; i < amountChanges.Count; ++i)
		{
			if (! amountChanges[i].AS_Cost(req))
				return false;
		}
		return true;
	}

	public void AS_Add(JSONObject req)
	{
		for (int i=0; i < amountChanges.Count; ++i)
		{
			amountChanges[i].AS_Add(req);
		}
	}

	/// <summary>
	/// Non-positive entries are left out, and the separator goes only between printed parts.
	/// Example: amounts 100, 0 and 5 give two parts joined by one separator.
	/// </summary>
	public string ToString(CibaAmount.Format amountFormat = CibaAmount.Format.k, string separator = " ", bool errorCheck = true, bool costAndBalanceFormat = false,
	                       AmountStringFormat strFormat = AmountStringFormat.PrefixInlineIcon)
	{
		var s = string.Empty;
		for (int i = 0; i < amountChanges.Count; ++i)
		{
			if (amountChanges[i].amount <= 0)
				continue;
			if (s != string.Empty)
				s += separator;
			s += amountChanges[i].ToString(amountFormat, separator, errorCheck, costAndBalanceFormat, strFormat);
		}
		return s;
	}
	
	public override string ToString()
	{
		return ToString(CibaAmount.Format.k, " ", true);
	}
}

/// <summary>
/// A growth rule for one class and type. basic, addition and addition2 are handed to
/// CibaGrowthFormulaCalc with the chosen formula, and addition1 is an alias of addition.
/// </summary>
public class AmountGrowth : ICibaTPCheckable
{
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	private CibaTPEnum<AmountClazz> _clazz = new CibaTPEnum<AmountClazz>();
	
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	private CibaTPString _type = new CibaTPString();
	
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	private CibaTPFloat _basic = new CibaTPFloat();
	
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	private CibaTPFloat _addition2 = new CibaTPFloat();
	
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	private CibaTPFloat _addition = new CibaTPFloat();
	
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public GrowthFormula formula;
	
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	protected AmountChange amountChange = new AmountChange();

	[System.Xml.Serialization.XmlAttributeAttribute("class")]
	public AmountClazz clazz { get { return _clazz.value; } set { _clazz.value = value; } }
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string type { get { return _type.value; } set { _type.value = value; } }
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public float basic { get { return _basic.value; } set { _basic.value = value; } }
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public float addition { get { return _addition.value; } set { _addition.value = value; } }
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public float addition2 { get { return _addition2.value; } set { _addition2.value = value; } }
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public float addition1 { get { return this.addition; } set { this.addition = value; } }
	[System.Xml.Serialization.XmlAttributeAttribute()]
	public string name { get { return this.type; } set { this.type = value; } }
	
	public void TP_Check()
	{
		_clazz.TP_Check();
		_type.TP_Check();
		_basic.TP_Check();
		_addition2.TP_Check();
		_addition.TP_Check();
	}

	/// <summary>
	/// The formula's float result is truncated to int, and its last argument is always 0f.
	/// </summary>
	public int Calc(int x, int y)
	{
		return (int)CibaGrowthFormulaCalc.Calc(formula, basic, addition, addition2, x, y, 0f);
	}

	/// <summary>
	/// Returns the one AmountChange this object owns and overwrites it on each call. A result kept
	/// from an earlier call changes too, so use Get for a separate value.
	/// </summary>
	public AmountChange FastGet(int x, int y=0) {
		this.amountChange.amount = this.Calc(x, y);
		this.amountChange.clazz = this.clazz;
		this.amountChange.type = this.type;
		this.amountChange.isInstance = true;
		return this.amountChange;
	}

	/// <summary>
	/// Returns a new instance on every call, independent of the cached object used by FastGet.
	/// </summary>
	public AmountChange Get(int x, int y=0)
	{
		return AmountChange.Create(this.clazz, this.type, this.Calc(x, y));
	}
	
	public AmountChange GetAmount0()
	{
		return AmountChange.Create(this.clazz, this.type, 0);
	}
}

/// <summary>
/// A list of growth rules that produces an AmountChangeList with one entry per rule, in the same
/// order.
/// </summary>
public class AmountGrowthList : ICibaTPCheckable
{
	[System.Xml.Serialization.XmlElementAttribute("Amount")]
	public List<AmountGrowth> amountGrowths;
	
	[System.Xml.Serialization.XmlIgnoreAttribute()]
	protected AmountChangeList amountChangeList;
	
	public void TP_Check()
	{
		amountGrowths.ForEach(i => i.TP_Check());
	}

	/// <summary>
	/// The cached list is built on the first call with one entry per rule. Later calls rewrite
	/// those entries in place, so the number of rules must not grow after the first call.
	/// </summary>
	public AmountChangeList FastGet(int x, int y=0) {
		if (this.amountChangeList == null) {
			this.amountChangeList = AmountChangeList.Create();
			for (int i = 0; i < this.amountGrowths.Count; i++) {
				this.amountChangeList.amountChanges.Add(AmountChange.Create(this.amountGrowths[i].clazz, this.amountGrowths[i].type, 0));
			}
		}
		for(int i=0;i < this.amountGrowths.Count;i++){
			this.amountChangeList.amountChanges[i].clazz = this.amountGrowths[i].clazz;
			this.amountChangeList.amountChanges[i].type = this.amountGrowths[i].type;
			this.amountChangeList.amountChanges[i].amount = this.amountGrowths[i].Calc(x, y);
		}
		return this.amountChangeList;
	}

	public AmountChangeList Get(int x, int y=0)
	{
		AmountChangeList amountChangeList = AmountChangeList.Create();
		for (int i=0; i < amountGrowths.Count; ++i) {
			amountChangeList.amountChanges.Add(AmountChange.Create(amountGrowths[i].clazz, amountGrowths[i].type, amountGrowths[i].Calc(x, y))); }
		return amountChangeList;
	}
	
	/// <summary>
	/// Keeps each rule's class and type but sets every amount to zero.
	/// </summary>
	public AmountChangeList GetAmount0()
	{
		AmountChangeList amountChangeList = AmountChangeList.Create();
		for (int i=0; i < amountGrowths.Count; ++i) {
			amountChangeList.amountChanges.Add(AmountChange.Create(amountGrowths[i].clazz, amountGrowths[i].type, 0)); }
		return amountChangeList;
	}
}

/// <summary>
/// sprite animation driven manually by calling OnUpdate() from a mono script.
/// </summary>
public class Anim
{
	private Sprite[] m_Sprites;
	private float m_Duration;
	private float m_Timer;
	private int m_LoopTimes;
	private float m_LoopInterval;
	private bool m_IsPlaying;
	private TransparentRamp m_TransparentRamp;
	private bool m_Blend;
	private bool m_ShowLast;
	private bool m_LoopAlways;
	private SpriteRenderer m_Renderer;

	public bool isPlay { get { return m_IsPlaying; } }

	/// <summary>
	/// Does not start playback: m_LoopTimes stays 0, so OnUpdate does nothing until Play is called.
	/// </summary>
	public void Init(Sprite[] s, float duration, TransparentRamp transparentRamp = TransparentRamp.None)
	{
		m_Sprites = s;
		m_Duration = duration;
		m_TransparentRamp = transparentRamp;
		m_LoopAlways = true;
	}

	/// <summary>
	/// Only acts while m_LoopTimes &gt; 0, and it remembers the renderer so that Stop can clear it
	/// later.
	/// </summary>
	public void OnUpdate(SpriteRenderer renderer)
	{
		if (m_Duration <= 0)
		{
			return;
		}

		if (m_LoopTimes > 0)
		{
			m_Renderer = renderer;
			m_Timer += Time.deltaTime;
			if (m_Timer > m_Duration)
			{
				// should be end of playing
				m_LoopTimes--;
				if (m_LoopTimes > 0)
				{
					// Wraps the timer into the next loop. A loop interval pushes the timer below
					// zero, and the sprite is cleared while it is negative. Example: duration 1
					// and interval 0.5 with the timer at 1.02 give -0.48, so the sprite is hidden
					// for about 0.48 s.
					m_Timer -= m_Duration;
					if (m_LoopInterval > 0.001f)
						m_Timer -= m_LoopInterval;
				}
				else
				{
					m_IsPlaying = false;
					m_Timer = 0;
					m_LoopTimes = 0;
					if (!m_ShowLast)
					{
						renderer.sprite = null; 
					}
				}
				// Endless playback refills the counter to 99 at each loop end, so it never reaches
				// zero.
				if (m_LoopAlways)
				{
					m_LoopTimes = 99;
				}
			}
			else
			{
				if (m_Timer > 0)
				{
					if (m_TransparentRamp == TransparentRamp.BecomeOpaque)
					{
						// Alpha follows the timer's fraction of the duration. Example: at 0.25 of
						// the duration, BecomeOpaque gives 0.25, BecomeTransparent gives 0.75, and
						// BecomeTransparentHalf gives 0.875, which ends at 0.5.
						renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, m_Timer / m_Duration);
					}
					else if (m_TransparentRamp == TransparentRamp.BecomeTransparent)
					{
						renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 1.0f - m_Timer / m_Duration);
					}
					else if (m_TransparentRamp == TransparentRamp.BecomeTransparentHalf)
					{
						renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 1.0f - 0.5f * m_Timer / m_Duration);
					}

					if (m_Sprites != null && m_Sprites.Length > 0)
					{
						if (m_Sprites.Length == 1)
						{
							renderer.sprite = m_Sprites[0];
						}
						else if (m_Sprites.Length > 0)
						{
							// The frame index is the sprite count scaled by progress and
							// truncated. Example: 4 sprites at 0.6 of the duration give 2.4, so
							// index 2. An index of 4 at the exact end is clamped to 3.
							int index = (int)(m_Sprites.Length * m_Timer / m_Duration);
							if (index >= m_Sprites.Length)
							{
								index = m_Sprites.Length - 1;
							}
							renderer.sprite = m_Sprites[index];
						}
					}
				}
				else
				{
					// Reached only when the timer is at or below zero, such as during the pause
					// between loops.
					renderer.sprite = null;
				}
			}
		}
	}

	/// <summary>
	/// play current ani
	/// </summary>
	/// <param name="loopTimes">0 or less means loop time is infinity</param>
	/// <param name="showLast">keep the last image of renderer after playing</param>
	/// <param name="loopInterval">pause between loops</param>
	public void Play(int loopTimes = 0, bool showLast = false, float loopInterval = 0)
	{
		// A running animation is not restarted, and its loop count and options stay as they are.
		if (m_IsPlaying)
			return;

		// in the case of m_Duration had been set to 0.00xxxxf
		if (m_Duration <= 0.001f)
		{
			m_IsPlaying = false;
			m_LoopTimes = 0;
			return;
		}
		
		m_Timer = 0;
		// A loop count of 0 or less means endless play, kept going by the refill to 99 in
		// OnUpdate.
		if (loopTimes <= 0)
		{
			m_LoopAlways = true;
			m_LoopTimes = 99;
		}
		else
		{
			m_LoopTimes = loopTimes;
			m_LoopAlways = false;
		}
		m_LoopInterval = loopInterval;
		m_ShowLast = showLast;
		
		m_IsPlaying = true;
	}

	/// <summary>
	/// The sprite is cleared only on the renderer last seen by OnUpdate. If OnUpdate never ran,
	/// nothing is cleared.
	/// </summary>
	public void Stop()
	{
		if (m_IsPlaying)
		{
			m_IsPlaying = false;
			m_LoopTimes = 0;
			if (m_Renderer != null && !m_ShowLast)
			{
				m_Renderer.sprite = null; 
			}
		}
	}
}

/// <summary>
/// Named animations that share one renderer. Play stops all the others first, so only one runs at a
/// time.
/// </summary>
public class AnimPlayer
{
	public Dictionary<string, Anim> anims = new Dictionary<string, Anim>();

	/// <summary>
	/// Dictionary.Add throws on a duplicate name.
	/// </summary>
	public void Add(string name, Sprite[] s, float duration, TransparentRamp transparentRamp = TransparentRamp.None)
	{
		Anim a = new Anim();
		a.Init(s, duration, transparentRamp);
		anims.Add(name, a);
	}

	/// <summary>
	/// Every animation gets the same renderer, but idle ones have a loop count of 0 and return
	/// straight away.
	/// </summary>
	public void OnUpdate(SpriteRenderer renderer)
	{
		foreach (var a in anims.Values)
		{
			a.OnUpdate(renderer);
		}
	}

	public void Stop(string name)
	{
		anims[name].Stop();
	}

	public void StopAll()
	{
		foreach (var a in anims.Values)
		{
			a.Stop();
		}
	}

	/// <summary>
	/// The default of -1 means endless play. If the named animation is already playing it keeps
	/// running unchanged. An unknown name throws, but only after the other animations have been
	/// stopped.
	/// </summary>
	public void Play(string name, int loopTimes = -1, bool showLast = false, float loopInterval = 0)
	{
		foreach (var i in anims)
		{
			if (i.Key != name)
			{
				i.Value.Stop();
			}
		}
		anims[name].Play(loopTimes, showLast, loopInterval);
	}

	public bool isPlaying(string name)
	{
		return anims[name].isPlay;
	}

	public bool NothingPlaying()
	{
		foreach (var a in anims.Values)
		{
			if (a.isPlay)
				return false;
		}
		return true;
	}

}
