/*
 * Keeps a network clock in static fields. Init creates one persistent instance that fetches a JSON
 * timestamp over HTTP, and Update then advances time by unscaled frame time while the status is
 * Valid or InResync. A failed request or parse sets retry, and Update requests again after 3
 * seconds until the retry count runs out. Otherwise it re-syncs every autoResyncTime seconds while
 * Valid, and again whenever the app resumes.
 */
using UnityEngine;
using System;
using System.Collections;


public class CibaNetworkTime_ExtenServer : MonoBehaviour
{
	/// <summary>
	/// A sentinel value; IsNoInitTime compares only its year.
	/// </summary>
	public static DateTime NO_INIT_DATETIME = new DateTime(1888, 8, 8);
	//断线重连次数
	public static int tryCount = 10;
	//断线重连开始标记
	public static bool retry = false;
	//断线重连时间
	public static float retryDelay = 0;
	//共享系统时间实例
	static CibaNetworkTime_ExtenServer _instance = null;
	public enum Status
		{
			NoInit,
			Unknown,
			Valid,//有效的
			InResync,
			Error
		}
	
	//服务器时间转换状态
	public static Status status;
	
	//应用启动后，服务器上的准确的网络时间
	public static DateTime networkTime;
	//根据systemTime推算的当前网络时间
	public static DateTime time;
	
	/// <summary>
	/// Starts at 0, so the first Update with no retry pending triggers a re-sync if the status is
	/// already Valid.
	/// </summary>
	float _autoResyncTimer;
	
	//测试时间服务器
	string timeURL = "http://api.m.taobao.com/rest/api3.do?api=mtop.common.getTimestamp";

	/// <summary>
	/// 3分钟自动校正一次
	/// </summary>
	public static float autoResyncTime = 3 * 60f;
	
	public CibaNetworkTime_ExtenServer()
	{
	}

	public static bool IsNoInitTime(DateTime time)
	{
		if(time.Year == 1888)
		{
			return true;
		}
		return false;
	}

	public static bool isStateOK
	{ 
		get { return status == Status.Valid || status == Status.InResync; }
	}
	
	public static void SyncTime()
	{
		// When no instance exists, Init already starts one sync, so this call starts a second one.
		if (_instance == null) {
			Init();
		}
		_instance.StartCoroutine (_instance._SyncTime ());
	}

	public static void Init()
	{
		if (_instance == null) {
			var go = new GameObject ("CibaNetworkTime");
			var nt = go.AddComponent<CibaNetworkTime_ExtenServer> ();
			_instance = nt;
			
			status = Status.NoInit;
			_instance.StartCoroutine (_instance._SyncTime ());
			
			DontDestroyOnLoad (go);
		} else {
			_instance.StartCoroutine (_instance._SyncTime ());
		}
	}
	
	IEnumerator _SyncTime()
	{
		// The first sync moves NoInit to Unknown, and a re-sync moves Valid to InResync. Success
		// sets Valid, while failure leaves these states as they are.
		if (status == Status.NoInit)
		{
			status = Status.Unknown;
		}
		else if(status == Status.Valid)
		{
			status = Status.InResync;
		}
		
		DateTime n1 = DateTime.Now;
		WWW www = new WWW(timeURL);
	
		yield return www;
		
		if (www.error != null) 
		{
			retry = true;
			retryDelay = 3f;
			Debug.Log("NetworkTime Get Fail");
			yield break;
		}

		if (string.IsNullOrEmpty (www.text)) {
			retry = true;
			retryDelay = 3f;
			Debug.Log("NetworkTime Get Fail");
			yield break;
		}
		
		DateTime n2 = DateTime.Now;
		int diff = n2.Subtract (n1).Milliseconds;
		
		try {
			LitJson.JsonData _json = LitJson.JsonMapper.ToObject(www.text);
			//API返回一个json串
			string timestamp = _json["data"]["t"].ToString();
			DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			// The value is read as milliseconds since the Unix epoch; appending four zeros
			// multiplies it by 10,000, giving 100-nanosecond ticks for TimeSpan.
			long lTime = long.Parse(timestamp + "0000");
			TimeSpan toNow = new TimeSpan(lTime);
			time = networkTime = dtStart.Add(toNow);		
		} 
		catch (Exception ee) 
		{
			retry = true;
			retryDelay = 3f;
			Debug.Log("NetworkTime parse data error:" + ee.Message);
			yield break;
		}
		status = Status.Valid;
	}
	
	//source:2006-01-03 11:22:33 转换成一个时间格式
	DateTime SplitTime(string dateTime) {
        dateTime = dateTime.Replace ("-","|");
        dateTime = dateTime.Replace (" ","|");
        dateTime = dateTime.Replace (":","|");
        int  year, month ,day,hour,min,sec;
        // Needs at least six numeric fields once the separators become '|'. Fewer fields throw an
        // index error, and non-numbers throw a format error.
        string [] time = dateTime.Split('|');
        
        year = int.Parse(time[0]);
        month = int.Parse(time[1]);
        day = int.Parse(time[2]);
        hour = int.Parse(time[3]);
        min = int.Parse(time[4]);
        sec = int.Parse(time[5]);
        
        DateTime dt = new DateTime(year, month, day, hour, min, sec);
        return  dt;
    }
    //切到前台，如果有效，进行网络状态校验 切换化后台不用管
	void OnApplicationPause(bool appPause)
	{
		if(!appPause)
			StartCoroutine(_SyncTime());	
	}

	void OnApplicationFocus(bool focus)
	{
	}


	void Update()
	{
		if (status == Status.Error) 
			return;
		
		if (retry) {
			retryDelay -= Time.unscaledDeltaTime;
			if (retryDelay < 0) {
				tryCount--;
				// Once the count drops below zero the status becomes Error, but the sync started
				// on this same step can still set Valid if it succeeds.
				if (tryCount < 0) {
					status = Status.Error;
				}
				StartCoroutine (_SyncTime ());
				retry = false;
				retryDelay = 3f;
			}
		} else {
			_autoResyncTimer -= Time.unscaledDeltaTime;
			if (_autoResyncTimer <= 0) {
				if (status == Status.Valid) {
					StartCoroutine (_SyncTime ());
				}
				_autoResyncTimer += autoResyncTime;
			}
		}

		//跑逻辑
		if (isStateOK) {
			time = time.AddSeconds (Time.unscaledDeltaTime);
		}
	}	
}
