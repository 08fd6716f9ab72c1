/*
 * Loads localized strings from XML language files and serves them by file id, group and entry
 * name, with placeholder formatting and markup conversion. InitEnv picks the language and sets up
 * one dictionary per file. LoadFromResources and then, optionally, LoadFromURAssetBundle fill
 * those dictionaries through _LoadDoc, which cleans each entry and converts its markup as it is
 * stored. Lookups fall back from the requested group to the file's "Default" group and then to
 * Common's "Default". CibaTextLocalize waits until loading has finished without error, then
 * applies a localized font and text to a UI Text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Xml;

public class CibaLocalization
{
    /// <summary>
    /// File ids, used as indexes into m_LangDicts; 0 to 3 match the four fixed files that InitEnv
    /// adds, and user-defined files start at UseDefineStart (4).
    /// </summary>
    public const int Common = 0;
    public const int UI = 1;
    public const int Core = 2;
    public const int Scene = 3;
    public const int UseDefineStart = 4;

    /// <summary>
    /// 语言文件id
    /// </summary>
    public class iType
    {
        public const int eUnitDesc = Core;
    }

    /// <summary>
    /// One entry per language file, in the same order as m_LangFiles; each maps group name to entry
    /// name to the finished string. It is null until InitEnv runs.
    /// </summary>
    protected static List<Dictionary<string, Dictionary<string, string>>> m_LangDicts;

    public static string sceneName { get; set; }

    public static string langDir { get { return _langDir; } }

    public static string langName { get { return _langName; } }

    public static string langTypeName { get { return _langTypeName; } }

    public static bool initFromAssetBundle { get { return _initFromAssetBundle; } }

    public static bool initFromResources { get { return _initFromResources; } }

    public static List<string> langFileNames { get { return m_LangFiles; } }

    public static string badWordFileName { get { return _badWordFileName; } }

    public static bool initializeAndNoError
    {
        // With resources only, it needs just the resource load; once an asset bundle load has
        // started, that load must have finished too. LoadFromResources resets _useAssetBundle, so
        // it has to run before LoadFromURAssetBundle for the bundle to count.
        get { return _initFromResources && !_error && (_useAssetBundle == false || (_useAssetBundle && _initFromAssetBundle)); }
    }

    public static bool initialize
    {
        get { return _initFromResources && (_useAssetBundle == false || (_useAssetBundle && _initFromAssetBundle)); }
    }

    public static bool error { get { return _error; } }

    public static CibaBadWordMask badWordMask = new CibaBadWordMask();

    protected static List<string> m_LangFiles = new List<string>();
    protected static string _langName = string.Empty;
    protected static string _langTypeName = string.Empty;
    protected static string _badWordFileName = string.Empty;

    protected static bool _error = false;
    protected static bool _initFromResources = false;
    protected static bool _initFromAssetBundle = false;

    protected static bool _useAssetBundle = false;

    protected static string _langDir = "Data/Lang";
    protected static SystemLanguage _defaultLang = SystemLanguage.English;

    /// <summary>
    /// Converts bracket markup into Unity rich-text tags. The fixed tags are replaced before the
    /// generic [c=...] and [s=...] patterns. Every closing colour tag becomes &lt;/color&gt;, so
    /// nesting is not checked. Example: "[c=red]Hi[/c] [s=24]x[/s]" becomes
    /// "&lt;color=red&gt;Hi&lt;/color&gt; &lt;size=24&gt;x&lt;/size&gt;". A size with non-digits,
    /// such as [s=big], stays as written.
    /// </summary>
    public static string RichTextTransHyper(string str)
    {
        string s = str.Trim();

        s = s.Replace("[n]", "\n");
        s = s.Replace("[i]", "<i>");
        s = s.Replace("[/i]", "</i>");
        s = s.Replace("[b]", "<b>");
        s = s.Replace("[/b]", "</b>");
        s = s.Replace("[cp]", "<color=yellow>");
        s = s.Replace("[/cp]", "</color>");

        s = s.Replace("[cq0]", "<color=#AFAFAFFF>");
        s = s.Replace("[cq1]", "<color=#84D11FFF>");
        s = s.Replace("[cq2]", "<color=#2B61FFFF>");
        s = s.Replace("[cq3]", "<color=#9900ffff>");
        s = s.Replace("[cq4]", "<color=#db33dcff>");
        s = s.Replace("[cq5]", "<color=#ffea03ff>");
        s = s.Replace("[cq6]", "<color=#ff9800ff>");
        s = s.Replace("[cq7]", "<color=#ff2828ff>");
        s = s.Replace("[cq8]", "<color=#03fff3ff>");
        s = s.Replace("[cq9]", "<color=#a7a6ffff>");

        s = s.Replace("[/cq]", "</color>");

        s = s.Replace("[ck]", "<color=#00FF00FF>");
        s = s.Replace("[/ck]", "</color>");

        s = s.Replace("[c1]", "<color=#E7E780FF>");
        s = s.Replace("[/c1]", "</color>");
        s = s.Replace("[line]", "<color=#0096CFFF>-----------------------------------------------------</color>");
        s = s.Replace("[p]", "    ");
        s = s.Replace("[c2]", "<color=#A8FAFDFF>");
        s = s.Replace("[/c2]", "</color>");

        s = Regex.Replace(s, @"\[c=(.+?)\]", "<color=$1>");
        s = s.Replace("[/c]", "</color>");
        s = Regex.Replace(s, @"\[s=([0-9]+)\]", "<size=$1>");
        s = s.Replace("[/s]", "</size>");


        return s;
    }

    /// <summary>
    /// Handles only a subset of the hyper tags: line breaks, italics, bold, generic colour and
    /// size, and [p] indentation. Quality codes like [cq3] pass through unchanged.
    /// </summary>
    public static string RichTextTrans(string str)
    {
        string s = str.Trim();
        s = s.Replace("[n]", "\n");
        s = s.Replace("[i]", "<i>");
        s = s.Replace("[/i]", "</i>");
        s = s.Replace("[b]", "<b>");
        s = s.Replace("[/b]", "</b>");
        s = Regex.Replace(s, @"\[c=(.+?)\]", "<color=$1>");
        s = s.Replace("[/c]", "</color>");
        s = Regex.Replace(s, @"\[s=([0-9]+)\]", "<size=$1>");
        s = s.Replace("[/s]", "</size>");
        s = s.Replace("[p]", "    ");
        return s;
    }

    /// <summary>
    /// Trims the whole string, then drops spaces, tabs and carriage returns that start each line.
    /// Example: "a\n   b" becomes "a\nb". A newline seen while skipping is kept and ends the
    /// skipping, so in "a\n \n  b" the indent before b survives.
    /// </summary>
    public static string LineTrim(string str)
    {
        str = str.Trim(new[] { ' ', '\t', '\n', '\r' });
        var pc = new char[str.Length];
        int j = 0;
        bool _needTrim = false;
        for (int i = 0; i < str.Length; i++)
        {
            if (_needTrim)
            {
                if (str[i] != ' ' && str[i] != '\t' && str[i] != '\r')
                {
                    _needTrim = false;
                    pc[j++] = str[i];
                }
            }
            else
            {
                if (str[i] == '\n')
                {
                    _needTrim = true;
                    pc[j++] = str[i];
                }
                else
                {
                    pc[j++] = str[i];
                }
            }
        }
        return new string(pc, 0, j);
    }

    public static string SelfRefTrans(string str)
    {
        var mc = Regex.Matches(str, @"@(.*?)@");
        string s = str;
        foreach (Match matchitem in mc)
        {
            var group = matchitem.Groups;
            var key = group[1].Value;
            var keys = key.Split('.');
            string v = string.Empty;
            if (keys.Length == 1)
                v = Get(keys[0]);
            else if (keys.Length == 2)
                v = Get(keys[0], keys[1]);
            else if (keys.Length == 3)
            {
                // During loading, only files and entries stored before this one can resolve,
                // because the dictionaries fill in file order and entry order.
                int langid = m_LangFiles.FindIndex(l => l == keys[0]);
                v = Get(langid, keys[1], keys[2]);
            }
            s = s.Replace("@" + key + "@", v);
        }
        return s;
    }

    protected static ICibaConfigInlineIcon confingInlineIcon;

    public static string InlineIconTrans(string str)
    {
        if (confingInlineIcon == null)
        {
            return str;
        }
        // Matches [$name] tokens. A token is replaced only when the icon config returns non-empty
        // text; otherwise it stays in the string as written.
        var mc = Regex.Matches(str, @"\[\$(.*?)\]");
        string s = str;
        foreach (Match matchitem in mc)
        {
            var group = matchitem.Groups;
            var keys = group[1].Value;
            var n = confingInlineIcon.GetIconText(keys);
            if (n != null && n != string.Empty)
            {
                s = s.Replace("[$" + keys + "]", n);
            }
        }
        return s;
    }

    /// <summary>
    /// Lookup order is: the group in the requested file, then that file's "Default" group, then
    /// Common's "Default" group. A miss, a bad file id, or a call before InitEnv logs a warning and
    /// returns a marker such as "%1-Btn-Ok%".
    /// </summary>
    public static string Get(int langFileId, string type, string name)
    {
        try { return m_LangDicts[langFileId][type][name]; }
        catch
        {
            try { return m_LangDicts[langFileId]["Default"][name]; }
            catch
            {
                try { return m_LangDicts[0]["Default"][name]; }
                catch { }
            }
            Debug.LogWarning(string.Format("<{0}><{1}><{2}> lang dict no found", langFileId >= 0 && langFileId < m_LangFiles.Count ? m_LangFiles[langFileId] : langFileId.ToString(), type, name));
            return string.Format("%{0}-{1}-{2}%", langFileId, type, name);
        }
    }

    /// <summary>
    /// Looks only in the exact file and group, with no fallback and no warning.
    /// </summary>
    public static string GetEmptyIfNull(int langFileId, string type, string name)
    {
        try { return m_LangDicts[langFileId][type][name]; }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// access Common(0) lang
    /// </summary>
    public static string Get(string type, string name)
    {
        return Get(Common, type, name);
    }

    /// <summary>
    /// "Default" type of Common(0)
    /// </summary>
    public static string Get(string name)
    {
        return Get(Common, "Default", name);
    }

    /// <summary>
    /// access UI(1) lang
    /// </summary>
    public static string GetUI(string type, string name)
    {
        return Get(UI, type, name);
    }

    /// <summary>
    /// sceneName type of UI(1)
    /// </summary>
    public static string GetUI(string name)
    {
        return Get(UI, sceneName, name);
    }

    /// <summary>
    /// access Core(2) lang
    /// </summary>
    public static string GetCore(string type, string name)
    {
        return Get(Core, type, name);
    }

    /// <summary>
    /// access Scene(3) lang
    /// </summary>
    public static string GetScene(string type, string name)
    {
        return Get(Scene, type, name);
    }

    /// <summary>
    /// sceneName type of Scene(3)
    /// </summary>
    public static string GetScene(string name)
    {
        return Get(Scene, sceneName, name);
    }

    public static string FormatSceneType(string type, string name, params object[] args)
    {
        return Format(Scene, type, name, args);
    }

    public static string FormatScene(string name, params object[] args)
    {
        return Format(Scene, sceneName, name, args);
    }

    public static string FormatUIType(string type, string name, params object[] args)
    {
        return Format(UI, type, name, args);
    }

    public static string FormatUI(string name, params object[] args)
    {
        return Format(UI, sceneName, name, args);
    }

    public static string FormatCore(string type, string name, params object[] args)
    {
        return Format(Core, type, name, args);
    }

    public static string Format(string type, string name, params object[] args)
    {
        return Format(Common, type, name, args);
    }

    public static string FormatType(string type, string name, params object[] args)
    {
        return Format(Common, type, name, args);
    }

    public static string Format(string name, params object[] args)
    {
        return Format(Common, "Default", name, args);
    }

    /// <summary>
    /// The placeholders are indexed and filled from args. If the string has an index beyond args,
    /// string.Format throws, and the catch returns the same marker as a missing entry.
    /// </summary>
    public static string Format(int langFileId, string type, string name, params object[] args)
    {
        try
        {
            var str = Get(langFileId, type, name);
            return string.Format(str, args);
        }
        catch
        {
            Debug.LogWarning(string.Format("<{0}><{1}><{2}> lang dict no found", m_LangFiles[langFileId], type, name));
            return string.Format("%{0}-{1}-{2}%", langFileId, type, name);
        }
    }

    /// <summary>
    /// Fills named placeholders such as {atk} or {atk:F1}. Each key is rewritten to index 0 so that
    /// string.Format can apply the format spec. Values arrive as strings and are parsed as float
    /// for numeric specs.
    /// </summary>
    public static string Format(int langFileId, string type, string name, Dictionary<string, string> formatDict)//format replace use {key} 
    {
        try
        {
            var str = Get(langFileId, type, name);
            foreach (var item in formatDict)
            {
                var mc = Regex.Matches(str, @"{" + item.Key + @"(:.+?)?}");
                foreach (Match matchitem in mc)
                {
                    var group = matchitem.Groups;
                    var key = group[0].Value.Replace(item.Key, "0");
                    // ":N0" must be tested before ":N" so whole-number formats get an int.
                    // Example: "{gold:N0}" with "1234.7" becomes "{0:N0}" with 1234, shown with
                    // group separators.
                    if (key.Contains(":D") || key.Contains(":N0"))
                        str = str.Replace(group[0].Value, string.Format(key, (int)float.Parse(item.Value)));
                    else if (key.Contains(":N") || key.Contains(":F") || key.Contains(":P"))
                        str = str.Replace(group[0].Value, string.Format(key, float.Parse(item.Value)));
                    else if (key.EndsWith(":%"))
                        str = str.Replace(group[0].Value, string.Format(key.Replace(":%", ":P1"), float.Parse(item.Value)));
                    else if (key.EndsWith(":A"))
                    {
                        // ":A" skips string.Format and uses CibaAmount's abbreviated text for the
                        // truncated integer value.
                        int val = (int)float.Parse(item.Value);
                        str = str.Replace(group[0].Value, new CibaAmount(val).Abbreviate().ToString());
                    }
                    else
                        str = str.Replace(group[0].Value, string.Format(key, item.Value));
                }

            }
            return str;
        }
        catch
        {
            Debug.LogWarning(string.Format("<{0}><{1}><{2}> lang dict no found", m_LangFiles[langFileId], type, name));
            return string.Format("%{0}-{1}-{2}%", langFileId, type, name);
        }
    }

    /// <summary>
    /// Replaces each whole placeholder, format spec included, with the raw value, so no numeric
    /// formatting is applied. Example: "{atk:F1}" with "12.345" gives "12.345".
    /// </summary>
    public static string FormatGainedAttr(int langFileId, string type, string name, Dictionary<string, string> formatDict)//format replace use {key} 
    {
        try
        {
            var str = Get(langFileId, type, name);
            foreach (var item in formatDict)
            {
                Regex regex = new Regex(@"{" + item.Key + @"(:.+?)?}");
                str = regex.Replace(str, item.Value);
            }
            return str;
        }
        catch
        {
            Debug.LogWarning(string.Format("<{0}><{1}><{2}> lang dict no found", m_LangFiles[langFileId], type, name));
            return string.Format("%{0}-{1}-{2}%", langFileId, type, name);
        }
    }

    /// <summary>
    /// Lists each placeholder name in an entry with the kind of value its spec expects: "Int" for
    /// N0 or D, "Float" for N or F, "Percent" for P or %, and empty otherwise. Only the first
    /// occurrence of a name counts. Example: "{hp:N0}/{hp}" yields hp = "Int".
    /// </summary>
    public static Dictionary<string, string> GetFormatGainedAttrFmt(int langFileId, string type, string name)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();
        try
        {
            var str = Get(langFileId, type, name);
            var mc = Regex.Matches(str, @"{([^:]+?)(:.+?)?}");
            foreach (Match matchitem in mc)
            {
                var group = matchitem.Groups;
                if (dic.ContainsKey(group[1].Value))
                    continue;
                if (group.Count <= 1)
                {
                    dic.Add(group[1].Value, string.Empty);
                    continue;
                }
                if (group[2].Value.Contains(":N0") || group[2].Value.Contains(":D"))
                {
                    dic.Add(group[1].Value, "Int");
                }
                else if (group[2].Value.Contains(":N") || group[2].Value.Contains(":F"))
                {
                    dic.Add(group[1].Value, "Float");
                }
                else if (group[2].Value.Contains(":P") || group[2].Value.Contains(":%"))
                {
                    dic.Add(group[1].Value, "Percent");
                }
                else
                {
                    dic.Add(group[1].Value, string.Empty);
                }
            }
            return dic;
        }
        catch
        {
            Debug.LogWarning(string.Format("<{0}><{1}><{2}> lang dict no found", m_LangFiles[langFileId], type, name));
            return dic;
        }
    }

    /// <summary>
    /// Replaces only plain {name} tokens with attribute values; tokens with a format spec, such as
    /// {name:F1}, are left untouched.
    /// </summary>
    public static string Format(int langFileId, string type, string name, XmlAttributeCollection formatDict)//format replace use {key} 
    {
        try
        {
            var str = Get(langFileId, type, name);
            foreach (XmlAttribute item in formatDict)
            {
                str = str.Replace("{" + item.Name + "}", item.Value);
            }
            return str;
        }
        catch
        {
            Debug.LogWarning(string.Format("<{0}><{1}><{2}> lang dict no found", m_LangFiles[langFileId], type, name));
            return string.Format("%{0}-{1}-{2}%", langFileId, type, name);
        }
    }

    #region Normal :Env && Init Function

    /// <summary>
    /// Maps any Chinese variant to "Ch" and every other language to "En". This type name is used
    /// for per-language font adjustments.
    /// </summary>
    static string _GetLangType(SystemLanguage lang)
    {
        if (lang == SystemLanguage.Chinese
            || lang == SystemLanguage.ChineseSimplified
            || lang == SystemLanguage.ChineseTraditional)
            return "Ch";
        return "En";
    }

    /// <summary>
    /// Must run before either load method. It resets the file list and dictionaries, so loading
    /// again after this call starts empty.
    /// </summary>
    public static void InitEnv(string[] userDefineLangFileNames = null, string badWordFileName = "BadWord"
        , string langDirName = "Data/Lang", SystemLanguage defaultLang = SystemLanguage.English)
    {
        _langDir = langDirName;
        _defaultLang = defaultLang;

        _badWordFileName = badWordFileName;
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {
            _langName = SystemLanguage.ChineseSimplified.ToString();
        }
        else
        {
            _langName = Application.systemLanguage.ToString();
        }

        _langTypeName = _GetLangType(Application.systemLanguage);

        // From here on, langName is ChineseTraditional and langTypeName is "Ch", whatever the
        // system language is.
        _langName = SystemLanguage.ChineseTraditional.ToString();
        _langTypeName ="Ch";
        
        m_LangDicts = new List<Dictionary<string, Dictionary<string, string>>>();
        m_LangFiles.Clear();

        // The order must match the Common, UI, Core and Scene constants, because lookups index
        // m_LangDicts by those values.
        m_LangFiles.Add("Common");
        m_LangFiles.Add("UI");
        m_LangFiles.Add("Core");
        m_LangFiles.Add("Scene");

        m_LangDicts.Add(new Dictionary<string, Dictionary<string, string>>());
        m_LangDicts.Add(new Dictionary<string, Dictionary<string, string>>());
        m_LangDicts.Add(new Dictionary<string, Dictionary<string, string>>());
        m_LangDicts.Add(new Dictionary<string, Dictionary<string, string>>());

        if (userDefineLangFileNames != null)
        {
            // User files get ids 4 and up, in the order given, matching UseDefineStart.
            for (int i = 0; i < userDefineLangFileNames.Length; ++i)
            {
                m_LangFiles.Add(userDefineLangFileNames[i]);
                m_LangDicts.Add(new Dictionary<string, Dictionary<string, string>>());
            }
        }
    }

    public static void LoadFromResources()
    {
        _useAssetBundle = false;
        CibaLog.Info2("CibaLocalization.LoadFromResources : langName=" + _langName + ",langTypeName=" + _langTypeName);

        // Only the Common file is probed to decide whether this language folder exists; if it is
        // missing, every file is read from the default language folder instead.
        string langName = _langName;
        var lang = _langDir + "/" + langName + "/" + "Common";
        var textAsset = Resources.Load<TextAsset>(lang);
        if (textAsset == null)
        {
            CibaLog.Info("CibaLocalization.LoadFromResources: no lang file found in resource,use default." + _langName + "->" + _defaultLang);
            langName = _defaultLang.ToString();
            // _useAssetBundle was cleared at the start of this method, so the stored name and type
            // always switch to the default here.
            if (!_useAssetBundle)
            {
                _langName = _defaultLang.ToString();
                _langTypeName = _GetLangType(_defaultLang);
            }
        }

        var doc = CibaResourceLoad.LoadText(_langDir + "/" + langName + "/" + _badWordFileName);
        if (doc != null && doc != string.Empty)
        {
            badWordMask.Init(doc);
        }

        // A file that fails to load is skipped and its dictionary stays empty, so lookups for it
        // fall back to Common's Default group.
        for (int i = 0; i < m_LangFiles.Count; ++i)
        {
            string path = _langDir + "/" + langName + "/" + m_LangFiles[i];
            var xDoc = CibaResourceLoad.LoadXmlDoc(path);
            if (xDoc != null)
            {
                _LoadDoc(xDoc, m_LangFiles[i], m_LangDicts[i]);
            }
        }

        _useAssetBundle = false;
        _initFromResources = true;
        _error = false;
        CibaFontLocalizeMgr.Init("GlobalObject/CibaFontLocalizeStyle");
    }

    /// <summary>
    /// Loads the language files again from an asset bundle named after the language, falling back
    /// to the default language's bundle. Entries with the same group and name overwrite those
    /// loaded from resources.
    /// </summary>
    public static CibaAssetBundleInfo LoadFromURAssetBundle()
    {
        _useAssetBundle = true;
        _error = false;
        CibaLog.Info2("CibaLocalization.LoadFromURAssetBundle : langName=" + _langName + ",langTypeName=" + _langTypeName);
        var lang = _langDir + "/" + _langName;

        var bundle = CibaResourceManager.instance.LoadAssetBundleManual(lang);
        if (bundle == null)
        {
            CibaLog.Info("CibaLocalization.LoadFromURAssetBundle: no lang file found in resource,use default." + _langName + "->" + _defaultLang);
            _langName = _defaultLang.ToString();
            _langTypeName = _GetLangType(_defaultLang);

            lang = _langDir + "/" + _langName;
            bundle = CibaAssetBundleManager.instance.LoadAssetBundleManualSync(lang);
        }
        if (bundle == null)
        {
            CibaLog.Error("CibaLocalization.LoadFromURAssetBundle: no lang assetBundle found:" + lang);
            _error = true;
            // This is marked done even on failure, so waiters on initialize can continue while
            // error stays true; initializeAndNoError stays false.
            _initFromAssetBundle = true;
            return null;
        }

        var doc = CibaResourceManager.instance.abLoader.LoadText(bundle, _badWordFileName);
        if (doc != null && doc != string.Empty)
        {
            badWordMask.Init(doc);
        }

        for (int i = 0; i < langFileNames.Count; ++i)
        {
            var xDoc = CibaResourceManager.instance.abLoader.LoadXmlDoc(bundle, m_LangFiles[i]);
            if (xDoc != null)
            {
                _LoadDoc(xDoc, m_LangFiles[i], m_LangDicts[i]);
            }
        }

        _error = false;
        _initFromAssetBundle = true;
        CibaFontLocalizeMgr.Init("GlobalObject/CibaFontLocalizeStyle");

        return bundle;
    }
    #endregion

    public static void SetInlineIconConfig(ICibaConfigInlineIcon config)
    {
        confingInlineIcon = config;
    }

    /// <summary>
    /// Expects a /Lang root whose child elements are groups and whose grandchildren are entries. A
    /// group that appears twice merges into the same dictionary.
    /// </summary>
    private static void _LoadDoc(XmlDocument doc, string fileName, Dictionary<string, Dictionary<string, string>> ld)
    {
        // s0 and s1 hold the current group and entry name, so the outer error log can show where
        // parsing stopped.
        string s0 = string.Empty;
        string s1 = string.Empty;
        try
        {
            XmlElement root = doc.SelectSingleNode("/Lang") as XmlElement;
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                s0 = node.Name;
                if (!ld.ContainsKey(node.Name))
                    ld.Add(node.Name, new Dictionary<string, string>());
                Dictionary<string, string> dic = ld[node.Name];
                // Group-level lineTrim, hyper and rich flags apply to every entry in the group. An
                // entry can switch a flag on but cannot switch off a flag set on its group.
                bool b = CibaXmlUtils.ReadAttrBool(node as XmlElement, "lineTrim", false);
                bool d = CibaXmlUtils.ReadAttrBool(node as XmlElement, "hyper", false);
                bool r = CibaXmlUtils.ReadAttrBool(node as XmlElement, "rich", false);
                foreach (XmlNode n in node.ChildNodes)
                {
                    if (n.NodeType != XmlNodeType.Element)
                        continue;
                    XmlElement el = n as XmlElement;
                    s1 = el.Name;
                    try
                    {

                        // Entries with off="true" are skipped and keep any value loaded earlier.
                        if (CibaXmlUtils.ReadAttrBool(el, "off", false))
                            continue;
                        string str = el.InnerText;
                        if (b || CibaXmlUtils.ReadAttrBool(el, "lineTrim", false))
                            str = LineTrim(str);
                        // Hyper wins over rich; with neither flag set, the text is only trimmed.
                        if (d || CibaXmlUtils.ReadAttrBool(el, "hyper", false))
                            str = RichTextTransHyper(str);
                        else if (r || CibaXmlUtils.ReadAttrBool(el, "rich", false))
                            str = RichTextTrans(str);
                        else
                            str = str.Trim();
                        // References and icons are expanded after the markup step, so the text
                        // pulled in by @...@ is used exactly as it was stored.
                        if (str.Contains("@"))
                            str = SelfRefTrans(str);
                        if (confingInlineIcon != null)
                            if (str.Contains("$"))
                                str = InlineIconTrans(str);
                        // A later entry with the same name in the group overwrites the earlier
                        // one.
                        if (dic.ContainsKey(el.Name))
                            dic[el.Name] = str;
                        else
                            dic.Add(el.Name, str);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogError("CibaLocalization: field[" + node.Name + ":" + el.Name + "] failed:" + ex.Message);
                    }

                }
            }
        }
        catch (Exception ex)
        {
            CibaLog.Error("CibaLocalization: Load Lang file fail: " + ex.Message + "\n" + fileName + "-" + s0 + "-" + s1);
        }
    }
}

/// <summary>
/// Shows localized text on the sibling Text component. It hides the text until localization has
/// loaded without error, then swaps in the localized font and the string for key.
/// </summary>
[RequireComponent(typeof(Text))]
public class CibaTextLocalize : MonoBehaviour
{
    /// <summary>
    /// Where the key comes from when no explicit Set is used: kept as serialized (Key), the
    /// GameObject's name (Name), or the Text's initial content (Text).
    /// </summary>
    public enum UISourceFrom
    {
        Key,
        Name,
        Text
    }
    [SerializeField]
    protected UISourceFrom sourceFrom = UISourceFrom.Text;
    [SerializeField]
    protected string key = string.Empty;
    [SerializeField]
    protected string type = string.Empty;
    [SerializeField]
    protected string param = string.Empty;
    /// <summary>
    /// Cast to int and used as the language file id on the default path.
    /// </summary>
    public TextLocalizationType langType = TextLocalizationType.UI;

    public bool disableTextTransfer;
    public bool disableFontTransfer;

    public int fontIndex = 0;

    /// <summary>
    /// A list of "Type,delta" pairs separated by ';', for example "Ch,2;En,-1". The delta for the
    /// pair starting with the current langTypeName is added to the font size.
    /// </summary>
    public string specialCaseAdjust;

    Text _cpText;
    int _langId = CibaLocalization.UI;
    /// <summary>
    /// Cleared by Set, after which _langId, type and key come from the caller instead of the
    /// serialized fields.
    /// </summary>
    bool _defaultUISource = true;

    /// <summary>
    /// Original sizes captured in Awake, so font adjustments are added to the unmodified values.
    /// </summary>
    int _resizeTextMaxSizeOrgin;
    int _resizeTextMinSizeOrgin;
    int _sizeOrign;

    bool _fontTransfered;

    bool _init;
    bool _langReady;
    // Use this for initialization
    void Awake()
    {
        _cpText = GetComponent<Text>();
        _sizeOrign = _cpText.fontSize;

        _resizeTextMaxSizeOrgin = _cpText.resizeTextMaxSize;
        _resizeTextMinSizeOrgin = _cpText.resizeTextMinSize;

        if (_defaultUISource)
        {
            if (sourceFrom == UISourceFrom.Text)
                key = _cpText.text;
            else if (sourceFrom == UISourceFrom.Name)
                key = name;
        }
    }

    /// <summary>
    /// Clears the text (unless text transfer is disabled) and makes it transparent. It then waits
    /// until localization has loaded without error and fades the text in over 0.15 s on DOTween's
    /// independent update. Only after that are the font and text applied.
    /// </summary>
    IEnumerator Start()
    {
        if (!disableTextTransfer)
            _cpText.text = string.Empty;
        _cpText.color = CibaColor.Alpha(_cpText.color, 0);
        if (!CibaLocalization.initializeAndNoError)
            yield return new WaitUntil(() => CibaLocalization.initializeAndNoError);
        _cpText.DOFade(1, 0.15f).SetUpdate(true);
        _langReady = true;
        _init = true;

        _TransferFont();

        _TransferText();
    }

    private void OnEnable()
    {
        // _langReady is set only at the end of Start, so the first enable does nothing and Start
        // handles the initial transfer; later re-enables reapply the text.
        if (_langReady)
        {
            _TransferFont();
            _TransferText();
            _init = true;
        }
    }

    void _TransferFont()
    {
        // _fontTransfered makes the font swap happen at most once per component, so sizes are not
        // adjusted twice.
        if (CibaFontLocalizeMgr.enableFontLocalize & !disableFontTransfer && !_fontTransfered)
        {
            _fontTransfered = true;
            int specialCaseAdj = 0;
            // A parse failure, or a null specialCaseAdjust, is swallowed; specialCaseAdj keeps
            // whatever it held when the exception happened, which is 0 if no pair had matched yet.
            try
            {
                if (specialCaseAdjust.Contains(CibaLocalization.langTypeName))
                {
                    var split1 = specialCaseAdjust.Split(';');
                    foreach (var item in split1)
                    {
                        var item2 = item.Trim();
                        if(item2 == string.Empty)
                            continue;
                        var split2 = item2.Split(',');
                        if (split2[0].StartsWith(CibaLocalization.langTypeName))
                        {
                            specialCaseAdj = int.Parse(split2[1]);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Example: with an original size of 20, a manager adjustment of 2 and a special delta
            // of 1, fontSize becomes 23.
            if (_cpText.font != CibaFontLocalizeMgr.fonts[fontIndex])
            {
                _cpText.font = CibaFontLocalizeMgr.fonts[fontIndex];
                _cpText.fontSize = CibaFontLocalizeMgr.fontSizeAdjusts[fontIndex] + _sizeOrign + specialCaseAdj;
                // Best-fit bounds are shifted only when the combined adjustment is positive.
                if (_cpText.resizeTextForBestFit && CibaFontLocalizeMgr.fontSizeAdjusts[fontIndex] + specialCaseAdj > 0)
                {
                    _cpText.resizeTextMaxSize = _resizeTextMaxSizeOrgin + CibaFontLocalizeMgr.fontSizeAdjusts[fontIndex] + specialCaseAdj;
                    _cpText.resizeTextMinSize = _resizeTextMinSizeOrgin + CibaFontLocalizeMgr.fontSizeAdjusts[fontIndex] + specialCaseAdj;
                }
            }
        }
    }

    void _TransferText()
    {
        if (!disableTextTransfer)
        {
            string temp;
            // On the default path an empty type means the current sceneName group.
            if (_defaultUISource)
                temp = CibaLocalization.Get((int)langType, type == string.Empty ? CibaLocalization.sceneName : type, key);
            else
                temp = CibaLocalization.Get(_langId, type, key);
            // A non-empty param fills {0}, as a single argument.
            if (param == string.Empty)
                _cpText.text = temp;
            else
                _cpText.text = string.Format(temp, param);
        }
    }

    /// <summary>
    /// Switches this component to the given file, group and key for good. Before Start finishes,
    /// the text is applied when Start runs; after that, it is applied immediately.
    /// </summary>
    public void Set(int langId, string type, string key, string param)
    {
        _defaultUISource = false;
        _langId = langId;
        this.key = key;
        this.type = type;
        this.param = param;

        if (_init)
            _TransferText();
    }

    /// <summary>
    /// Changes only the {0} argument and re-renders once initialized.
    /// </summary>
    public void Refresh(string param)
    {
        this.param = param;
        if (_init)
            _TransferText();
    }
}
