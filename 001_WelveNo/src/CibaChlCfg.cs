/*
 * Reads the first text asset under the ChannelConfig resources folder as XML and fills the public
 * fields. These fields hold the channel and app names, the app URL, a bridge class name and a
 * name/value parameter table for the IAP, share and system-utils sections, parallel lists for any
 * number of Ads and Analytics sections, product prices and app settings. Init must run before the
 * getters or LoadAppConfigFromNet, because the download URL is built from appName, chlName and
 * appConfigVerison taken from the XML. LoadAppConfigFromNet then merges INI lines into the same
 * appConfig dictionary that the GetAppConfig methods read, so a downloaded value replaces a
 * bundled one with the same name.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections;

public class CibaChlCfg {
  /// <summary>
  /// Parallel lists: entry i of adsParamsList holds the Param elements of the Ads section whose
  /// bridge class name is entry i of adsClassNameList, and _Init appends to both in the same step.
  /// </summary>
  public List<string> adsClassNameList = new List<string>();
  public List<Dictionary<string, string>> adsParamsList = new List<Dictionary<string, string>>();
  public string iapClassName = string.Empty;
  public Dictionary<string, string> iapParams = new Dictionary<string, string>();
  /// <summary>
  /// _Init fills at most one of iapProducts and itemsPrice, depending on whether IAP/Product
  /// elements exist; either may stay null.
  /// </summary>
  public Dictionary<string, ChlCfgIAPProduct> iapProducts;
  public float[] itemsPrice;

  public List<string> analyticsClassNameList = new List<string>();
  public List<Dictionary<string, string>> analyticsParamsList = new List<Dictionary<string, string>>();

  public string shareClassName = string.Empty;
  public Dictionary<string, string> shareParams = new Dictionary<string, string>();

  public string systemUtilsClassName = string.Empty;
  public Dictionary<string, string> systemUtilsParams = new Dictionary<string, string>();

  public Dictionary<string, string> appConfig = new Dictionary<string, string>();
  /// <summary>
  /// Replaced by AppConfig/Version when present, and used as a path segment of the download URL
  /// unless it is empty.
  /// </summary>
  public string appConfigVerison = "Default";

  public string appName = string.Empty;
  public string appUrl = string.Empty;
  public string chlName = string.Empty;
  public string iapPriceSymbol = string.Empty;
  public string iapPriceUnitStr = string.Empty;
  /// <summary>
  /// Set after a successful download; later LoadAppConfigFromNet calls then skip the request and
  /// only invoke the finish callback.
  /// </summary>
  public bool isAppConfigFromNet = false;

  /// <summary>
  /// Finds the first Ads entry with exactly this bridge class name and returns its stored parameter
  /// table, so a caller's edits to it are seen by later callers; returns null when no such section
  /// was loaded.
  /// </summary>
  public Dictionary<string, string> GetAdsParams(string name) {
    int index = adsClassNameList.FindIndex((string n) => {
      return n == name;
    });
    if (index == -1) {
      return null;
    }
    return adsParamsList[index];
  }

  public string GetAppConfig(string name, string defaultValue = "") {
    if (appConfig.ContainsKey(name)) {
      return appConfig[name];
    }
    return defaultValue;
  }

  /// <summary>
  /// Gives defaultValue both when the name is missing and when int.Parse throws, e.g. "12" gives 12
  /// but "12.5" or "" gives the default.
  /// </summary>
  public int GetAppConfigInt(string name, int defaultValue = 0) {
    try {
      if (appConfig.ContainsKey(name)) {
        return int.Parse(appConfig[name]);
      }
    }
    catch (Exception e) {
      return defaultValue;
    }

    return defaultValue;
  }

  /// <summary>
  /// Only these seven exact spellings count as true; any other stored text, such as "TRUE" or "2",
  /// gives false, and defaultValue is used only when the name is absent.
  /// </summary>
  public bool GetAppConfigBool(string name, bool defaultValue = false) {
    if (appConfig.ContainsKey(name)) {
      string val = appConfig[name];
      return (val == "yes" || val == "Yes" || val == "true" || val == "True" || val == "on" || val == "On" || val == "1");
    }
    return defaultValue;
  }

  /// <summary>
  /// Decodes a string of flag characters where only '1' is true, position by position. The stored
  /// value wins where it has characters, and defaultFlag fills any positions past its end, so the
  /// result has the longer of the two lengths: stored "10" with default "0011" gives true, false,
  /// true, true.
  /// </summary>
  public bool[] GetAppConfigBoolFlag(string name, string defaultFlag) {
    if (appConfig.ContainsKey(name)) {
      string valFlag = appConfig[name];
      if (defaultFlag.Length > valFlag.Length) {
        bool[] flags = new bool[defaultFlag.Length];
        int i = 0;
        foreach (char c in valFlag.ToCharArray()) {
          flags[i] = (c == '1');
          ++i;
        }
        char[] defaultChars = defaultFlag.ToCharArray();
        for (; i < defaultChars.Length; ++i) {
          flags[i] = (defaultChars[i] == '1');
        }
        return flags;
      }
      else {
        bool[] flags = new bool[valFlag.Length];
        int i = 0;
        foreach (char c in valFlag.ToCharArray()) {
          flags[i] = (c == '1');
          ++i;
        }
        return flags;
      }
    }
    // Name absent: the result is defaultFlag decoded alone.
    bool[] dFlag = new bool[defaultFlag.Length];
    int j = 0;
    foreach (char c in defaultFlag.ToCharArray()) {
      dFlag[j] = (c == '1');
      ++j;
    }
    return dFlag;
  }

  /// <summary>
  /// Only resFiles[0] is parsed, so any other assets under ChannelConfig are ignored; if none
  /// exist, an error is logged and every field keeps its initial value.
  /// </summary>
  public void Init() {
    TextAsset[] resFiles = Resources.LoadAll<TextAsset>("ChannelConfig");
    if (resFiles == null || resFiles.Length == 0) {
      Debug.LogError("Load ChannlConfig fail !");
      return;
    }
    using (MemoryStream ms = new MemoryStream(resFiles[0].bytes)) {
      XmlDocument doc = new XmlDocument();
      doc.Load(ms);
      _Init(doc);
      doc = null;
    }
  }

  /// <summary>
  /// One IAP/Product element's attributes, stored in iapProducts under its id.
  /// </summary>
  public struct ChlCfgIAPProduct {
    public string id;
    public string payProductId;
    public float price;
  }

  /// <summary>
  /// Expects a CibaChannelConfig root with a ChannelName child, while AppName and AppURL are
  /// optional. Every parameter table is filled with Dictionary.Add, so a name attribute must not
  /// repeat within a section, or Add throws.
  /// </summary>
  private void _Init(XmlDocument doc) {
    XmlNode channelNode = doc.SelectSingleNode("/CibaChannelConfig");
    if (channelNode.SelectSingleNode("AppName") != null) {
      appName = channelNode.SelectSingleNode("AppName").InnerText;
    }
    else {
      // Without AppName, the product name with its spaces removed is used, e.g. "My Game" becomes
      // "MyGame", and this value ends up in the download URL.
      appName = Application.productName.Replace(" ", string.Empty);
    }
    chlName = channelNode.SelectSingleNode("ChannelName").InnerText;
    appUrl = (channelNode.SelectSingleNode("AppURL") == null) ? string.Empty : channelNode.SelectSingleNode("AppURL").InnerText;

    //iap
    XmlNode tmpNode = channelNode.SelectSingleNode("IAP/BridgeClassName");
    // Without an IAP bridge class, IAP params, prices and products are not read, even if present.
    if (tmpNode == null) {
      iapClassName = string.Empty;
    }
    else {
      iapClassName = tmpNode.InnerText;
      foreach (XmlNode iapParamNode in channelNode.SelectNodes("IAP/Param")) {
        XmlElement iapParamElement = (XmlElement)iapParamNode;
        iapParams.Add(iapParamElement.GetAttribute("name"), iapParamElement.InnerText);
      }
      
      //fixed price
      XmlElement pricesymbolElement = (XmlElement)channelNode.SelectSingleNode("IAP/PriceSymbol");
      if (pricesymbolElement != null) {
        iapPriceSymbol = pricesymbolElement.InnerText;
      }
      XmlElement priceunitEelemnt= (XmlElement)channelNode.SelectSingleNode("IAP/PriceUnitStr");
      if (priceunitEelemnt != null) {
        iapPriceUnitStr = priceunitEelemnt.InnerText;
      }
      //new way
      XmlNodeList productNodes = channelNode.SelectNodes("IAP/Product");
      // Products are added by id, so ids must be unique across IAP/Product elements.
      if (productNodes != null && productNodes.Count > 0) {
        iapProducts = new Dictionary<string, ChlCfgIAPProduct>();
        foreach (XmlNode productNode in productNodes) {
          XmlElement productElement = (XmlElement)productNode;
          ChlCfgIAPProduct prod = new ChlCfgIAPProduct {
            id=CibaXmlUtils.ReadAttrStr(productElement,"id",string.Empty),
            payProductId=CibaXmlUtils.ReadAttrStr(productElement,"payProductId",string.Empty),
            price=CibaXmlUtils.ReadAttrFloat(productElement,"price"),
          };
          iapProducts.Add(prod.id, prod);
        }
      }
      else { //旧的方式（注意：新旧不要共存）
        XmlNodeList itemsPriceNodes = channelNode.SelectNodes("IAP/ItemsPrice/Item");
        if (itemsPriceNodes != null && itemsPriceNodes.Count > 0) {
          // Prices are parsed in document order, and an item whose text does not parse stores 0,
          // e.g. "0.99", "abc" gives {0.99, 0}.
          itemsPrice = new float[itemsPriceNodes.Count];
        }
        int index = 0;
        foreach (XmlNode itemsPriceNode in itemsPriceNodes) {
          XmlElement outputPriceElement = (XmlElement)itemsPriceNode;
          try {
            itemsPrice[index] = float.Parse(outputPriceElement.InnerText, System.Globalization.CultureInfo.InvariantCulture);
          }
          catch (Exception e) {
            itemsPrice[index] = 0;
          }
          ++index;
        }

        // The mapping items are joined with commas in document order, e.g. A, B, C gives "A,B,C",
        // and stored under the iapParams key "itemsMapping", so no IAP Param may itself use that
        // name.
        string itemsMapping = string.Empty;
        int iIndex = 0;
        foreach (XmlNode itemsMappingNode in channelNode.SelectNodes("IAP/ItemsMapping/Item")) {
          XmlElement itemsMappingElement = (XmlElement)itemsMappingNode;
          itemsMapping += (iIndex == 0) ? itemsMappingElement.InnerText : "," + itemsMappingElement.InnerText;
          ++iIndex;
          ++iIndex;
        }
        if (itemsMapping != string.Empty) {
          iapParams.Add("itemsMapping", itemsMapping);
        }
      }
    }

    //ads
    foreach (XmlNode adsNode in channelNode.SelectNodes("Ads")) {
      XmlNode adsNameNode = adsNode.SelectSingleNode("BridgeClassName");
      if (adsNameNode != null) {
        adsClassNameList.Add(adsNameNode.InnerText);
        Dictionary<string, string> paramDic = new Dictionary<string, string>();
        foreach (XmlNode childNode in adsNode.SelectNodes("Param")) {
          XmlElement paramElement = (XmlElement)childNode;
          paramDic.Add(paramElement.GetAttribute("name"), paramElement.InnerText);
        }
        adsParamsList.Add(paramDic);
      }
    }

    // Same pairing as Ads, for the analytics lists.
    foreach (XmlNode analyticsNode in channelNode.SelectNodes("Analytics")) {
      XmlNode analyticsNameNode = analyticsNode.SelectSingleNode("BridgeClassName");
      if (analyticsNameNode != null) {
        analyticsClassNameList.Add(analyticsNameNode.InnerText);
        Dictionary<string, string> paramDic = new Dictionary<string, string>();
        foreach (XmlNode childNode in analyticsNode.SelectNodes("Param")) {
          XmlElement paramElement = (XmlElement)childNode;
          paramDic.Add(paramElement.GetAttribute("name"), paramElement.InnerText);
        }
        analyticsParamsList.Add(paramDic);
      }
    }

    //share node
    tmpNode = channelNode.SelectSingleNode("Share/BridgeClassName");
    if (tmpNode == null) {
      shareClassName = string.Empty;
    }
    else {
      shareClassName = tmpNode.InnerText;
      foreach (XmlNode shareParamNode in channelNode.SelectNodes("Share/Param")) {
        XmlElement shareParamElement = (XmlElement)shareParamNode;
        shareParams.Add(shareParamElement.GetAttribute("name"), shareParamElement.InnerText);
      }
    }

    //system utils node
    tmpNode = channelNode.SelectSingleNode("SystemUtils/BridgeClassName");
    if (tmpNode == null) {
      systemUtilsClassName = string.Empty;
    }
    else {
      systemUtilsClassName = channelNode.SelectSingleNode("SystemUtils/BridgeClassName").InnerText;
      foreach (XmlNode sysParamNode in channelNode.SelectNodes("SystemUtils/Param")) {
        XmlElement sysParamElement = (XmlElement)sysParamNode;
        systemUtilsParams.Add(sysParamElement.GetAttribute("name"), sysParamElement.InnerText);
      }
    }

    //appconfig node
    tmpNode = channelNode.SelectSingleNode("AppConfig");
    // Without an AppConfig element, the version stays "Default" and appConfig stays empty until a
    // download.
    if (tmpNode != null) {
      XmlNode verNode = channelNode.SelectSingleNode("AppConfig/Version");
      if (verNode != null) {
        appConfigVerison = verNode.InnerText;
      }
      foreach (XmlNode appConfigNode in channelNode.SelectNodes("AppConfig/Param")) {
        XmlElement appConfigElement = (XmlElement)appConfigNode;
        appConfig.Add(appConfigElement.GetAttribute("name"), appConfigElement.InnerText);
      }
    }
  }

  /// <summary>
  /// A coroutine to start after Init. The URL is prefix, then appName, then appConfigVerison unless
  /// it is empty, then chlName with ".ini", each separated by "/".
  /// </summary>
  public IEnumerator LoadAppConfigFromNet(string prefix = "https://appcfg.example/master/", bool useCertHandler = true, Action onLoadFinishCallback = null, Action onLoadFailCallback = null) {
    if (isAppConfigFromNet) {
      if (onLoadFinishCallback != null)
        onLoadFinishCallback();
      yield break;
    }

    string url = string.Empty;
    if (appConfigVerison == string.Empty) {
      url = prefix + appName + "/" + chlName + ".ini";
    }
    else {
      url = prefix + appName + "/" + appConfigVerison + "/" + chlName + ".ini";
    }

    UnityWebRequest www = UnityWebRequest.Get(url);

    yield return www.SendWebRequest();

    // On failure, appConfig is left unchanged and isAppConfigFromNet stays false, so a later call
    // tries again.
    if (www.isNetworkError || www.isHttpError) {
      if (onLoadFailCallback != null)
        onLoadFailCallback();
      Debug.Log(appName + "(" + appConfigVerison + ")@" + chlName + "\n" + url + "\nGet AppConfig INI fail " + www.error);
      www.Dispose();
    }
    else {
      Debug.Log(appName + "(" + appConfigVerison + ")@" + chlName + "\n" + url + "\nGet AppConfig INI OK :\n" + www.downloadHandler.text);
      isAppConfigFromNet = true;
      // Each line is trimmed, which also strips a trailing '\r'. Blank lines and lines starting
      // with '#' are skipped, as is any line without '=', such as a "[section]" header. The first
      // two pieces split on '=' give the name and value, each trimmed, e.g. "ads = on" stores "on"
      // under "ads".
      string[] propLines = www.downloadHandler.text.Split(new char[] { '\n' });
      foreach (string line in propLines) {
        string lineStr = line.Trim();
        if (lineStr.Length == 0 || lineStr[0] == '#') {
          continue;
        }
        string[] data = lineStr.Split(new char[] { '=' });
        if (data.Length < 2) {
          continue;
        }
        string name = data[0].Trim();
        string val = data[1].Trim();
        // Existing names are overwritten and new ones are added, so downloaded settings take
        // precedence over the bundled XML.
        if (appConfig.ContainsKey(name)) {
          appConfig[name] = val;
        }
        else {
          appConfig.Add(name, val);
        }
      }

      www.Dispose();

      // Reached only on success; failures invoke only the fail callback.
      if (onLoadFinishCallback != null)
        onLoadFinishCallback();
    }
  }
}
