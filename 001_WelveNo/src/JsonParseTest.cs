/*
 * Parses a JSON text file once, then over 10000 frames rebuilds unit records from its genericUnits
 * array, one pass per frame, and logs any entry whose construction throws. OnClick starts the
 * coroutine. FillDataFromRsp does one pass, and DataGenericUnitEx reads one entry's short keys
 * into fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class JsonParseTest : MonoBehaviour
{
	public class DataGenericUnitEx : DataGenericUnit
	{
		public int id;

		public int blueprint;

		public List<int> driverInstall = new List<int>();

		public List<int> slotLevel = new List<int>();

		public Dictionary<int, DataDriver> drivers = new Dictionary<int, DataDriver>();

		private List<DataDriver> _driverList = new List<DataDriver>();

		public DataGenericUnitEx()
		{
		}

		/// <summary>
		/// Reads short keys: n, l and s fill the inherited name, level and star, and b fills the
		/// blueprint. The i and sl arrays are copied element by element as ints.
		/// </summary>
		public DataGenericUnitEx(JSONObject data)
		{
			id = (int)data["id"].n;
			name = data["n"].str;
			level = (int)data["l"].n;
			star = (int)data["s"].n;
			blueprint = (int)data["b"].n;
			JSONObject installJson = data["i"];
			for (int i = 0; i < installJson.Count; i++)
			{
				int install = (int)installJson[i].n;
				driverInstall.Add(install);
			}
			JSONObject slotLevelJson = data["sl"];
			for (int j = 0; j < slotLevelJson.Count; j++)
			{
				int slotLevelValue = (int)slotLevelJson[j].n;
				slotLevel.Add(slotLevelValue);
			}
			_driverList.Add(null);
			JSONObject driverJson = data["d"];
			for (int k = 0; k < driverJson.Count; k++)
			{
			}
		}
	}

	public const string dataTarget = "genericUnits";

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnClick()
	{
		StartCoroutine(StartTest());
	}

	private IEnumerator StartTest()
	{
		string jsonText = File.ReadAllText("D:\\json.txt");
		JSONObject dataRsp = new JSONObject(jsonText, -2, false, false);
		// Yielding after each pass spreads the 10000 passes over 10000 frames instead of running
		// them all in one frame.
		for (int number = 0; number < 10000; number++)
		{
			FillDataFromRsp(dataRsp, number);
			yield return null;
		}
	}

	public void FillDataFromRsp(JSONObject dataRsp, int number)
	{
		try
		{
			if (!dataRsp.HasField("genericUnits"))
			{
				return;
			}
			Debug.Log("第" + number + "次测试");
			JSONObject unitsJson = dataRsp["genericUnits"];
			for (int i = 0; i < unitsJson.Count; i++)
			{
				// The inner catch stops one bad entry from ending the pass, and logs that entry's
				// index with the whole array pretty-printed.
				try
				{
					DataGenericUnitEx item = new DataGenericUnitEx(unitsJson[i]);
				}
				catch (Exception ex)
				{
					Debug.Log("错误：" + ex.Message + ";  i=" + i + ":\n" + unitsJson.ToString(true));
				}
			}
		}
		catch (Exception)
		{
			Debug.Log("错误!!");
		}
	}
}
