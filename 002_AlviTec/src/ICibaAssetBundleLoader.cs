/*
 * Reads a named file from an already loaded asset bundle as plain text, as an object of type T, or
 * as an XmlDocument.
 */
using System.Xml;

/// <summary>
/// 从已加载的AssetBundle中读取文本/XML
/// </summary>
public interface ICibaAssetBundleLoader
{
    string LoadText(CibaAssetBundleInfo bundle, string fileName);

    T LoadXmlData<T>(CibaAssetBundleInfo bundle, string fileName) where T : new();

    XmlDocument LoadXmlDoc(CibaAssetBundleInfo bundle, string fileName);
}
