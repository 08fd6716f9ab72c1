/*
 * Wraps one of a player's unit entries: a generic unit, turret, base skill, base, custom unit or
 * prefab unit. It answers level, star, score, cost and usage queries by reading PlayerData
 * according to the GenericType. Construction calls Refresh, which caches isInFleet, and most
 * queries return 0, 1, empty or false while that flag is unset, so Refresh must run again after
 * the player's data changes. The unit and unitBasic getters build display models on first read,
 * place them at the local origin of modelPos and keep them cached until Clear destroys them. One
 * error flag, shared by both getters, stops any further building once a build has failed.
 */
using System;
using UnityEngine;

public class VS2GenericSource
{
	/// <summary>
	/// Set only by the parameterless constructor, which leaves every other field at its default.
	/// </summary>
	public bool isEmpty;

	public GenericType type;

	/// <summary>
	/// Key into player.customUnits for custom units; the other constructors set it to 0.
	/// </summary>
	public int id;

	/// <summary>
	/// Key into player.units or player.prefabUnits, depending on type; it is empty for custom
	/// units, which use id instead.
	/// </summary>
	public string name;

	/// <summary>
	/// Cached result of _IsInFleet, written only by Refresh. Most getters below branch on it, so a
	/// stale value gives stale answers.
	/// </summary>
	public bool isInFleet;

	public PlayerData player;

	/// <summary>
	/// Parent transform for every model built by the unit and unitBasic getters.
	/// </summary>
	private Transform modelPos;

	/// <summary>
	/// Model at the entry's real level and star, built on the first read of unit.
	/// </summary>
	private Unit _unit;

	/// <summary>
	/// Model at level 1 and star 0. Unit and Turret entries outside the fleet show this model, and
	/// the Base type can build it too.
	/// </summary>
	private Unit _unitBasic;

	/// <summary>
	/// Set when any model build fails. Both getters then skip building and return whatever is
	/// cached, which may be null.
	/// </summary>
	private bool error;

	/// <summary>
	/// Reports only whether the full model already exists; unlike reading unit, it builds nothing.
	/// </summary>
	public bool isUnitCreated
	{
		get
		{
			return this._unit != null;
		}
	}

	/// <summary>
	/// Shared sentinel made by the parameterless constructor: player stays null and Refresh never
	/// ran, so check isEmpty before querying it.
	/// </summary>
	public static VS2GenericSource EMPTY = new VS2GenericSource();

	/// <summary>
	/// General form for name-keyed entries of any type. Like the other constructors it ends with
	/// Refresh, so isInFleet is valid from the start.
	/// </summary>
	public VS2GenericSource(Transform modelPos, PlayerData player, GenericType type, string name)
	{
		this.name = name;
		this.type = type;
		this.id = 0;
		this.player = player;
		this.modelPos = modelPos;
		this.Refresh();
	}

	/// <summary>
	/// Custom unit keyed by id, with an empty name.
	/// </summary>
	public VS2GenericSource(Transform modelPos, PlayerData player, int id)
	{
		this.type = GenericType.CustomUnit;
		this.name = string.Empty;
		this.id = id;
		this.player = player;
		this.modelPos = modelPos;
		this.Refresh();
	}

	/// <summary>
	/// Prefab unit keyed by its prefab name.
	/// </summary>
	public VS2GenericSource(Transform modelPos, PlayerData player, string prefabUnitName)
	{
		this.type = GenericType.PrefabUnit;
		this.name = prefabUnitName;
		this.id = 0;
		this.player = player;
		this.modelPos = modelPos;
		this.Refresh();
	}

	public VS2GenericSource()
	{
		this.isEmpty = true;
	}

	/// <summary>
	/// Base and custom-unit entries count as present without any lookup. Name-keyed types check the
	/// player's unit or prefab collections, and any other type gives false. Unit, BaseSkill and
	/// Turret accept a null units collection, while PrefabUnit expects prefabUnits to be set.
	/// </summary>
	private bool _IsInFleet()
	{
		switch (this.type)
		{
		case GenericType.Base:
		case GenericType.CustomUnit:
			return true;
		case GenericType.Unit:
		case GenericType.BaseSkill:
		case GenericType.Turret:
			return this.player.units != null && this.player.units.Has(this.name);
		case GenericType.PrefabUnit:
			return this.player.prefabUnits.Get(this.name) != null;
		}
		return false;
	}

	/// <summary>
	/// Recomputes presence and, for Turret, Unit and Base only, recalculates a full model that
	/// already exists; nothing is built here. The new flag is stored last, after that Recalc call.
	/// </summary>
	public void Refresh()
	{
		bool inFleet = this._IsInFleet();
		if (this.type == GenericType.Turret || this.type == GenericType.Unit || this.type == GenericType.Base)
		{
			if (this._unit != null)
			{
				this._unit.Recalc();
			}
		}
		this.isInFleet = inFleet;
	}

	/// <summary>
	/// Builds and caches the full model according to type. BaseSkill has none. CustomUnit and
	/// PrefabUnit come from the player's saved designs, and Base uses the playerBase name, level
	/// and star. Unit and Turret use their units record, but return unitBasic while outside the
	/// fleet. Every built model except the base gets "." plus the player's id appended to its name,
	/// and each sits at the local origin of modelPos.
	/// </summary>
	public Unit unit
	{
		get
		{
			if (this.type == GenericType.BaseSkill)
			{
				return null;
			}
			if (this.type == GenericType.CustomUnit)
			{
				if (this._unit == null && !this.error)
				{
					this._unit = UnitManager.CreateCustomUnitNoReg(this.player, this.id);
					// Reading unit here re-enters the getter, which now returns the _unit just
					// stored because it is no longer null. The cast assumes the factory returned a
					// CustomUnit.
					if (this._unit == null || ((CustomUnit)this.unit).isError)
					{
						this.error = true;
					}
					else
					{
						this._unit.name = this._unit.name + "." + this.player.playerId;
						this._unit.transform.parent = this.modelPos;
						this._unit.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
				}
				return this._unit;
			}
			if (this.type == GenericType.PrefabUnit)
			{
				if (this._unit == null && !this.error)
				{
					// A missing prefab record marks the error before any build is tried, so later
					// reads return null without trying again.
					if (this.player.prefabUnits.Get(this.name) == null)
					{
						this.error = true;
					}
					else
					{
						this._unit = UnitManager.CreatePrefabUnitNoReg(this.player, this.name, -1, -1);
						if (this._unit == null || ((PrefabUnit)this._unit).isError)
						{
							this.error = true;
						}
						else
						{
							this._unit.name = this._unit.name + "." + this.player.playerId;
							this._unit.transform.parent = this.modelPos;
							this._unit.transform.localPosition = new Vector3(0f, 0f, 0f);
						}
					}
				}
				return this._unit;
			}
			if (this.type == GenericType.Base)
			{
				if (this._unit == null && !this.error)
				{
					// No player-id suffix is added to the base model's name, unlike the other
					// types.
					this._unit = UnitManager.CreateSimpleUnitNoReg(this.player, this.player.playerBase.name, this.player.playerBase.level, this.player.playerBase.star);
					if (this._unit == null)
					{
						this.error = true;
					}
					else
					{
						this._unit.transform.parent = this.modelPos;
						this._unit.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
				}
				return this._unit;
			}
			if (this.type == GenericType.Unit)
			{
				// Outside the fleet the level-1 model from unitBasic is returned and _unit stays
				// unbuilt.
				if (!this.isInFleet)
				{
					return this.unitBasic;
				}
				if (this._unit == null && !this.error)
				{
					// The record's name, level and star drive the build. Reaching this line
					// depends on isInFleet, which Refresh sets from units.Has.
					DataGenericUnitEx dataGenericUnitEx = this.player.units.Get(this.name);
					this._unit = UnitManager.CreateSimpleUnitNoReg(this.player, dataGenericUnitEx.name, dataGenericUnitEx.level, dataGenericUnitEx.star);
					if (this._unit == null)
					{
						this.error = true;
					}
					else
					{
						this._unit.name = this._unit.name + "." + this.player.playerId;
						this._unit.transform.parent = this.modelPos;
						this._unit.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
				}
				return this._unit;
			}
			if (this.type == GenericType.Turret)
			{
				if (!this.isInFleet)
				{
					return this.unitBasic;
				}
				if (this._unit == null && !this.error)
				{
					DataGenericUnitEx dataGenericUnitEx = this.player.units.Get(this.name);
					this._unit = UnitManager.CreateSimpleUnitNoReg(this.player, dataGenericUnitEx.name, dataGenericUnitEx.level, dataGenericUnitEx.star);
					if (this._unit == null)
					{
						this.error = true;
					}
					else
					{
						this._unit.name = this._unit.name + "." + this.player.playerId;
						this._unit.transform.parent = this.modelPos;
						this._unit.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
				}
				return this._unit;
			}
			return this._unit;
		}
	}

	/// <summary>
	/// Builds and caches a level 1, star 0 model for Base, Unit and Turret. BaseSkill, CustomUnit
	/// and PrefabUnit have no basic form and get null, and any other type gets the cached _unit.
	/// Unit and Turret build from the name alone, so no player record is read.
	/// </summary>
	public Unit unitBasic
	{
		get
		{
			if (this.type == GenericType.BaseSkill)
			{
				return null;
			}
			if (this.type == GenericType.CustomUnit)
			{
				return null;
			}
			if (this.type == GenericType.PrefabUnit)
			{
				return null;
			}
			if (this.type == GenericType.Base)
			{
				if (this._unitBasic == null && !this.error)
				{
					// Base takes the playerBase name but ignores its stored level and star.
					this._unitBasic = UnitManager.CreateSimpleUnitNoReg(this.player, this.player.playerBase.name, 1, 0);
					if (this._unitBasic == null)
					{
						this.error = true;
					}
					else
					{
						this._unitBasic.transform.parent = this.modelPos;
						this._unitBasic.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
				}
				return this._unitBasic;
			}
			if (this.type == GenericType.Unit)
			{
				if (this._unitBasic == null && !this.error)
				{
					this._unitBasic = UnitManager.CreateSimpleUnitNoReg(this.player, this.name, 1, 0);
					if (this._unitBasic == null)
					{
						this.error = true;
					}
					else
					{
						this._unitBasic.transform.parent = this.modelPos;
						this._unitBasic.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
				}
				return this._unitBasic;
			}
			if (this.type == GenericType.Turret)
			{
				if (this._unitBasic == null && !this.error)
				{
					this._unitBasic = UnitManager.CreateSimpleUnitNoReg(this.player, this.name, 1, 0);
					if (this._unitBasic == null)
					{
						this.error = true;
					}
					else
					{
						this._unitBasic.transform.parent = this.modelPos;
						this._unitBasic.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
				}
				return this._unitBasic;
			}
			return this._unit;
		}
	}

	/// <summary>
	/// Display key: name for name-keyed types, and the stored custom design's name for custom
	/// units.
	/// </summary>
	public string genericName
	{
		get
		{
			switch (this.type)
			{
			case GenericType.Unit:
			case GenericType.BaseSkill:
			case GenericType.Turret:
			case GenericType.Base:
			case GenericType.PrefabUnit:
				return this.name;
			case GenericType.CustomUnit:
				return this.player.customUnits.Get(this.id).GetUnitName(this.player);
			default:
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Differs from genericName only for prefab units, which resolve the name through their stored
	/// record. The prefab and custom records are read without a null check, so they must exist.
	/// </summary>
	public string unitName
	{
		get
		{
			switch (this.type)
			{
			case GenericType.Unit:
			case GenericType.BaseSkill:
			case GenericType.Turret:
			case GenericType.Base:
				return this.name;
			case GenericType.PrefabUnit:
				return this.player.prefabUnits.Get(this.name).GetUnitName(this.player);
			case GenericType.CustomUnit:
				return this.player.customUnits.Get(this.id).GetUnitName(this.player);
			default:
				return string.Empty;
			}
		}
	}

	/// <summary>
	/// Reading unit may build the model. When there is no model, or a build failed, the result is
	/// Building, the same as for BaseSkill.
	/// </summary>
	public DefenceType unitType
	{
		get
		{
			switch (this.type)
			{
			case GenericType.Unit:
			case GenericType.Turret:
			case GenericType.Base:
			case GenericType.CustomUnit:
			case GenericType.PrefabUnit:
				if (this.error || this.unit == null)
				{
					return DefenceType.Building;
				}
				return this.unit.defenceType;
			case GenericType.BaseSkill:
			default:
				return DefenceType.Building;
			}
		}
	}

	/// <summary>
	/// Formats level and bonus through AttributeValueFmt.Int. Simple units read the Part on their
	/// model, assembled units read their rootPart, and BaseSkill, which has no model, combines its
	/// units record with GetLevelUpAddForBaseSkill. Outside the fleet the result is empty.
	/// </summary>
	public string levelWithAddInfo
	{
		get
		{
			if (this.isInFleet)
			{
				switch (this.type)
				{
				case GenericType.Unit:
				case GenericType.Turret:
				case GenericType.Base:
					if (this.error || this.unit == null)
					{
						return string.Empty;
					}
					{
						Part part = this.unit.GetComponent<Part>();
						return AttributeValueFmt.Int(part.level, part.levelAdd);
					}
				case GenericType.BaseSkill:
				{
					if (this.error)
					{
						return string.Empty;
					}
					int levelUpAddForBaseSkill = this.player.units.GetLevelUpAddForBaseSkill(this.name);
					int level = this.player.units.Get(this.name).level;
					return AttributeValueFmt.Int(level, levelUpAddForBaseSkill);
				}
				case GenericType.CustomUnit:
				case GenericType.PrefabUnit:
					if (this.error || this.unit == null)
					{
						return string.Empty;
					}
					{
						Part rootPart = ((AssembleUnit)this.unit).rootPart;
						return AttributeValueFmt.Int(rootPart.level, rootPart.levelAdd);
					}
				}
				return string.Empty;
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Bonus levels alone, taken from the same sources as levelWithAddInfo. It is 0 outside the
	/// fleet or when no model exists.
	/// </summary>
	public int levelAdd
	{
		get
		{
			if (this.isInFleet)
			{
				switch (this.type)
				{
				case GenericType.Unit:
				case GenericType.Turret:
				case GenericType.Base:
					if (this.error || this.unit == null)
					{
						return 0;
					}
					return this.unit.GetComponent<Part>().levelAdd;
				case GenericType.BaseSkill:
					return this.player.units.GetLevelUpAddForBaseSkill(this.name);
				case GenericType.CustomUnit:
				case GenericType.PrefabUnit:
					if (this.error || this.unit == null)
					{
						return 0;
					}
					return ((AssembleUnit)this.unit).rootPart.levelAdd;
				}
				return 0;
			}
			return 0;
		}
	}

	/// <summary>
	/// Model types return Part.level as held by the model, or 0 when no model exists. BaseSkill
	/// returns stored level plus bonus, so a stored level of 4 with a bonus of 2 gives 6.
	/// </summary>
	public int level
	{
		get
		{
			if (this.isInFleet)
			{
				switch (this.type)
				{
				case GenericType.Unit:
				case GenericType.Turret:
				case GenericType.Base:
					if (this.error || this.unit == null)
					{
						return 0;
					}
					return this.unit.GetComponent<Part>().level;
				case GenericType.BaseSkill:
				{
					int levelUpAddForBaseSkill = this.player.units.GetLevelUpAddForBaseSkill(this.name);
					int level = this.player.units.Get(this.name).level;
					return level + levelUpAddForBaseSkill;
				}
				case GenericType.CustomUnit:
				case GenericType.PrefabUnit:
					if (this.error || this.unit == null)
					{
						return 0;
					}
					return ((AssembleUnit)this.unit).rootPart.level;
				}
				return 0;
			}
			return 0;
		}
	}

	/// <summary>
	/// Stored level from the player's records rather than from a model, so nothing is built. It
	/// defaults to 1 outside the fleet and feeds levelUpMoneyCost.
	/// </summary>
	public int levelBase
	{
		get
		{
			if (this.isInFleet)
			{
				switch (this.type)
				{
				case GenericType.Unit:
				case GenericType.BaseSkill:
				case GenericType.Turret:
					return this.player.units.Get(this.name).level;
				case GenericType.Base:
					return this.player.playerBase.level;
				case GenericType.CustomUnit:
					return this.player.customUnits.Get(this.id).GetLevel(this.player);
				case GenericType.PrefabUnit:
					return this.player.prefabUnits.Get(this.name).GetLevel(this.player);
				}
				return 1;
			}
			return 1;
		}
	}

	/// <summary>
	/// Name-keyed and base types take stars from their records. Assembled units read rootPart.star
	/// from the model, which the unit read in the check just below has built.
	/// </summary>
	public int starBase
	{
		get
		{
			if (this.isInFleet)
			{
				switch (this.type)
				{
				case GenericType.Unit:
				case GenericType.BaseSkill:
				case GenericType.Turret:
					return this.player.units.Get(this.name).star;
				case GenericType.Base:
					return this.player.playerBase.star;
				case GenericType.CustomUnit:
				case GenericType.PrefabUnit:
					if (this.error || this.unit == null)
					{
						return 0;
					}
					return ((AssembleUnit)this._unit).rootPart.star;
				}
				return 0;
			}
			return 0;
		}
	}

	/// <summary>
	/// Inside the fleet the record is read directly. Outside it, each lookup is null-checked first
	/// and a missing record gives 0. Base scores 0 in both branches.
	/// </summary>
	public int score
	{
		get
		{
			if (this.isInFleet)
			{
				switch (this.type)
				{
				case GenericType.Unit:
				case GenericType.BaseSkill:
				case GenericType.Turret:
					return this.player.units.Get(this.name).GetScore(this.player, 0);
				case GenericType.Base:
					return 0;
				case GenericType.PrefabUnit:
					return this.player.prefabUnits.Get(this.name).GetScore(this.player);
				case GenericType.CustomUnit:
					return this.player.customUnits.Get(this.id).GetScore(this.player);
				}
				return 0;
			}
			switch (this.type)
			{
			case GenericType.Unit:
			case GenericType.BaseSkill:
			case GenericType.Turret:
				if (this.player.units.Get(this.name) != null)
				{
					return this.player.units.Get(this.name).GetScore(this.player, 0);
				}
				break;
			case GenericType.Base:
				return 0;
			case GenericType.PrefabUnit:
				if (this.player.prefabUnits.Get(this.name) != null)
				{
					return this.player.prefabUnits.Get(this.name).GetScore(this.player);
				}
				break;
			case GenericType.CustomUnit:
				if (this.player.customUnits.Get(this.id) != null)
				{
					return this.player.customUnits.Get(this.id).GetScore(this.player);
				}
				break;
			}
			return 0;
		}
	}

	/// <summary>
	/// -1 marks types without a blueprint counter. For the three units-backed types the record must
	/// exist.
	/// </summary>
	public int blueprintCount
	{
		get
		{
			if (this.type == GenericType.Unit || this.type == GenericType.BaseSkill || this.type == GenericType.Turret)
			{
				return this.player.units.Get(this.name).blueprint;
			}
			return -1;
		}
	}

	/// <summary>
	/// Research info exists only for the units-backed types; every other type gets null.
	/// </summary>
	public InfoGenericUnitResearch research
	{
		get
		{
			if (this.type == GenericType.Unit || this.type == GenericType.BaseSkill || this.type == GenericType.Turret)
			{
				return InfoGenericUnitResearch.Get(this.name, false);
			}
			return null;
		}
	}

	public DataGenericUnitEx genericUnitData
	{
		get
		{
			if (this.type == GenericType.Unit || this.type == GenericType.BaseSkill || this.type == GenericType.Turret)
			{
				return this.player.units.Get(this.name);
			}
			return null;
		}
	}

	/// <summary>
	/// Whether the entry is assigned in the active fleet setup. The base counts as used and prefab
	/// units never do; the other types ask fleetInUse by name or id. Outside the fleet the answer
	/// is false.
	/// </summary>
	public bool isUse
	{
		get
		{
			if (this.isInFleet)
			{
				switch (this.type)
				{
				case GenericType.Unit:
					return this.player.fleetInUse.IsUnitInUse(this.name);
				case GenericType.Base:
					return true;
				case GenericType.Turret:
					return this.player.fleetInUse.IsTurretInUse(this.name);
				case GenericType.BaseSkill:
					return this.player.fleetInUse.IsSkillInUse(this.name);
				case GenericType.CustomUnit:
					return this.player.fleetInUse.IsCustomUnitInUse(this.id);
				case GenericType.PrefabUnit:
					return false;
				}
				return false;
			}
			return false;
		}
	}

	/// <summary>
	/// Checks all cruise fleets together. BaseSkill, Turret and Base are reported as not in use
	/// here.
	/// </summary>
	public bool isInCruiseUse
	{
		get
		{
			if (this.isInFleet)
			{
				switch (this.type)
				{
				case GenericType.Unit:
					return this.player.cruiseFleets.IsUnitInUse(this.name);
				case GenericType.BaseSkill:
				case GenericType.Turret:
				case GenericType.Base:
					return false;
				case GenericType.CustomUnit:
					return this.player.cruiseFleets.IsCustomUnitInUse(this.id);
				case GenericType.PrefabUnit:
					return this.player.cruiseFleets.IsPrefabUnitInUse(this.name);
				}
				return false;
			}
			return false;
		}
	}

	/// <summary>
	/// Same rule as isInCruiseUse, but checked against one given fleet.
	/// </summary>
	public bool IsInCruiseUse(DataCruiseFleet fleet)
	{
		if (this.isInFleet)
		{
			switch (this.type)
			{
			case GenericType.Unit:
				return fleet.IsUnitInUse(this.name);
			case GenericType.CustomUnit:
				return fleet.IsCustomUnitInUse(this.id);
			case GenericType.BaseSkill:
			case GenericType.Turret:
			case GenericType.Base:
				return false;
			case GenericType.PrefabUnit:
				return fleet.IsPrefabUnitInUse(this.name);
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// True when some cruise fleet uses the entry but the given fleet does not. A unit used only by
	/// another fleet gives true; one used by the given fleet gives false.
	/// </summary>
	public bool IsInOtherCruiseUse(DataCruiseFleet fleet)
	{
		if (this.isInFleet)
		{
			switch (this.type)
			{
			case GenericType.Unit:
				return this.player.cruiseFleets.IsUnitInUse(this.name) && !fleet.IsUnitInUse(this.name);
			case GenericType.BaseSkill:
			case GenericType.Turret:
			case GenericType.Base:
				return false;
			case GenericType.CustomUnit:
				return this.player.cruiseFleets.IsCustomUnitInUse(this.id) && !fleet.IsCustomUnitInUse(this.id);
			case GenericType.PrefabUnit:
				return this.player.cruiseFleets.IsPrefabUnitInUse(this.name) && !fleet.IsPrefabUnitInUse(this.name);
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// True when the unit config's buildSkillPoint is at least its buildPoint, so 3 against 3 gives
	/// true. Non-Unit types give false.
	/// </summary>
	public bool isSkillPointUnit
	{
		get
		{
			if (this.type == GenericType.Unit)
			{
				VSUnitConfig config = VSUnitConfigDefine.Get(this.name);
				return config.buildSkillPoint >= config.buildPoint;
			}
			return false;
		}
	}

	/// <summary>
	/// Cost of levelling up from levelBase. Unit types need a research record for levelCostFactor,
	/// and every other case, including a Unit without such a record, costs 0.
	/// </summary>
	public int levelUpMoneyCost
	{
		get
		{
			int result = 0;
			if (this.type == GenericType.Unit && InfoGenericUnitResearch.Has(this.name))
			{
				result = ConfigPrice.GetUnitLevelUpMoneyCost(this.levelBase, InfoGenericUnitResearch.Get(this.name, true).levelCostFactor);
			}
			else if (this.type == GenericType.BaseSkill)
			{
				result = ConfigPrice.GetSkillLevelUpMoneyCost(this.levelBase);
			}
			else if (this.type == GenericType.Turret)
			{
				result = ConfigPrice.GetTurretLevelUpMoneyCost(this.levelBase);
			}
			else if (this.type == GenericType.Base)
			{
				result = VSConst.GetBaseLevelUpMoneyCost(this.levelBase);
			}
			else
			{
				result = 0;
			}
			return result;
		}
	}

	/// <summary>
	/// Same pricing rules as levelUpMoneyCost, applied to a level given by the caller instead of
	/// levelBase.
	/// </summary>
	public int GetLevelUpMoneyCost(int level)
	{
		int result = 0;
		if (this.type == GenericType.Unit && InfoGenericUnitResearch.Has(this.name))
		{
			result = ConfigPrice.GetUnitLevelUpMoneyCost(level, InfoGenericUnitResearch.Get(this.name, true).levelCostFactor);
		}
		else if (this.type == GenericType.BaseSkill)
		{
			result = ConfigPrice.GetSkillLevelUpMoneyCost(level);
		}
		else if (this.type == GenericType.Turret)
		{
			result = ConfigPrice.GetTurretLevelUpMoneyCost(level);
		}
		else if (this.type == GenericType.Base)
		{
			result = VSConst.GetBaseLevelUpMoneyCost(level);
		}
		else
		{
			result = 0;
		}
		return result;
	}

	/// <summary>
	/// Destroys the GameObjects of whichever cached models exist.
	/// </summary>
	public void Clear()
	{
		if (this._unit != null)
		{
			UnityEngine.Object.Destroy(this._unit.gameObject);
		}
		if (this._unitBasic != null)
		{
			UnityEngine.Object.Destroy(this._unitBasic.gameObject);
		}
	}

	/// <summary>
	/// Recalculates only the full model; the basic model is left as it is.
	/// </summary>
	public void Recalc()
	{
		if (this._unit != null)
		{
			this._unit.Recalc();
		}
	}

	/// <summary>
	/// Comparison for sorting: fleet entries come first, then entries whose units record is ready
	/// for unlock, then ascending research sort value. If a is in the fleet and b is not, the
	/// values are 0 and 1, so the result is -1 and a sorts first. Both operands need a units record
	/// and research info under their names.
	/// </summary>
	public static int SortOp(VS2GenericSource a, VS2GenericSource b)
	{
		int aNotInFleet = (!a.isInFleet) ? 1 : 0;
		int bNotInFleet = (!b.isInFleet) ? 1 : 0;
		if (aNotInFleet == bNotInFleet)
		{
			// Mapping "not ready" to 1 puts ready entries first in ascending order.
			int aNotReady = (!a.player.units.Get(a.name).isReadyForUnlock) ? 1 : 0;
			int bNotReady = (!b.player.units.Get(b.name).isReadyForUnlock) ? 1 : 0;
			if (aNotReady != bNotReady)
			{
				return aNotReady.CompareTo(bNotReady);
			}
			return InfoGenericUnitResearch.Get(a.name, true).sort.CompareTo(InfoGenericUnitResearch.Get(b.name, true).sort);
		}
		return aNotInFleet.CompareTo(bNotInFleet);
	}
}
