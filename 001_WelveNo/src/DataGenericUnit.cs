/*
 * Holds a player's generic unit. The base type keeps name, level and star in CibaTP wrappers and
 * computes a score from them. DataGenericUnitEx adds an id, a blueprint count, per-slot chip
 * levels and installs, and the DataDriver objects it owns. Its JSON constructor loads all of these
 * and normalizes the install slots, and CheckData compares an uploaded copy field by field.
 * AddInList and Remove keep the drivers dictionary and the id-indexed _driverList in step, and
 * GetScore combines level, star and installed chips.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;
using System.Linq;

[XmlRoot("GenericUnit")]
public class DataGenericUnit : ICibaTPCheckable
{
	CibaTPString _name = new CibaTPString(string.Empty);
	CibaTPInt _level = new CibaTPInt(0, string.Empty);
	CibaTPInt _star = new CibaTPInt(0, string.Empty);

    public DataGenericUnit(string name, int level = 1, int star = 0)
    {
		this.name = name;
		this.level = level;
		this.star = star;
    }

    public DataGenericUnit()
    {

    }

    [XmlAttribute]
    public string name {
		get { return _name.value; }
        set { _name.value = value; }
    }

    [XmlAttribute]
    public int star {
        get { return _star.value; }
        set { _star.value = value; }
    }

    [XmlAttribute]
	public int level {
		get { return _level.value; }
        set { _level.value = value; }
    }

	// CibaTP防伪检测与修正
	public virtual void TP_Check()
	{
		_name.TP_Check();
		_level.TP_Check();
		_star.TP_Check();
	}

	// 计算等级分值
	public virtual int GetScore(PlayerData player, int count = 0)
	{
		float ret = (float)ConfigGenericUnit._.ScoreUnitBase;
		// Example: level 5 with star 0 gives 1 + 0.4, so ScoreUnitBase × 1.4, rounded up.
		ret *= 1f + ((level - 1) * 0.1f + star * 0.1f * ConfigPartGrowth.starUpAddFactor);
        return Mathf.CeilToInt(ret);
	}

	/// <summary>
	/// Uses the same formula as the instance GetScore; player and name are not used.
	/// </summary>
	public static int GetScore_(PlayerData player, string name, int level, int star)
	{
		float ret = (float)ConfigGenericUnit._.ScoreUnitBase;
		ret *= 1f + ((level - 1) * 0.1f + star * 0.1f * ConfigPartGrowth.starUpAddFactor);
        return Mathf.CeilToInt(ret);
	}
}

public class DataGenericUnitEx : DataGenericUnit
{
    public int id;
    [LuaInterface.NoToLua]
    public List<int> driverInstall = new List<int>();		// 已安装芯片Id列表
    [LuaInterface.NoToLua]
    public List<CibaTPInt> slotLevel = new List<CibaTPInt>();		// 芯片槽等级列表
    [LuaInterface.NoToLua]
	public Dictionary<int, DataDriver> drivers = new Dictionary<int, DataDriver>();		// 安装槽数据
    List<DataDriver> _driverList = new List<DataDriver>();		// 安装槽数据表，与drivers指向共同的DataDriver实例，芯片Id用作下标
    [LuaInterface.NoToLua]
    CibaTPInt _blueprint = new CibaTPInt(0, string.Empty);		// 蓝图数量

    public DataGenericUnitEx()
	{
	}
    
    /// <summary>
    /// Reads the keys id, n, l, s and b, then i (installed driver ids), sl (slot levels) and d
    /// (driver objects).
    /// </summary>
    public DataGenericUnitEx(JSONObject data) 
    {
		id = (int)data["id"].n;
		name = data["n"].str;
		level = (int)data["l"].n;
		star = (int)data["s"].n;
		blueprint = (int)data["b"].n;

		JSONObject install = data["i"];
		for (int i = 0; i < install.Count; ++i) {
			driverInstall.Add((int)install[i].n);
		}
		JSONObject slot = data["sl"];
		for (int i = 0; i < slot.Count; ++i) {
			slotLevel.Add(new CibaTPInt((int)slot[i].n, string.Empty));
		}

        // Index 0 stays null so that a driver id can be used directly as the list index.
        _driverList.Add(null);
        
		JSONObject drivers = data["d"];
		for (int i = 0; i < drivers.Count; ++i) {
			var driver = new DataDriver(drivers[i]);
			// Drivers unknown to InfoDriver are logged and dropped, and any install that points to
			// them is cleared below.
			if (!InfoDriver.Has(driver.name))
			{
				UnityEngine.Debug.LogError("A driver is not defined: " + driver.name);
				continue;
			}
			this.drivers.Add(driver.id, driver);

            while (_driverList.Count <= driver.id)
            {
                _driverList.Add(null);
            }

            _driverList[driver.id] = driver;
		}

		// Both lists are padded to InstallSlotCount, so every slot index below that count is
		// valid.
		while (driverInstall.Count < (int)ConfigDriver._.InstallSlotCount) {
			driverInstall.Add(0);
		}
		while (slotLevel.Count < (int)ConfigDriver._.InstallSlotCount) {
			slotLevel.Add(new CibaTPInt(0, string.Empty));
		}

		// A slot whose level is 0 or less is locked and cannot hold a chip. For example, slot
		// level 0 with install id 5 becomes 0. Install ids missing from drivers are also cleared,
		// so GetDriverSlotInstall's dictionary lookup succeeds for loaded data.
		for (int i = 0; i < driverInstall.Count; ++i) {
			if ((int)slotLevel[i] <= 0) {
				driverInstall[i] = 0;
			}

			if (driverInstall[i] > 0 && !this.drivers.ContainsKey(driverInstall[i])) {
				driverInstall[i] = 0;
			}
		}
    }

    [LuaInterface.NoToLua]
    public int blueprint {
        get { return _blueprint.value; }
        set { _blueprint.value = value; }
    }

	// CibaTP防伪检测与修正
	public override void TP_Check()
	{
		// Null entries, including index 0 and freed slots, are skipped.
		_driverList.ForEach(i => {if(i != null){ i.TP_Check(); } });
		_blueprint.TP_Check();

		base.TP_Check();
	}
	
	// 服务器检查客户端上传的数据是否一致
	bool _CheckDataMsg(JSONObject data, out string msg)
	{
        msg = "[check]: " + data.ToString() + "\n";
        msg += "[local]: name=" + name + "&";
        msg += "level=" + level + "&";
        msg += "star=" + star + "&";

		msg += "blueprint=" + blueprint + "&";

		for (int i = 0; i < slotLevel.Count; ++i) {
			msg += "slotLevel." + i + "=" + slotLevel[i] + "&";
		}

		for (int i = 0; i < _driverList.Count; ++i) {
            if (_driverList[i] != null) {
				msg += "driver." + i + "=" + _driverList[i].ToJsonObject().ToString() + "&";
            }
		}

		return false;
	}

	/// <summary>
	/// Checks n, l, s, b, the slot levels and then the drivers, stopping at the first mismatch. msg
	/// stays empty on success.
	/// </summary>
	public bool CheckData(JSONObject data, out string msg)
	{
        msg = string.Empty;

		if (name != data["n"].str)
		{
			return _CheckDataMsg(data, out msg);
		}

		if (level != (int)data["l"].n)
		{
			return _CheckDataMsg(data, out msg);
		}

		if (star != (int)data["s"].n)
		{
			return _CheckDataMsg(data, out msg);
		}

		if (blueprint != (int)data["b"].n)
		{
			return _CheckDataMsg(data, out msg);
		}
		
		List<int> slevel = new List<int>();
		JSONObject slot = data["sl"];
		for (int i = 0; i < slot.Count; ++i) {
			slevel.Add((int)slot[i].n);
		}
		// Uploaded slot levels are padded with zeros, as in the constructor, so a shorter array
		// can still match.
		while (slevel.Count < (int)ConfigDriver._.InstallSlotCount) {
			slevel.Add(0);
		}
		if (slotLevel.Count() == slevel.Count) {
			for (int i = 0; i < slotLevel.Count(); ++i) {
				if (slotLevel[i].value != slevel[i])
				{
					return _CheckDataMsg(data, out msg);
				}
			}			
		} else {
			return _CheckDataMsg(data, out msg);
		}

		JSONObject drivers = data["d"];
		// Each uploaded driver must exist locally and match. Local drivers missing from the upload
		// are not checked.
		for (int i = 0; i < drivers.Count; ++i) {
			var driverId = (int)drivers[i]["id"].n;
			DataDriver driver;
			if (!this.drivers.TryGetValue(driverId, out driver))
			{
				return _CheckDataMsg(data, out msg);
			}
			if (!driver.CheckData(drivers[i]))
			{
				return _CheckDataMsg(data, out msg);
			}
		}

		return true;
	}

	// 是否解锁
	public bool isUnlock {
		get { return level > 0; }
	}

	// 研发信息
	public InfoGenericUnitResearch research {
		get {
            return InfoGenericUnitResearch.Get(name, true);
		}
	}

	// 是否可解锁
	public bool isReadyForUnlock {
		get { return blueprint >= InfoGenericUnitResearch.Get(name, true).unlockCount && !isUnlock; }
	}

	// 解锁进度
	public string researchProgress {
		get {
            if (isUnlock) {
                return CibaLocalization.GetUI("ResearchComplete");
            }

			return blueprint + "/" + InfoGenericUnitResearch.Get(name, true).unlockCount;
		}
	}

	// 取指定芯片槽安装的芯片
	public DataDriver GetDriverSlotInstall(int slot) {

		// An empty or locked slot gives null. Otherwise the id is looked up in drivers, which
		// throws if the id is absent.
		if (driverInstall[slot] <= 0 || (int)slotLevel[slot] <= 0) {
			return null;
		}

		return drivers[driverInstall[slot]];
	}

	// 芯片槽是否解锁
	public bool IsDriverSlotUnLock(int slot) {
		if ((int)slotLevel[slot] > 0) {
			return true;
		}

		return false;
	}

	// 是否为未安装芯片
	public bool IsDriverSlotEmpty(int slot) {
		if (driverInstall[slot] == 0) {
			return true;
		}

		return false;
	}
	
	// 通过Id获取芯片数据
	public DataDriver GetDriver(int driverId) {
		return drivers[driverId];
	}

	public override int GetScore(PlayerData player, int count = 0)
	{
		// 基础分值
		float ret = (float)ConfigGenericUnit._.ScoreUnitBase;

		// 电脑单位，加上难度分补偿
		if (player != null && player.playerType == PlayerType.Computer) {
			if (VSUtils.IsBoss(name)) {
				ret = (float)ConfigGenericUnit._.ScoreComputerBossBase;
			} else if (VSUtils.IsElite(name)) {
				ret = (float)ConfigGenericUnit._.ScoreComputerEliteBase;
			}
		}

		// 等级和星级加成
		if (driverInstall != null) {
			// Example: with ScoreLevelAddRate at 0.05, level 3 and no stars, levelAdd is 2, so the
			// base is multiplied by 1.1.
			float levelAdd = (level - 1) + (star * ConfigPartGrowth.starUpAddFactor);
			ret *= 1f + (levelAdd * (float)ConfigGenericUnit._.ScoreLevelAddRate);

			// 芯片加成
			float driverAdd = 0;
			for (int i = 0; i < driverInstall.Count; ++i) {
				var slevel = (int)slotLevel[i];
				// Slot level 1 gives a factor of 1, and each further level adds
				// SlotLevelUpAttrAdd. Each chip's percentage is scaled by this factor and summed,
				// then the total is applied as a percent, so a sum of 20 multiplies the score by
				// 1.2.
				float slot = 1f + (slevel - 1) * (float)ConfigDriver._.SlotLevelUpAttrAdd;
				var driver = GetDriverSlotInstall(i);
				if (driver == null) {
					continue;
				}
				driverAdd += driver.scoreAddPercent * slot;
           }

			ret *= 1f + (driverAdd / 100);
		}

		// n台单位（三位数）组成的阵列，计算满员时分值后，乘以n台单位ConfigCruise.ArrayBuildPointBase[1][0]数除以阵列标准成员数。
		// 故该加权有需要所在阵列的数量，因此参数count>0时代表阵列的数量。
		// 阵列标准成员数=阵列HP/每台单位HP，100%整除，结果向下取整（我们强制限定了一种单位的阵列数量最少是3个）
		if (player != null && player.playerType == PlayerType.Computer && count > 0) {
			int build_count = ConfigCruise._.ArrayBuildPointBase.Get(1, 0);	// N台单位
			float stamCount = VSUtils.GetArrayStdCount(name, build_count);	// 阵列标准成员数
			float perc = (count / stamCount);
			// Example: count 3, standard count 4 and ret 313 give 234.75, which truncates to 234,
			// and ceil(23.4) × 10 = 240.
			ret = (int)(perc * ret);				// Lua的math.floor等价
            // 伪·向上取整到10的整数倍
            ret = Mathf.CeilToInt(ret / 10) * 10;
        }

		return Mathf.CeilToInt(ret);
	}

	public void AddInList(DataDriver driver)
	{
		int i = -1;
		// Picks the highest-index null slot above 0 for reuse, or appends a new slot if there is
		// none. For example, [null, A, null, B] gives id 2, and [null, A] also gives id 2 by
		// appending. The chosen id overwrites driver.id and must not already be a key in drivers.
		for (int k = 1; k < _driverList.Count; ++k) {
			if (_driverList[k] == null) {
				i = k;
			}
		}
		if (i <= 0) {
            i = _driverList.Count;
            _driverList.Add(null);
        }
        driver.id = i;

        drivers.Add(driver.id, driver);
		_driverList[driver.id] = driver;
	}

	// 从数据表移除数据，方便索引数组处理，但是要注意安装的地方也要移除，这里没有处理
	public bool Remove(DataDriver driver)
	{
		if (driver.id <= 0 || !drivers.ContainsKey(driver.id))
		{
			return false;
		}
		// The list keeps its length so other drivers' ids stay valid, and AddInList can reuse the
		// freed index. The id is then set to 0, so a second Remove returns false.
		_driverList[driver.id] = null;

		drivers.Remove(driver.id);

		driver.id = 0;

		return true;
	}

}
