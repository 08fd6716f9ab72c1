/*
 * Gives empty, overridable Init, Free and Event methods, so a channel without analytics accepts
 * every call and does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CibaAnalyticsBase: ICibaAnalytics {
	public CibaAnalyticsBase(){
	}

	public virtual void Init (CibaChlCfg cfg, int index){
	}

	public virtual void Free () {
	}

	public virtual void Event (CibaAnalyticsServerInterface interfaceType, int valueInt, string valueStr = "", float valueFloat = 0f, Dictionary<string, string> paramsDict = null){
	}
}
