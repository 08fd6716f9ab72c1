/*
 * Converts objects to and from XmlSerializer bytes. Deserialize runs CibaFile.Decode first and
 * gzip decompression second, so stored data must be compressed before it is encoded. Serialize
 * only encodes and never compresses. Deserialize logs its errors and returns default(T), which is
 * null for reference types.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// XmlSerializer的读写; name只用于出错时的日志
/// zip: 数据为gzip压缩, encryption: 数据用CibaFile的密钥加密
/// </summary>
public class CibaXmlSerialize
{
    public static T Deserialize<T>(string name, byte[] data, bool zip = false, bool encryption = false)
    {
        try
        {
            data = CibaFile.Decode(data, encryption);
            if (zip)
            {
                using (var gz = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                using (var ms = new MemoryStream())
                {
                    gz.CopyTo(ms);
                    data = ms.ToArray();
                }
            }
            using (var ms = new MemoryStream(data))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(ms);
            }
        }
        catch (Exception e)
        {
            // The inner message is added because XmlSerializer wraps the real cause in an
            // InvalidOperationException.
            CibaLog.Error("CibaXmlSerialize.Deserialize fail: " + name + ": " + e.Message + (e.InnerException != null ? " " + e.InnerException.Message : string.Empty), e.StackTrace);
            return default(T);
        }
    }

    public static T Deserialize<T>(string path, bool zip, bool encryption)
    {
        return Deserialize<T>(path, File.ReadAllBytes(path), zip, encryption);
    }

    public static byte[] Serialize<T>(T data, bool encryption)
    {
        using (var ms = new MemoryStream())
        {
            // UTF8Encoding(false) writes no BOM. Disposing the writer flushes it into ms, and
            // ToArray still works on the closed stream.
            using (var writer = new StreamWriter(ms, new UTF8Encoding(false)))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, data);
            }
            return CibaFile.Encode(ms.ToArray(), encryption);
        }
    }
}
