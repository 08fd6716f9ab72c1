/*
 * Represents one chip (芯片) held by a unit. Its name, quality, level and star are kept in CibaTP
 * wrapper types, and its id is a plain int. It is read from and written to JSON with the short
 * keys id, n, q, l and s, and CheckData compares an uploaded object on those same keys. The
 * derived values look up InfoDriver by name and are scaled by ConfigDriver.ValueFactor, indexed by
 * quality.
 */
using System;
using System.Xml.Serialization;

public class DataDriver : ICibaTPCheckable
{
    public int id;			// 芯片Id
	CibaTPString _name = new CibaTPString(string.Empty);
	CibaTPInt _level = new CibaTPInt(0, string.Empty);
	CibaTPInt _quality = new CibaTPInt(0, string.Empty);
	CibaTPInt _star = new CibaTPInt(0, string.Empty);
	public string name
	{
		set { _name.value = value; }
		get { return _name.value; }
	}
	public int quality
	{
		set { _quality.value = value; }
		get { return _quality.value; }
	}
	public int level
	{
		set { _level.value = value; }
		get { return _level.value; }
	}
	public int star
	{
		set { _star.value = value; }
		get { return _star.value; }
	}
 
    public DataDriver(JSONObject data)
	{
		id = (int)data["id"].n;
		name = data["n"].str;
		quality = (int)data["q"].n;
		level = (int)data["l"].n;
		star = (int)data["s"].n;
	}

	public DataDriver()
	{
	}
	
	// CibaTP防伪检测与修正
	public void TP_Check()
	{
		_name.TP_Check();
		_level.TP_Check();
		_quality.TP_Check();
		_star.TP_Check();
	}

	public JSONObject ToJsonObject()
	{
		JSONObject ret = JSONObject.obj;
		ret.AddField("id", id);
		ret.AddField("n", name);
		ret.AddField("q", quality);
		ret.AddField("l", level);
		ret.AddField("s", star);
		return ret;
	}

	public JSONObject ToJsonObject(int unitId)
	{
		JSONObject ret = JSONObject.obj;
		ret.AddField("unitId", unitId);
		ret.AddField("id", id);
		ret.AddField("n", name);
		ret.AddField("q", quality);
		ret.AddField("l", level);
		ret.AddField("s", star);
		return ret;
	}

	public JSONObject ToJsonObject_IdOnly()
	{
		JSONObject ret = JSONObject.obj;
		ret.AddField("id", id);
		return ret;
	}

	// 服务器检查客户端上传的数据是否一致
	public bool CheckData(JSONObject data)
	{
		if (name != data["n"].str)
		{
			return false;
		}

		if (quality != (int)data["q"].n)
		{
			return false;
		}

		if (level != (int)data["l"].n)
		{
			return false;
		}

		if (star != (int)data["s"].n)
		{
			return false;
		}

		return true;
	}

	public string desc {
		get {
			InfoDriver info = InfoDriver.Get(name);
			string text = CibaLocalization.FormatCore("Char", info.charType.ToString(), CharTypeValueHelper.Format(info.charType, value));
			// The second line is added only when charType2 is positive, and it is formatted from
			// value2.
			if (info.charType2 > 0)
			{
				text += "\n" + CibaLocalization.FormatCore("Char", info.charType2.ToString(), CharTypeValueHelper.Format(info.charType2, value2));	
			}
			return text;
		}
	}

	public InfoDriver info {
		get {
			return InfoDriver.Get(name);
		}
	}
	

	public float value {
		get {
			var info = InfoDriver.Get(name);
			// Each star counts as starUpAddFactor levels. At level 1 with no stars, levelAdd is 0
			// and the result is valueBase times the quality factor. quality must be a valid index
			// into ValueFactor.
			float levelAdd = level - 1 + ConfigPartGrowth.starUpAddFactor * star;
			return (info.valueBase + levelAdd * info.valueLevelAdd) * (float)ConfigDriver._.ValueFactor[quality];
		}
	}
 
	
	// 用于计算分值
	public float scoreAddPercent {
		get {
			var levelAdd = level - 1 + ConfigPartGrowth.starUpAddFactor * star;
			// The result is a percentage. DataGenericUnitEx.GetScore scales it per slot, sums it
			// over the installed slots and divides the total by 100.
			var ret = (float)ConfigGenericUnit._.ScoreDriverAddPercent + (levelAdd * (float)ConfigGenericUnit._.ScoreDriverLevelAddPercent);
			return ret * (float)ConfigDriver._.ValueFactor[quality];
		}
	}
 
	public int valueInt {
		get {
			return (int)value;
		}
	}
 
	public float value2 {
		get {
			var info = InfoDriver.Get(name);
			float levelAdd = level - 1 + ConfigPartGrowth.starUpAddFactor * star;
			return (info.valueBase2 + levelAdd * info.valueLevelAdd2) * (float)ConfigDriver._.ValueFactor[quality];
		}
	}
 
}
