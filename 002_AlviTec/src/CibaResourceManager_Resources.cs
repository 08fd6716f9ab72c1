/*
 * Loads assets, text and XML from Unity's built-in Resources folders, joining path and file with a
 * slash into one Resources path. It is the Resources-only version of the resource manager: Awake
 * clears the bundle loader before the shared setup runs, and the manual asset-bundle calls have
 * nothing to load. A missing single file gives null or default. The directory loaders handle
 * whatever text assets Resources finds under the folder.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class CibaResourceManager_Resources : CibaResourceManager 
{
    public CibaResourceManager_Resources()
    {
    }

    protected override void Awake()
    {
        // Set before base.Awake runs, so it is already null during the shared setup.
        this.abLoader = null;

        base.Awake();
    }

    public override T LoadAsset<T>(string path, string file)
    {
        return Resources.Load<T>(string.Format("{0}/{1}", path, file));
    }

    public override T[] LoadSubAssets<T>(string path, string file)
    {
        return Resources.LoadAll<T>(string.Format("{0}/{1}", path, file));
    }

    public override string LoadText(string path, string file, string postfix = "", bool inAsset = true)
    {
        TextAsset text = Resources.Load<TextAsset>(path + "/" + file);
        if (null == text)
        {
            return null;
        }

        return text.text;
    }

    public override T LoadXmlData<T>(string path, string file, bool inAsset = true)
    {
		string key = path + "/" + file;
        TextAsset textAsset = Resources.Load<TextAsset>(key);
        if (null == textAsset)
        {
            return default(T);
        }

        return CibaXmlSerialize.Deserialize<T>(key, textAsset.bytes);
    }

    public override XmlDocument LoadXmlDoc(string path, string file, bool inAsset = true)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path + "/" + file);
        if (null == textAsset)
        {
            return null;
        }

        return CibaXmlRead.ReadBytes(textAsset.bytes, string.Empty);
    }

    public override void LoadAllXmlData<T>(string dirPath, Action<string, T> action, bool inAsset = true)
    {
        TextAsset[] texts = Resources.LoadAll<TextAsset>(dirPath);
        foreach(var text in texts)
        {
            // Unity gives asset names without the file extension, so "items.xml" reaches the
            // callback as "items", alongside its deserialized object.
            action(text.name, CibaXmlSerialize.Deserialize<T>(dirPath + "/" + text.name, text.bytes));
        }
    }

    public override Dictionary<string, XmlDocument> LoadAllXmlDoc(string dirName, bool inAsset = true)
    {
        Dictionary<string, XmlDocument> docs = new Dictionary<string, XmlDocument>();
        TextAsset[] texts = Resources.LoadAll<TextAsset>(dirName);
        foreach(var text in texts)
        {
            XmlDocument doc = CibaXmlRead.ReadBytes(text.bytes, string.Empty);
            // Files that do not parse into a document are left out, and two assets with the same
            // name make Dictionary.Add throw.
            if (null != doc)
            {
                docs.Add(text.name, doc);
            }
        }

        return docs;
    }

    public override CibaAssetBundleInfo LoadAssetBundleManual(string assetBundleName)
    {
        return null;
    }

    public override void UnloadAssetBundleManual(CibaAssetBundleInfo info)
    {
    }
    
    public override void ClearMemory()
    {
        // Managed garbage is collected first, so objects it frees no longer hold assets when
        // UnloadUnusedAssets looks for unreferenced ones.
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }
}
