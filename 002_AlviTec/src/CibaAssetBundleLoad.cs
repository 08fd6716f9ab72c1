/*
 * Static helpers read one named asset from an already loaded AssetBundle as text, as a typed
 * object, as deserialized XML data or as an XML document. A missing asset gives null, or
 * default(T) for the data reader, so callers must check the result.
 */
using System;
using System.Xml;
using UnityEngine;

public static class CibaAssetBundleLoad
{
    public static string LoadText(AssetBundle bundle, string fileName)
    {
        TextAsset file = bundle.LoadAsset<TextAsset>(fileName);
        if (file == null)
        {
            return null;
        }

        return file.text;
    }

    public static T LoadAsset<T>(AssetBundle bundle, string fileName) where T : UnityEngine.Object
    {
        T content = bundle.LoadAsset<T>(fileName);
        if (content == null)
        {
            return null;
        }

        return content;
    }
    
    public static T LoadXmlData<T>(AssetBundle bundle, string fileName) where T : new()
    {
        TextAsset file = bundle.LoadAsset<TextAsset>(fileName);
        if (file == null)
        {
            return default(T);
        }

        // Deserializes from the asset's raw bytes rather than its text, and passes the file name
        // along with them.
        T data = CibaXmlSerialize.Deserialize<T>(fileName, file.bytes, false, false);
        return data;
    }

    public static XmlDocument LoadXmlDoc(AssetBundle bundle, string fileName)
    {
        TextAsset file = bundle.LoadAsset<TextAsset>(fileName);
        if (file == null)
        {
            return null;
        }

        XmlDocument doc = CibaXmlRead.ReadBytes(file.bytes, string.Empty, false);
        return doc;
    }
}
