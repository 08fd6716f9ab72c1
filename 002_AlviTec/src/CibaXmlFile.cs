/*
 * Saves and loads XmlSerializer objects as name.xml under Unity's persistentDataPath, passing the
 * bytes through CibaXmlSerialize and CibaFile with the global CibaFile.encryption flag. LoadFile
 * is shared with CibaXmlSavingFile, and on any read or parse failure it returns a new T() instead
 * of throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// persistentDataPath下的XML文件, CibaFile.encryption打开时加密
/// </summary>
public class CibaXmlFile
{
	static string _GetPath(string name)
	{
		// Example: name "options" maps to persistentDataPath/options.xml.
		return Application.persistentDataPath + "/" + name + ".xml";
	}

	public static bool Exists(string name)
	{
		return File.Exists(_GetPath(name));
	}

	public static void Delete(string name)
	{
		if (Exists(name))
			File.Delete(_GetPath(name));
	}

	public static void SaveData<T>(T data, string name)
	{
		File.WriteAllBytes(_GetPath(name), CibaXmlSerialize.Serialize(data, CibaFile.encryption));
	}

	public static T LoadData<T>(string name, bool logError = true) where T : new()
	{
		return LoadFile<T>(_GetPath(name), CibaFile.encryption, logError);
	}

	/// <summary>
	/// 读取失败(文件损坏或密钥不符)时返回新对象, logError为false时不记错误日志
	/// </summary>
	public static T LoadFile<T>(string path, bool encryption, bool logError) where T : new()
	{
		try
		{
			using (var ms = new MemoryStream(CibaFile.Decode(File.ReadAllBytes(path), encryption)))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(ms);
			}
		}
		catch (Exception e)
		{
			if (logError)
				CibaLog.Error("CibaXmlFile.LoadData fail: " + path + ": " + e.Message, e.StackTrace);
			// A missing file, a decode failure or bad XML all end here with a fresh default
			// object.
			return new T();
		}
	}
}
