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

		public DataGenericUnitEx(JSONObject data)
		{
			id = (int)data["id"].n;
			name = data["n"].str;
			level = (int)data["l"].n;
			star = (int)data["s"].n;
			blueprint = (int)data["b"].n;
			JSONObject jSONObject = data["i"];
			for (int i = 0; i < jSONObject.Count; i++)
			{
				int num = (int)jSONObject[i].n;
				driverInstall.Add(num);
			}
			JSONObject jSONObject2 = data["sl"];
			for (int j = 0; j < jSONObject2.Count; j++)
			{
				int item = (int)jSONObject2[j].n;
				slotLevel.Add(item);
			}
			_driverList.Add(null);
			JSONObject jSONObject3 = data["d"];
			for (int k = 0; k < jSONObject3.Count; k++)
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
		string text = File.ReadAllText("D:\\json.txt");
		JSONObject dataRsp = new JSONObject(text, -2, false, false);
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
			JSONObject jSONObject = dataRsp["genericUnits"];
			for (int i = 0; i < jSONObject.Count; i++)
			{
				try
				{
					DataGenericUnitEx item = new DataGenericUnitEx(jSONObject[i]);
				}
				catch (Exception ex)
				{
					Debug.Log("错误：" + ex.Message + ";  i=" + i + ":\n" + jSONObject.ToString(true));
				}
			}
		}
		catch (Exception)
		{
			Debug.Log("错误!!");
		}
	}
}
