/*
 * Analytics backend contract: Init with a channel config and an index, send events by id, then
 * Free.
 */
using System.Collections.Generic;

public interface ICibaAnalytics
{
    void Free();
    void Init(CibaChlCfg cfg, int index);
    void Event(CibaAnalyticsServerInterface interfaceType, int valueInt, string valueStr = "", float valueFloat = 0f, Dictionary<string, string> paramsDict = null);
}
