/*
 * Static helpers that read from Unity's built-in Resources folder and return an asset, raw text, a
 * deserialized XML object or an XmlDocument, for one file or a whole folder.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public static class CibaResourceLoad
{
    public static T LoadAsset<T>(string fileName) where T : UnityEngine.Object
    {
        return Resources.Load<T>(fileName);
    }

    public static string LoadText(string fileName)
    {
        var xmlData = Resources.Load<TextAsset>(fileName);
        if (xmlData == null)
            return null;
        return xmlData.text;
    }

    /// <summary>
    /// Returns default, which is null for class types, when the file is missing; fileName is also
    /// passed to the deserializer.
    /// </summary>
    public static T LoadXmlData<T>(string fileName) where T : new()
    {
        var xmlData = Resources.Load<TextAsset>(fileName);
        if (xmlData == null)
            return default;
        return CibaXmlSerialize.Deserialize<T>(fileName, xmlData.bytes);
    }

    public static XmlDocument LoadXmlDoc(string fileName)
    {
        var xmlData = Resources.Load<TextAsset>(fileName);
        if (xmlData == null)
            return null;
        return CibaXmlRead.ReadBytes(xmlData.bytes);
    }

    /// <summary>
    /// Each file is deserialized with "dirPath/name" as its label, and action gets the bare file
    /// name.
    /// </summary>
    public static void LoadAllXmlData<T>(string dirPath, System.Action<string, T> action) where T : new()
    {
        var dirData = Resources.LoadAll<TextAsset>(dirPath);
        foreach (var data in dirData) action(data.name, CibaXmlSerialize.Deserialize<T>(dirPath + "/" + data.name, data.bytes));
    }

    /// <summary>
    /// Documents that parse to null are skipped; two files with the same name make Dictionary.Add
    /// throw.
    /// </summary>
    public static Dictionary<string, XmlDocument> LoadAllXmlDoc(string dirName)
    {
        var docs = new Dictionary<string, XmlDocument>();
        var dirData = Resources.LoadAll<TextAsset>(dirName);
        foreach (var data in dirData)
        {
            var doc = CibaXmlRead.ReadBytes(data.bytes);
            if (doc != null) docs.Add(data.name, doc);
        }

        return docs;
    }
}
