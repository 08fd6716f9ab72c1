/*
 * Loads bytes into an XmlDocument after CibaFile.Decode, catching decode and parse errors so the
 * caller gets null.
 */
using System;
using System.IO;
using System.Xml;

/// <summary>
/// 读出XmlDocument, 失败时记日志并返回null; name只用于日志
/// </summary>
public class CibaXmlRead
{
    public static XmlDocument ReadBytes(byte[] data, string name = "", bool encryption = false)
    {
        try
        {
            var doc = new XmlDocument();
            using (var ms = new MemoryStream(CibaFile.Decode(data, encryption)))
            {
                doc.Load(ms);
            }
            return doc;
        }
        catch (Exception e)
        {
            CibaLog.Error("CibaXmlRead fail: " + name + ": " + e.Message, e.StackTrace);
            return null;
        }
    }

    public static XmlDocument ReadFile(string path, string name, bool encryption)
    {
        // An empty name falls back to the path, so log lines still identify the file.
        return ReadBytes(File.ReadAllBytes(path), name == string.Empty ? path : name, encryption);
    }
}
