/*
 * Instance versions of the same bundle readers take a CibaAssetBundleInfo and read through its
 * assetBundle field, so that field must hold a loaded bundle before any call. Each method returns
 * null, or default(T) for XML data, when the bundle has no asset of that name.
 */
using UnityEngine;
using System;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

public class CibaAssetBundleLoader : ICibaAssetBundleLoader
{
    public T LoadAsset<T>(CibaAssetBundleInfo bundle, string fileName) where T : UnityEngine.Object
    {
        T content = bundle.assetBundle.LoadAsset<T>(fileName);
        if (content == null)
        {
            return null;
        }
        
        return content;
    }

    public string LoadText(CibaAssetBundleInfo bundle, string fileName)
    {
        TextAsset file = bundle.assetBundle.LoadAsset<TextAsset>(fileName);
        if (file == null)
        {
            return null;
        }
        
        return file.text;
    }

    public T LoadXmlData<T>(CibaAssetBundleInfo bundle, string fileName) where T : new()
    {
        TextAsset fileAsset = bundle.assetBundle.LoadAsset<TextAsset>(fileName);
        if (fileAsset == null)
        {
            return default(T);
        }

        return CibaXmlSerialize.Deserialize<T>(fileName, fileAsset.bytes, false, false);
    }

    public XmlDocument LoadXmlDoc(CibaAssetBundleInfo bundle, string fileName)
    {
        TextAsset fileAsset = bundle.assetBundle.LoadAsset<TextAsset>(fileName);
        if (fileAsset == null)
        {
            return null;
        }
        
        // Reads the document with the same arguments as the static LoadXmlDoc, so both paths parse
        // identically.
        return CibaXmlRead.ReadBytes(fileAsset.bytes, string.Empty, false);
    }
}
