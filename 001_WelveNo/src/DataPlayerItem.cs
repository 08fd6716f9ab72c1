/*
 * Holds one player item stack: an id, a sort key, and a name and amount kept inside CibaTP
 * wrappers behind properties. ToJsonObject uses the short keys id, n and a, and TP_Check forwards
 * the check to both wrappers.
 */
using UnityEngine;

//====================================
// player item data client side
//====================================

public class DataPlayerItem
{
	
	public int id;
	public float sort;
	
	private CibaTPString _name = new CibaTPString(string.Empty);
	public string name {
		get { return _name.value; }
		set { _name.value= value; }
	}
	private CibaTPInt _amount = new CibaTPInt(0, string.Empty);
	public int amount {
		get { return _amount.value; }
		set { _amount.value = value; }
	}
	
	public DataPlayerItem()
	{
	}
	
	public JSONObject ToJsonObject ()
	{
		var obj = JSONObject.obj;
		obj.AddField("id", id);
		obj.AddField("n", name);
		obj.AddField("a", amount);
		return obj;
	}
	
	public void TP_Check()
	{
		_name.TP_Check();
		_amount.TP_Check();
	}
}
