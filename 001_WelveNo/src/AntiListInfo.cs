/*
 * Builds the eight anti values for a part or weapon. A base array is filled by summing rows of a
 * static table chosen by the bits of a DamageType mask, and characteristic bonuses are then loaded
 * slot by slot. Apply writes the per-slot totals into an AntiList. The summed rows are cached per
 * mask in a static dictionary shared by every instance. LoadCharSimpleUnit first adds talent-tech
 * characteristics to the part and then runs the same LoadChar.
 */
using System.Collections.Generic;


public class AntiListInfo
{
	public PartAttributePercentArrayAnti anti = new PartAttributePercentArrayAnti(0f);

	public int length
	{
		get
		{
			return AntiList.length;
		}
	}

	public void ToInfoText(PartInfoCollector pi)
	{
		if (anti.valid)
		{
			pi.Add(anti);
		}
	}

	public void Apply(AntiList list)
	{
		for (int i = 0; i < AntiList.length; i++)
		{
			list.antiList[i] = anti.GetTotal(i);
		}
	}

	public void Clear()
	{
		anti.Clear();
	}

	/// <summary>
	/// Row i is added when bit i of the mask is set. Row 0 is all zeros and rows 1 to 8 each put
	/// 100 in one slot. For a mask with bits 1 and 9 set, the sum is 100,-50,50,0,-25,-50,25,50.
	/// </summary>
	static float[][] damageTypeList = {
		new float[AntiList.length],
		new float[]{100f, 0f, 0f,0f,0f,0f,0f,0f},
		new float[]{0f, 100f, 0f,0f,0f,0f,0f,0f},
		new float[]{0f, 0f, 100f,0f,0f,0f,0f,0f},
		new float[]{0f, 0f, 0f, 100f,0f,0f,0f,0f},
		new float[]{0f, 0f, 0f, 0f, 100f,0f,0f,0f},
		new float[]{0f, 0f, 0f, 0f, 0f, 100f,0f,0f},
		new float[]{0f, 0f, 0f, 0f, 0f, 0f, 100f,0f},
		new float[]{0f, 0f, 0f, 0f, 0f, 0f, 0f, 100f},
		new float[]{0f, -50f, +50f, 0f,-25f,-50f, +25f,+50f},
		new float[]{0f, 0f, 0f, 0f,+50f,-50f,-75f,0f},
		new float[]{0f, +50f, 0f,-50f,-25f, 100f, -25f,-25f},
		new float[]{0f, 0f, -50f, +50f,-25f,-50f,+75f,+25f},
		new float[]{25f,25f,25f, 25f,+25f,0f,0f,+25f},
	};
	static Dictionary<DamageType, float[]> _baseCache = new Dictionary<DamageType, float[]>();

	/// <summary>
	/// On a cache miss, the list is zeroed and accumulated alongside a fresh array, and that array
	/// is then cached. On a hit, the cached sums are copied element by element, so the list never
	/// holds the cached array itself.
	/// </summary>
	public static void ApplyDefaultBase(AntiList list, DamageType damageType)
	{
		float[] curSumArray;
		if (!_baseCache.TryGetValue(damageType, out curSumArray))
		{
			curSumArray = new float[AntiList.length];
			for (int i = 0; i < AntiList.length; i++)
			{
				list.antiList[i] = 0f;
				curSumArray[i] = 0f;
			}
			// Only bits 0 to 13 are read, one per table row; any higher bits in the mask have no
			// effect.
			for (int i = 0; i < AntiList.damageTypeCount; i++)
			{
				if ((damageType & (DamageType)(1 << i)) != 0)
				{
					for (int j = 0; j < AntiList.length; j++)
					{
						curSumArray[j] += damageTypeList[i][j];
						list.antiList[j] += damageTypeList[i][j];
					}
				}
			}
			_baseCache.Add(damageType, curSumArray);
		}
		else
		{
			for (int i = 0; i < AntiList.length; i++)
			{
				list.antiList[i] = curSumArray[i];
			}
		}

	}

	/// <summary>
	/// 载入base, PartImp..
	/// </summary>
	public void LoadBase(DamageType damageType)
	{
		// Uses the same summation and cache as ApplyDefaultBase, but writes into the attribute's
		// base array instead of an AntiList.
		float[] curSumArray;
		if (!_baseCache.TryGetValue(damageType, out curSumArray))
		{
			curSumArray = new float[AntiList.length];
			for (int i = 0; i < AntiList.length; i++)
			{
				anti.baseArray[i] = 0f;
				curSumArray[i] = 0f;
			}
			for (int i = 0; i < AntiList.damageTypeCount; i++)
			{
				if ((damageType & (DamageType)(1 << i)) != 0)
				{
					for (int j = 0; j < AntiList.length; j++)
					{
						curSumArray[j] += damageTypeList[i][j];
						anti.baseArray[j] += damageTypeList[i][j];
					}
				}
			}
			_baseCache.Add(damageType, curSumArray);
		}
		else
		{
			for (int i = 0; i < AntiList.length; i++)
			{
				anti.baseArray[i] = curSumArray[i];
			}
		}

	}

	public void LoadCharSimpleUnit(Part part, DamageType damageType)
	{
		// The bonus is the tech definition's value times the current tech value. With no
		// definition, no characteristic is added, but LoadChar still runs.
		var techValue = VSWorldData.talentTech.GetTech(VSTalentTechType.CommonAntiDamageAdd);
		var info = VSTalentTechDefine.Get(VSTalentTechType.CommonAntiDamageAdd);
		if (info != null)
		{
			var add = info.value * techValue;
			// Each of bits 1 to 4 that is set adds one global characteristic of type
			// CharType.WeaponAntiMini offset by i-1, all with the same amount. A mask with bits 1
			// and 3 set adds two characteristics.
			for (int i = 1; i <= 4; i++)
			{
				if ((damageType & (DamageType)(1 << i)) != 0)
				{
					var type = CharType.WeaponAntiMini + i - 1;
					var c = new Characteristic(TalentTechCharProvider.inst, type, add, CharScope.Global, TalentTechCharProvider.Remark());
					part.charList.Add(c);
				}
			}
		}

		LoadChar(part);
	}

	/// <summary>
	/// 载入force,会在part/weapon层进行计算, 调用必须在part完成char载入后, 和UnitSp...
	/// </summary>
	public void LoadChar(Part part)
	{
		// Slots 0 to 4 also take the WeaponAntiAllHull characteristic on top of their own type;
		// slots 5 to 7 take only their own.
		anti.LoadChar(part, 0, CharType.WeaponAntiMini, CharType.WeaponAntiAllHull);
		anti.LoadChar(part, 1, CharType.WeaponAntiLight, CharType.WeaponAntiAllHull);
		anti.LoadChar(part, 2, CharType.WeaponAntiMiddle, CharType.WeaponAntiAllHull);
		anti.LoadChar(part, 3, CharType.WeaponAntiHeavy, CharType.WeaponAntiAllHull);
		anti.LoadChar(part, 4, CharType.WeaponAntiSuper, CharType.WeaponAntiAllHull);
		anti.LoadChar(part, 5, CharType.WeaponAntiBuilding);
		anti.LoadChar(part, 6, CharType.WeaponAntiShield);
		anti.LoadChar(part, 7, CharType.WeaponAntiArmor);
	}


}
